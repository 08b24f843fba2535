/*
 * Contract for bitmaps set up from a surface, size and span, then drawn by index with colours.
 */
using System.Drawing;
using ZXSpectrum;

namespace Platform
{
    public interface IBitmaps
    {
        Size Size { get; set; }
        void Initialise(IImage surface, Size bmpSize, int span);
        void Blit(IImage dest, int tile, int x, int y, IColourPair colours);
    }
}
