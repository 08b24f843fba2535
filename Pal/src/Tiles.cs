/*
 * Blits tiles at 8-pixel character-cell positions, adding Origin to each tile number before the
 * sheet lookup so one sheet can hold several tile sets. BlitInverted draws a tile flipped top to
 * bottom at a row mirrored about row 28.
 */
namespace Pal
{
    using System.Drawing;

    using Platform;

    using ZXSpectrum;
    using Bitmap = System.Drawing.Bitmap;
    using Point = System.Drawing.Point;

    internal class Tiles : BlitterBase, ITiles
    {
        public Tiles() {}

        public override void Initialise(IImage surface, Size size, int span)
        {
            base.Initialise(surface, size, span);
        }

        /// <summary>
        /// Added to every tile number before lookup; e.g. Origin 64 with tile 3 reads sheet cell
        /// 67.
        /// </summary>
        public int Origin { get; set; }

        public override void Blit(IImage dest, int tile, int x, int y, IColourPair colors)
        {
            tile += this.Origin;
            // Converts cells to pixels, so cell (3, 2) draws at pixel (24, 16).
            x *= 8;
            y *= 8;
            base.Blit(dest, tile, x, y, colors);
        }

        public override void BlitDouble(IImage dest, int tile, int x, int y, IColourPair colors)
        {
            tile += this.Origin;
            x *= 8;
            y *= 8;
            base.BlitDouble(dest, tile, x, y, colors);
        }

        public void BlitInverted(IImage dest, int tile, int x, int y, IColourPair colors)
        {
            tile += this.Origin;
            // Row y is drawn at row 28 - y, so row 0 lands on row 28 and row 28 on row 0. x and y
            // stay in cells until the draw call converts them.
            y = 28 - y;
            var source = this.SourcePosition(tile, x, y);

            using (var g = Graphics.FromImage(this.FromImage(dest)))
            {
                this.Colorize(source, colors);
                // Rotate180FlipX turns the cache upside down in place, flipping it top to bottom;
                // the next Colorize overwrites every cache pixel, so the flip does not carry over
                // to later blits.
                this.Cache.RotateFlip(RotateFlipType.Rotate180FlipX);
                g.DrawImage(this.Cache, x * 8, y * 8);
            }
        }
    }
}
