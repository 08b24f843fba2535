/*
 * Action that recolours a zigzag of attribute cells in the attribute 0x45 pair and sets MagLockDir
 * to -1. The MagLock event reads that direction and shrinks its bars back toward the top.
 */
using System.Collections.Generic;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionOpenMagLock : IAction
    {
        public ActionOpenMagLock()
        {
        }

        int IAction.DataSize
        {
            get { return 0; }
        }

        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            IAttributes attribs = game.Rooms.Attributes;
            IColourPair pair = Palette.FromAttribute(0x45);
            int x = 13;
            int y = 20;
            // Tracing from (13, 20): pairs of cells go on rows 20, 19, 18 and 17 for x 13–20, then
            // on rows 16 through 20 for x 21–30, forming a peak at row 16.
            for (int i = 0; i < 4; i++)
            {
                attribs.SetAt(x++, y, pair);
                attribs.SetAt(x++, y--, pair);
            }

            for (int i = 0; i < 5; i++)
            {
                attribs.SetAt(x++, y, pair);
                attribs.SetAt(x++, y++, pair);
            }

            game.Flags[FlagsNames.MagLockDir].Value = -1;
            return true;
        }
    }
}
