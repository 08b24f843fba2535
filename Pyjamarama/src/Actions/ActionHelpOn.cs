/*
 * Action that sets the HelpSwitch flag to 1 and draws bitmaps -1 and 113 into the room at (120,
 * 96) in the colour pair built from attribute 0x44. It always returns true.
 */
using System;
using System.Collections.Generic;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama.Actions
{
    public class ActionHelpOn: IAction
    {
        public ActionHelpOn()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.HelpSwitch].Value = 1;
            IColourPair pair = Palette.FromAttribute(0x44);
            game.Rooms.BlitBitmap(game.Bitmaps, -1, 120, 96, pair);
            game.Rooms.BlitBitmap(game.Bitmaps, 113, 120, 96, pair);
            return true;
        }

        public int DataSize
        {
            get { return 0; }
        }
    }
}
