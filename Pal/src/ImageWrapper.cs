/*
 * Wraps a 32-bit ARGB GDI+ bitmap behind IImage, offering blits, region copies, clears and an
 * in-place pixel rotation of one row. Every operation that reads another IImage requires it to be
 * an ImageWrapper, because only that type exposes its bitmap; any other kind throws
 * ArgumentException. Drawing goes through a Graphics created for each call and disposed at its
 * end. RotateRowRight instead locks the bitmap and edits its bytes directly. The internal
 * constructor keeps the given Bitmap reference, so the wrapper and its caller share one bitmap.
 */
namespace Pal
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;

    using Platform;

    using ZXSpectrum;

    public class ImageWrapper : IImage
    {
        public ImageWrapper(int width, int height)
        {
            // The 32bpp ARGB format gives 4 bytes per pixel, which the byte arithmetic in
            // RotateRowRight relies on.
            this.Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        }

        internal ImageWrapper(Bitmap bitmap)
        {
            this.Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; private set; }

        public int Width => this.Bitmap.Width;

        public int Height => this.Bitmap.Height;

        public void Blit(IImage image, int x, int y)
        {
            var bitmap = image as ImageWrapper;
            if (bitmap == null)
            {
                throw new ArgumentException("Argument image is not based on an ImageWrapper.");
            }
            using (var g = Graphics.FromImage(this.Bitmap))
            {
                // DrawImage blends by alpha, so transparent source pixels leave this image's
                // pixels as they were.
                g.DrawImage(bitmap.Bitmap, x, y);
            }
        }

        public void Blit(IImage image, Rectangle src, int x, int y)
        {
            var bitmap = image as ImageWrapper;
            if (bitmap == null)
            {
                throw new ArgumentException("Argument image is not based on an ImageWrapper.");
            }
            using (var g = Graphics.FromImage(this.Bitmap))
            {
                // The destination has the same size as src, so nothing is scaled; src (16, 0, 8,
                // 8) lands as an 8x8 block with its corner at (x, y).
                var dest = new Rectangle(x, y, src.Width, src.Height);
                g.DrawImage(bitmap.Bitmap, dest, src, GraphicsUnit.Pixel);
            }
        }

        public void ClearByEffect()
        {
            ClearEffect.ShiftAlternate(this.Bitmap);
        }

        /// <summary>
        /// Rotates one row right by 8 bytes, which is two 32-bit pixels, moving the last two pixels
        /// to the start. rowIndex must be within the bitmap's height.
        /// </summary>
        public void RotateRowRight(int rowIndex)
        {
            const int PixelsPerRow = 8;
            var rotation = new byte[PixelsPerRow];

            var locked = this.Bitmap.LockBits(
                new Rectangle(0, 0, this.Bitmap.Width, this.Bitmap.Height),
                ImageLockMode.ReadWrite,
                PixelFormat.Format32bppArgb);

            if (locked != null)
            {
                IntPtr scan0 = locked.Scan0;
                var stride = locked.Stride;

                unsafe
                {
                    // Each row starts stride bytes after the one before; with a width of 256, the
                    // stride is 1024 and row 3 begins at byte 3072.
                    var row = ((byte*)scan0.ToPointer()) + (locked.Stride * rowIndex);

                    var i = 0;
                    // The last 8 bytes of the row are saved first, because the shift below
                    // overwrites them.
                    for (i = 0; i < PixelsPerRow; i++)
                    {
                        // Uses stride as the row length in bytes; for 32bpp the stride equals
                        // width times 4.
                        rotation[i] = row[stride - PixelsPerRow + i];
                    }

                    // Copies from the right end toward the left so no block is overwritten before
                    // it is moved.
                    for (i = (stride - PixelsPerRow);
                        i >= PixelsPerRow;
                        i -= PixelsPerRow)
                    {
                        for (var j = 0;
                            j < PixelsPerRow;
                            j++)
                        {
                            // With a stride of 1024, i runs 1016, 1008, and so on down to 8, and
                            // each step moves the block at i - 8 up to i.
                            row[i + j] = row[i - PixelsPerRow + j];
                        }
                    }

                    for (i = 0; i < PixelsPerRow; i++)
                    {
                        // The saved bytes fill the first 8 bytes, which the shift left unchanged.
                        row[i] = rotation[i];
                    }
                }

                // UnlockBits writes the edited bytes back into the bitmap and has to follow the
                // successful LockBits.
                this.Bitmap.UnlockBits(locked);
            }
        }

        public void CopyFrom(IImage image, Rectangle area)
        {
            var bitmap = image as ImageWrapper;
            if (bitmap == null)
            {
                throw new ArgumentException("Argument image is not based on an ImageWrapper.");
            }

            using (var g = Graphics.FromImage(this.Bitmap))
            {
                // The copied area is always placed at this image's top-left corner.
                var dest = new Rectangle(0, 0, area.Width, area.Height);
                g.DrawImage(bitmap.Bitmap, dest, area, GraphicsUnit.Pixel);
            }
        }

        public void ClearTransparent()
        {
            using (var g = Graphics.FromImage(this.Bitmap))
            {
                // A transparent clear makes every pixel alpha 0, so a later Blit of this image
                // onto another draws nothing from it.
                g.Clear(Color.Transparent);
            }
        }

        public void Clear(IColourPair colours)
        {
            using (var g = Graphics.FromImage(this.Bitmap))
            {
                // Only the paper colour is used; the ink of the pair plays no part in clearing.
                g.Clear(colours.Paper);
            }
        }

        public void ClearRect(IColourPair colours, Rectangle area)
        {
            using (var g = Graphics.FromImage(this.Bitmap))
            using (Brush brush = new SolidBrush(colours.Paper))
            {
                // Unlike Clear, this fills just the given area and leaves the rest of the image
                // unchanged.
                g.FillRectangle(brush, area);
            }
        }
    }
}
