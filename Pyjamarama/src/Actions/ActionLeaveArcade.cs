/*
 * Action that clears the ArcadeMode flag set by ActionEnterArcade. It reads no data, and its
 * Invoke returns false in every case.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionLeaveArcade: IAction
    {
        public ActionLeaveArcade()
        {
        }

        int IAction.DataSize
        {
            get { return 0; }
        }

        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.ArcadeMode].Value = 0;
            return false;
        }
    }
}
