/*
 * Action that trades a carried object for the one in the current room's slot. It reads one data
 * byte as the carried object and asks the inventory to swap it with the room's object. On success
 * it puts that carried object into the room slot and redraws the scoreboard.
 */
using System;
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    public class ActionSwapObject: IAction
    {
        public ActionSwapObject()
        {
        }

        public bool Invoke(IGameContainer game, IList<byte> data)
        {
            int object1 = data[0];
            int index = game.Rooms[game.Person.Room].Slot.ObjectIndex;
            // If the object is not carried, or Swap fails, Invoke throws InvalidOperationException
            // instead of returning false.
            if (game.Person.Inventory.IsCarrying(object1))
            {
                if (game.Person.Inventory.Swap(index, object1))
                {
                    game.Rooms[game.Person.Room].Slot.ObjectIndex = object1;
                    game.ScoreBoard.Draw(game);
                }
                else
                    throw new InvalidOperationException(string.Format(
                        "Swap Object Action was trying to swap object[{1}] but object[{0}] wasn't in the room.", 
                        index, object1));
                
            }
            else
                throw new InvalidOperationException(string.Format(
                    "Swap Object Action was trying to swap object[{0}] but object[{1}] wasn't being carried.", 
                    index, object1));
            
            return true;
        }

        public int DataSize
        {
            get { return 1; }
        }
    }
}
