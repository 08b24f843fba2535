/*
 * Drawable image contract with read-only width and height that can blit another image whole or
 * from a source rectangle, copy an area, rotate a row and clear fully or by rectangle.
 */
using System.Drawing;
using ZXSpectrum;

namespace Platform
{
    public interface IImage
    {
        int Width { get; }
        int Height { get; }
        void Blit(IImage image, int x, int y);
        void Blit(IImage image, Rectangle src, int x, int y);
        void ClearByEffect();
        void RotateRowRight(int rowIndex);
        void CopyFrom(IImage image, Rectangle area);
        void Clear(IColourPair colours);
        void ClearTransparent();
        void ClearRect(IColourPair colours, Rectangle area);
    }
}
