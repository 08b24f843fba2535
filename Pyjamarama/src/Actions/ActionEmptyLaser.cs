/*
 * Action that discharges the laser gun. Invoke sets LaserGun from 1 back to 0 and returns true
 * only when that change happens. Update redraws the scoreboard and finishes on its first call.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionEmptyLaser : IAction, IUpdate
    {
        public ActionEmptyLaser()
        {
        }

        int IAction.DataSize
        {
            get { return 0; }
        }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            bool result = false;
            
            // Any value other than exactly 1, including 0, leaves the flag unchanged and returns
            // false.
            if (game.Flags[FlagsNames.LaserGun].Value == 1)
            {
                game.Flags[FlagsNames.LaserGun].Value = 0;
                result = true;
            }
            
            return result;
        }
        
        bool IUpdate.Update(IGameContainer gameContainer)
        {
            gameContainer.ScoreBoard.Draw(gameContainer);
            return true;
        }        
    }
}
