/*
 * The game display: a bitmap at the fixed game resolution that the game draws into, with a paper
 * colour for clearing and a border colour for the window. Clear fills it with paper, and Paint
 * scales it into a target rectangle.
 */
namespace Pal
{
    using System.Drawing;
    using System.Drawing.Drawing2D;

    using Platform;

    using ZXSpectrum;
    
    internal class Screen : ImageWrapper, IScreen
    {
        public Screen() : base(Resolution.PixelWidth, Resolution.PixelHeight)
        {
        }

        public Color PaperColor { get; set; }

        public Color BorderColor { get; set; }

        public void Clear()
        {
            using (var g = Graphics.FromImage(this.Bitmap))
            {
                g.Clear(this.PaperColor);
            }
        }

        public void Paint(Graphics g, Rectangle r)
        {
            var mode = g.InterpolationMode;
            // Nearest-neighbour scaling keeps each pixel a hard-edged block; the caller's
            // interpolation mode is restored afterwards.
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            g.DrawImage(this.Bitmap, r, 0, 0, this.Width, this.Height, GraphicsUnit.Pixel);
            g.InterpolationMode = mode;
        }
    }
}
