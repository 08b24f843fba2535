/*
 * Action that fills the fuel can. Invoke sets FuelCan to 1 and returns true only if the flag was
 * 0. Update redraws the scoreboard and finishes immediately.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionFillFuelCan : IAction, IUpdate
    {
        public ActionFillFuelCan()
        {
        }
    
        int IAction.DataSize
        {
            get { return 0; }
        }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            bool result = false;
            // A can that is already full, or any nonzero value, is left as it is and Invoke
            // returns false.
            if (game.Flags[FlagsNames.FuelCan].Value == 0)
            {
                game.Flags[FlagsNames.FuelCan].Value = 1;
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
