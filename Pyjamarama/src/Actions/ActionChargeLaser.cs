/*
 * Action that charges the laser gun. Invoke sets the LaserGun flag to 1 and returns true only if
 * the flag was 0 before. Update redraws the scoreboard and returns true the first time it is
 * called.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionChargeLaser : IAction, IUpdate
    {
        public ActionChargeLaser()
        {
        }

        int IAction.DataSize
        {
            get { return 0; }
        }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            bool result = false;
            
            // If the gun is already charged, the flag is left alone and Invoke returns false.
            if (game.Flags[FlagsNames.LaserGun].Value == 0)
            {
                game.Flags[FlagsNames.LaserGun].Value = 1;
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
