/*
 * Like IBitmaps, but blits by an integer level and takes no colours.
 */
using System.Drawing;

namespace Platform
{
    public interface IEnergyBitmaps
    {
        void Initialise(IImage surface, Size size, int span);
        void Blit(IImage dest, int level, int x, int y);
    }
}
