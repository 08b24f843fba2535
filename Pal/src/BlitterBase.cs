/*
 * Draws fixed-size cells from a sheet image onto a destination image in two colours. Initialise
 * must run first: it stores the sheet, the cell size and the number of cells per sheet row, and
 * allocates one scratch bitmap of a cell's size. Each blit finds the cell on the sheet and
 * recolours it into the scratch bitmap, turning black into paper or transparency and everything
 * else into ink. It then draws the scratch bitmap at the target pixel position. A tile index of -1
 * fills the area with paper instead. The sheet and the destination must both be ImageWrapper
 * instances.
 */
namespace Pal
{
    using System;
    using System.Drawing;

    using Platform;

    using ZXSpectrum;

    using Bitmap = System.Drawing.Bitmap;
    using Point = System.Drawing.Point;
    using Size = System.Drawing.Size;

    internal class BlitterBase
    {
        public BlitterBase()
        {
        }

        public virtual void Initialise(IImage surface, Size size, int span)
        {
            this.Surface = surface;
            this.Size = size;
            // The cache is shared by every blit, so it only ever holds the last recoloured tile,
            // and its size fixes the cell size. The ARGB format keeps the alpha channel that
            // transparent background pixels need.
            this.Cache = new Bitmap(size.Width, size.Height,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            this.Span = span;
        }

        public IImage Surface { get; private set; }

        protected Bitmap Cache { get; private set; }

        public Size Size { get; set; }

        protected int Span { get; set; }

        protected bool Transparent { get; set; }

        /// <summary>
        /// Unwraps the GDI+ bitmap behind an IImage; any other IImage implementation throws.
        /// </summary>
        protected Bitmap FromImage(IImage dest)
        {
            if (!(dest is ImageWrapper))
            {
                throw new ArgumentNullException("Argument dest is not based on ImageWrapper.");
            }
            return ((ImageWrapper)dest).Bitmap;
        }

        /// <summary>
        /// Cells are laid out row by row, Span per row, and the result depends only on the tile
        /// number. Example: Span 16 with 8x8 cells puts tile 18 at (2*8, 1*8) = (16, 8).
        /// </summary>
        protected Point SourcePosition(int tile, int x, int y)
        {
            return new Point(
                (tile % Span) * this.Size.Width,
                (tile / Span) * this.Size.Height);
        }

        protected void Colorize(Point source, IColourPair colors)
        {
            var width = this.Size.Width;
            var height = this.Size.Height;
            // When Transparent is set, background becomes fully transparent black, otherwise the
            // paper colour.
            var trans = Transparent ? Color.FromArgb(0, 0, 0, 0) : colors.Paper;

            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    var sourceColor = FromImage(Surface).GetPixel(source.X + x, source.Y + y);

                    // Any pixel with zero red, green and blue counts as background whatever its
                    // alpha, and every other colour becomes ink, so the sheet acts as a one-bit
                    // mask.
                    if (sourceColor.R == 0 && sourceColor.G == 0 && sourceColor.B == 0)
                    {
                        sourceColor = trans;
                    }
                    else
                    {
                        sourceColor = colors.Ink;
                    }

                    Cache.SetPixel(x, y, sourceColor);
                }
            }
        }

        /// <summary>
        /// Fills one cell-sized rectangle with paper at the destination pixel position; this serves
        /// tile -1.
        /// </summary>
        private void EraseTile(IImage dest, int x, int y, IColourPair colors)
        {
            using (var g = Graphics.FromImage(FromImage(dest)))
            using (Brush brush = new SolidBrush(colors.Paper))
            {
                g.FillRectangle(brush, new Rectangle(x, y, this.Size.Width, this.Size.Height));
            }
        }

        /// <summary>
        /// x and y are destination pixels. Colorize must run before DrawImage because the cache
        /// holds only one tile at a time; transparent cache pixels blend with what is already
        /// drawn.
        /// </summary>
        public virtual void Blit(IImage dest, int tile, int x, int y, IColourPair colors)
        {
            if (tile == -1)
            {
                EraseTile(dest, x, y, colors);
                return;
            }

            Point source = SourcePosition(tile, x, y);

            using (var g = Graphics.FromImage(FromImage(dest)))
            {
                Colorize(source, colors);
                g.DrawImage(this.Cache, x, y);
            }
        }

        /// <summary>
        /// Draws the recoloured tile into a rectangle of the same width and twice the height at (x,
        /// y).
        /// </summary>
        public virtual void BlitDouble(IImage dest, int tile, int x, int y, IColourPair colors)
        {
            Point source = SourcePosition(tile, x, y);
            var rect = new Rectangle(
                x, y,
                this.Size.Width,
                this.Size.Height * 2);

            using (var g = Graphics.FromImage(FromImage(dest)))
            {
                Colorize(source, colors);
                // The tile is stretched to twice its height, for example 8x8 to 8x16, pixel for
                // pixel (Mono's GDI+ does not stretch a source rectangle in height alone).
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                g.DrawImage(this.Cache, rect);
            }
        }

        /// <summary>
        /// Draws only the part src of the recoloured tile, with that part's top-left at (x, y); an
        /// erase still clears a whole cell.
        /// </summary>
        protected void Blit(IImage dest, int tile, Rectangle src, int x, int y, IColourPair colors)
        {
            if (tile == -1)
            {
                EraseTile(dest, x, y, colors);
                return;
            }
            // src is relative to the tile, as is the cache, which is recoloured from the tile's
            // sheet position.
            var source = this.SourcePosition(tile, x, y);

            using (var g = Graphics.FromImage(FromImage(dest)))
            {
                Colorize(source, colors);
                g.DrawImage(this.Cache, x, y, src, GraphicsUnit.Pixel);
            }
        }
    }
}
