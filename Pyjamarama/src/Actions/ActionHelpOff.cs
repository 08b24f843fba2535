/*
 * Action that sets the HelpSwitch flag to 0, reads no data bytes, and always returns true;
 * TestHelpOff checks the same flag.
 */
using System.Collections.Generic;
using System;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionHelpOff: IAction
    {
        public ActionHelpOff()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.HelpSwitch].Value = 0;
            return true;
        }

        public int DataSize
        {
            get { return 0; }
        }
    }
}
