/*
 * Drawing contract for furniture items, addressed either by item number or by raw int data, with a
 * double-size switch.
 */
using ZXSpectrum;
using Platform;

namespace Pyjamarama.Game
{
    public interface IFurniture
    {
        bool DrawAsDouble { get; set;}
        void DrawItem(int item, int x, int y, IImage surface, ITiles tiles, IAttributes attributes);
        void DrawItem(int[] data, int index, int x, int y, IImage surface, ITiles tiles, IAttributes attributes);
    }
}
