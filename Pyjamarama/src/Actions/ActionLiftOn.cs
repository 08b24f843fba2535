/*
 * Action that sets LiftCount to 4 and draws bitmaps -1 and 113 in the attribute 0x44 colour pair
 * at (120, 136). These are the same two bitmaps ActionHelpOn draws at y 96.
 */
using System.Collections.Generic;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionLiftOn: IAction
    {
        public ActionLiftOn()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.LiftCount].Value = 4;
            IColourPair pair = Palette.FromAttribute(0x44);
            game.Rooms.BlitBitmap(game.Bitmaps, -1, 120, 136, pair);
            game.Rooms.BlitBitmap(game.Bitmaps, 113, 120, 136, pair);
            return true;
        }

        public int DataSize
        {
            get { return 0; }
        }
    }
}
