/*
 * Draws an energy gauge from two sheet cells in attribute 0x47 colours. It draws the empty cell in
 * full, then overlays the full cell from row level downward at the same place.
 */
namespace Pal
{
    using System.Drawing;

    using Platform;

    using ZXSpectrum;

    internal class EnergyBitmaps : BlitterBase, IEnergyBitmaps
    {
        private const int IndexFull = 0;
        private const int IndexEmpty = 1;

        internal EnergyBitmaps()
        {
        }

        public override void Initialise(IImage surface, Size bmpSize, int span)
        {
            base.Initialise(surface, bmpSize, span);
            this.Colors = Palette.FromAttribute(0x47);
        }

        private IColourPair Colors { get; set; }

        public void Blit(IImage dest, int level, int x, int y)
        {
            Blit(dest, IndexEmpty, x, y, this.Colors);
            // Example: with a 16-pixel-high cell, level 4 draws rows 4 to 15 of the full cell
            // starting at y + 4. Level 0 shows the cell completely full.
            var src = new Rectangle(0, level, this.Size.Width, this.Size.Height - level);
            Blit(dest, IndexFull, src, x, y + level, this.Colors);
        }
    }
}
