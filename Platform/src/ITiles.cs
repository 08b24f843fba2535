/*
 * Tile-drawing contract shaped like IBitmaps, adding a settable integer Origin and the BlitDouble
 * and BlitInverted variants, which take the same arguments as Blit.
 */
using System.Drawing;
using ZXSpectrum;

namespace Platform
{
    public interface ITiles
    {
        Size Size { get; set; }
        int Origin { get; set; }
        void Initialise(IImage surface, Size size, int span);
        void Blit(IImage dest, int tile, int x, int y, IColourPair colours);
        void BlitDouble(IImage dest, int tile, int x, int y, IColourPair colours);
        void BlitInverted(IImage dest, int tile, int x, int y, IColourPair colors);
    }
}
