/*
 * Action that sets the FuelCan flag to 0 whatever its value, reads no data bytes, and always
 * returns true without redrawing anything.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionEmptyFuelCan : IAction
    {
        public ActionEmptyFuelCan()
        {
        }
    
        int IAction.DataSize
        {
            get { return 0; }
        }
        
        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            game.Flags[FlagsNames.FuelCan].Value = 0;
            return true;
        }
    }
}
