/*
 * Blits sheet images with transparency switched on, so black source pixels leave the destination
 * unchanged instead of being painted paper.
 */
namespace Pal
{
    using System.Drawing;
    using System.Drawing.Imaging;

    using Platform;

    using ZXSpectrum;

    internal class Bitmaps : BlitterBase, IBitmaps
    {
        public Bitmaps()
        {
        }

        public override void Initialise(IImage surface, Size bmpSize, int span)
        {
            base.Initialise(surface, bmpSize, span);
            Transparent = true;
        }
    }
}
