/*
 * Contracts for scripted actions: an IAction states how many data bytes it uses and runs against
 * the game container, and an IActionHandler checks for actions to run.
 */
using System.Collections.Generic;
using Pyjamarama.Game;

namespace Pyjamarama.Game
{
    public enum ActionResult
    {
        None,
        Update,
        EnterRoom
    }
    internal delegate ActionResult ActionDelegate(IActionHandler actionHandler, IList<byte> data);
    public interface IActionHandler
    {
        bool CheckActions(IGameContainer game);
    }
    public interface IAction
    {
        /// <summary>
        /// Implementations read exactly this many bytes from the data passed to Invoke; for
        /// example, ActionEnterRoom reads 3.
        /// </summary>
        int DataSize { get; }
        bool Invoke(IGameContainer game, IList<byte> data);
    }
}
