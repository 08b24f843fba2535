/*
 * Room event that draws six vertical bars growing downward from y 48. Initialise sets MagLockDir
 * to 1 and puts the bar bottom Y at Top. Each Update fills the bars with height Y - 48, then moves
 * Y 5 pixels in the flag's direction while Y is still inside the Top–Bottom range.
 */
using System.Drawing;
using ZXSpectrum;
using Pyjamarama.Game;

namespace Pyjamarama.Events
{
    public class MagLock : RoomEvent
    {
        const int MaxBars = 6;
        const int Bottom = 183;
        const int Top = 48;
        const int Left = 120;

        readonly IColourPair colours = Palette.FromAttribute(0x60);
        int Y { get; set; }

        public MagLock()
        {
        }

        public override void Initialise(IGameContainer game)
        {
            base.Initialise(game);
            game.Flags[FlagsNames.MagLockDir].Value = 1;
            Y = Top;
        }
        
        public override void Update(IGameContainer game)
        {
            int x = Left;
            int dir = game.Flags[FlagsNames.MagLockDir].Value;
            game.Tiles.Origin = 0;
            for (int i = 0; i < MaxBars; i++)
            {
                Rectangle dest = new Rectangle(x, Top, 8, Y - Top);
                game.Surface.ClearRect(colours, dest);
                // The bars are 8 pixels wide at x 120, 136, 160, 192, 216 and 232; the final 0
                // offset is applied after the last bar.
                x += offsets[i] * 8;
            }

            // Steps of 5 from 48 land exactly on 183 after 27 updates, and a negative direction
            // retraces the same steps back to 48.
            if ((dir > 0 && Y < Bottom) || (dir < 0 && Y > Top))
                Y += dir * 5;
        }

        static readonly int[] offsets = { 2, 3, 4, 3, 2, 0 };
    }
}
