/*
 * Action that swaps the object in the current room's slot with the inventory through Rotate, and
 * puts Rotate's result back into the slot. It sets JustPickedUp, which TestPickupPosition checks,
 * and plays the wip01 sound. Update redraws the scoreboard.
 */
using System.Collections.Generic;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama.Actions
{
    class ActionPickUp : IAction, IUpdate
    {
        public ActionPickUp()
        {
        }

        int IAction.DataSize
        {
            get { return 0; }
        }

        bool IAction.Invoke(IGameContainer game, IList<byte> data)
        {
            IRoom r = game.Rooms[game.Person.Room];
            game.Person.JustPickedUp = true;
            r.Slot.ObjectIndex = game.Person.Inventory.Rotate(r.Slot.ObjectIndex);

            ISoundLibrary sl = Application.GetService<ISoundLibrary>() as ISoundLibrary;
            sl["wip01"].Play();

            return true;
        }

        bool IUpdate.Update(IGameContainer gameContainer)
        {
            gameContainer.ScoreBoard.Draw(gameContainer);
            return true;
        }
    }
}
