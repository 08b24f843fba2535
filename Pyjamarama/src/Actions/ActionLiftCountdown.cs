/*
 * Action that lowers the LiftCount flag by one on each call and always returns true; TestLiftOn
 * and TestLiftOff read the same flag.
 */
using System.Collections.Generic;
using System;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionLiftCountdown : IAction
    {
        public ActionLiftCountdown()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.LiftCount].Value -= 1;
            return true;
        }

        public int DataSize
        {
            get { return 0; }
        }
    }
}
