/*
 * Declares indexed pockets, a lives counter, and operations to rotate, swap or test carried
 * objects.
 */
namespace Pyjamarama.Game
{
    public interface IInventory
    {
        int Count { get; }
        IPocket this[int index] { get; }
        ILives Lives { get; }

        int Rotate(int objectIn);
        bool Swap(int objectIn, int objectExpected);
        bool IsCarrying(int objectIndex);
    }
}
