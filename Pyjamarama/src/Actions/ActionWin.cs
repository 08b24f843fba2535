/*
 * Action that runs the ending sequence as a state machine. Invoke hides the room and the person
 * and copies the area below row 40. In Alarm, eight wipe calls run, then the screen is cleared and
 * the fireworks message is drawn from tile origin 576. FireWorks runs 184 calls, then draws the
 * congrats message at double size from tile origin 0. Congrats does nothing, and Update never
 * returns true.
 */
using System.Collections.Generic;
using System.Drawing;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionWin: IAction, IUpdate
    {
        private enum State
        {
            Alarm,
            FireWorks,
            Congrats
        }

        const int OffsetY = 40;
        const int MaxFreq = 1;

        State state;
        int count;
        int frequency;
        Fireworks fireworks = new Fireworks();

        public ActionWin(){}
        
        IImage EffectSurface{get;set;}
        int IAction.DataSize { get { return 0;}}
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            game.Person.Visible = false;
            game.Rooms.Visible = false;
            this.count = 8;
            this.EffectSurface = game.Rooms.CreateCopy(new Rectangle(0, OffsetY, Resolution.PixelWidth, 
                                                        Resolution.PixelHeight - OffsetY));
            state = State.Alarm;
            frequency = 1;
            return true;
        }
        
        bool IUpdate.Update(IGameContainer game)
        {
            bool completed = false;
            // count drops before the state is checked. The switch to FireWorks therefore happens
            // on the eighth call, and the new count of 184 is first decremented on the next call.
            count--;
            switch(state)
            {
            case State.Alarm:
            {
                EffectSurface.ClearByEffect();
                game.Surface.Blit(EffectSurface, 0, OffsetY);
                if(count == 0)
                {
                    IMessages m = Application.GetService<IMessages>() as IMessages;
                    IMessage image = m["fireworks"];
                    game.Surface.Clear(Palette.FromAttribute(0x00));
                    game.Tiles.Origin = 576;
                    game.Furniture.DrawItem(image.Data, 0, image.Pos.X, image.Pos.Y, 
                                game.Surface, game.Tiles, null);
                    state = State.FireWorks;
                    count = 184;
                }
                break;
            }
            case State.FireWorks:
            {
                // frequency starts at 1, so the first FireWorks call takes it to 0 and skips. The
                // second takes it to -1, runs the fireworks and resets it to 1, so updates happen
                // every other call.
                if(--frequency < 0)
                {
                    frequency = MaxFreq;
                    fireworks.Update(game.Surface, game);
                }
                if(count == 0)
                {
                    IMessages m = Application.GetService<IMessages>() as IMessages;
                    IMessage image = m["congrats"];
                    count = 187;
                    state = State.Congrats;
                    game.Surface.Clear(Palette.FromAttribute(0x00));
                    game.Tiles.Origin = 0;
                    game.Furniture.DrawAsDouble = true;
                    game.Furniture.DrawItem(image.Data, 0, 0, 0, game.Surface, game.Tiles, null);
                    // Double drawing is switched off straight away, so only the congrats message
                    // is drawn at double size.
                    game.Furniture.DrawAsDouble = false;
                }
                break;
            }
            case State.Congrats:
            {
                break;
            }
            }
            return completed;
        }
    }
}
