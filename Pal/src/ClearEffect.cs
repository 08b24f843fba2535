/*
 * Applies one step of an interlaced wipe to a bitmap. In every 8-pixel group, even rows shift one
 * pixel right and the row below shifts one pixel left, each filling its vacated end with black.
 * After eight calls every group is black.
 */
namespace Pal
{
    using System.Drawing;
    internal static class ClearEffect
    {
        private const int PixelsPerShift = 8;

        /// <summary>
        /// The loops assume the width is a multiple of 8 and the height is even; otherwise the
        /// pixel calls run past the edge and throw.
        /// </summary>
        internal static void ShiftAlternate(Bitmap bitmap)
        {
            for (int y = 0; y < bitmap.Height; y += 2)
            {
                for (int x = 0; x < bitmap.Width; x += PixelsPerShift)
                {
                    int i = PixelsPerShift - 1;

                    for (; i > 0; i--)
                    {
                        bitmap.SetPixel(x + i, y, bitmap.GetPixel(x + i - 1, y));
                    }

                    bitmap.SetPixel(x + i, y, Color.Black);

                    for (i = 0; i < PixelsPerShift - 1; i++)
                    {
                        bitmap.SetPixel(x + i, y + 1, bitmap.GetPixel(x + i + 1, y + 1));
                    }

                    bitmap.SetPixel(x + i, y + 1, Color.Black);
                }
            }
        }
    }
}
