/*
 * Contract for room-based events, which are told of room changes and updated with the game
 * container.
 */
using Pyjamarama.Game;

namespace Pyjamarama
{
    public interface IRoomEvents
    {
        void NewRoom(int room, IGameContainer game);
        void Update(IGameContainer game);
    }
}
