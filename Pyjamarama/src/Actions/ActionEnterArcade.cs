/*
 * Action that switches the game into arcade mode behind a wipe transition. Invoke sets the
 * ArcadeMode flag, copies the room area below the top rows, and hides the room and the person.
 * Each Update wipes that copy one step and blits it back. After eight wipes the mode becomes
 * Initialise, and the next Update loads room 30 with the person at (16, 152), makes both visible
 * again and returns true.
 */
using System.Collections.Generic;
using System.Drawing;
using Pyjamarama.Game;
using Platform;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionEnterArcade : IAction, IUpdate
    {
        /// <summary>
        /// Rows above this are left out of both the copy and the blit, so only the area below is
        /// wiped.
        /// </summary>
        const int OffsetY = 40;
        
        int count;
        private ModeType Mode { get; set; }
        private IImage EffectSurface { get; set; }
        private enum ModeType
        {
            RoomEffect,
            Initialise
        }

        int IAction.DataSize { get { return 0; } }

        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.ArcadeMode].Value = 1;
            this.Mode = ModeType.RoomEffect;
            // copy current room
            this.EffectSurface = game.Rooms.CreateCopy(new Rectangle(0, OffsetY, Resolution.PixelWidth, 
                                                      Resolution.PixelHeight - OffsetY));
            
            game.Rooms.Visible = false;
            game.Person.Visible = false;
            // Eight Update calls perform the wipe and the ninth changes the room, so the whole
            // transition takes nine calls.
            this.count = 8;
            return true;
        }

        bool IUpdate.Update(IGameContainer game)
        {
            bool completed = false;
            switch (this.Mode)
            {
            case ModeType.RoomEffect:
            {
                EffectSurface.ClearByEffect();
                game.Surface.Blit(EffectSurface, 0, OffsetY);
                this.count--;
                if (this.count == 0)
                        this.Mode = ModeType.Initialise;
                break;
            }
            case ModeType.Initialise:
            {
                Initialise(game);
                completed = true;
                break;
            }
            }
            return completed;
        }

        private void Initialise(IGameContainer game)
        {
            // Reset runs after the person is placed by NewRoom and made visible.
            game.Rooms.NewRoom(game, 30, new Point(16, 152));
            game.Person.Visible = true;
            game.Person.Reset();
            game.Rooms.Visible = true;
        }
        
    }
}
