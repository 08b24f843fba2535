/*
 * Action that sets the Bucket flag to 1 and redraws the scoreboard directly inside Invoke, so it
 * needs no Update step. It reads no data and always returns true.
 */
using System.Collections.Generic;
using System;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionFillBucket : IAction
    {
        public ActionFillBucket()
        {
        }
    
        int IAction.DataSize
        {
            get { return 0; }
        }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.Bucket].Value = 1;
            game.ScoreBoard.Draw(game);
            return true;
        }
    }
}
