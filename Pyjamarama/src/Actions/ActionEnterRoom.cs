/*
 * Action that moves the person to another room behind a wipe transition. Invoke reads three data
 * bytes (room, x, y), copies the room area below row 40, and hides the room and the person. Each
 * Update wipes that copy and blits it back. On the eighth call Update loads the new room at the
 * stored position, unhides both, and returns true.
 */
using System.Collections.Generic;
using System.Drawing;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionEnterRoom: IAction, IUpdate
    {
        const int OffsetY = 40;

        int newRoom;
        Point newPos;
        int count;

        public ActionEnterRoom(){}
    
        int IAction.DataSize
        {
            get{ return 3;}
        }
        
        IImage EffectSurface{get;set;}
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            this.newRoom = data[0];
            // Each coordinate comes from a single byte, so the target position is limited to 0–255
            // on each axis.
            this.newPos = new Point(data[1], data[2]);
            this.count = 8;
            
            this.EffectSurface = game.Rooms.CreateCopy(new Rectangle(0, OffsetY, ZXSpectrum.Resolution.PixelWidth, 
                                                        ZXSpectrum.Resolution.PixelHeight - OffsetY));
            game.Rooms.Visible = false;
            game.Person.Visible = false;
            return true;
        }

        bool IUpdate.Update(IGameContainer game)
        {
            bool complete = false;
            EffectSurface.ClearByEffect();
            game.Surface.Blit(EffectSurface, 0, OffsetY);
            count -= 1;

            if (count == 0)
            {
                game.Rooms.NewRoom(game, newRoom, this.newPos);
                complete = true;
                game.Person.Visible = true;
                game.Rooms.Visible = true;
            }
            return complete;
        }
    }
}
