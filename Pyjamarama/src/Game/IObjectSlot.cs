/*
 * Declares a fixed-position slot with a settable object index and an update.
 */
namespace Pyjamarama.Game
{
    public interface IObjectSlot
    {
        int X { get; }
        int Y { get; }
        int ObjectIndex { get; set; }

        void Update(IGameContainer game);
    }
}
