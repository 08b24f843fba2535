/*
 * Action that animates the rocket departure as a shrinking strip. Invoke copies a 24-pixel-wide
 * rectangle of the room at either the to-moon or the from-moon spot. It then clears that area on
 * the room surface to attribute 0 and hides the person. Each Update blits the copy back at the
 * same spot, starting 2 rows further into the copy and 2 rows shorter each time. The person
 * reappears when the height reaches zero.
 */
using System.Collections.Generic;
using System.Drawing;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionRocket : IAction, IUpdate
    {
        const int Width = 24;
        const int ToMoonX = 192;
        const int ToMoonY = 48;
        const int FromMoonX = 16;
        const int FromMoonY = 40;

        IImage surface;
        Rectangle src;
    
        bool ToMoon {get;set;}
        /// <summary>
        /// The two heights differ, so the strip covers 136 rows going to the moon and 128 rows
        /// coming back.
        /// </summary>
        int Height {get{return this.ToMoon ? 136 : 128;}}

        public ActionRocket(bool toMoon)
        {
            this.ToMoon = toMoon;
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            Rectangle destRect = this.ToMoon ? new Rectangle(ToMoonX, ToMoonY, Width, Height) :
                                        new Rectangle(FromMoonX, FromMoonY, Width, Height);
            this.src = new Rectangle(0, 0, Width, Height);
            surface = game.Rooms.CreateCopy(destRect);

            IColourPair pair = Palette.FromAttribute(0);
            game.Rooms.Surface.ClearRect(pair, destRect);
            game.Person.Visible = false;
            return true;
        }

        public int DataSize
        {
            get { return 0;}
        }
        
        public bool Update(IGameContainer game)
        {
            bool complete = false;
            //Draw surface at pos
            game.Surface.Blit(surface, src, ToMoon ? ToMoonX : FromMoonX, ToMoon ? ToMoonY : FromMoonY);

            //Adjust the source rectangle
            this.src.Y += 2;
            // Both heights are even, so the height reaches exactly 0: 136 takes 68 calls and 128
            // takes 64.
            this.src.Height -= 2;
            complete = this.src.Height == 0;
            game.Person.Visible = complete;
            return complete;
        }
    }
}
