/*
 * Declares a delegate that tests byte action data, and an update returning a flag.
 */
using System.Collections.Generic;

namespace Pyjamarama.Game
{
    public delegate bool TestDelegate(IActionHandler actionHandler, IList<byte> data);

    public interface IUpdate
    {
        bool Update(IGameContainer gameContainer);
    }
}
