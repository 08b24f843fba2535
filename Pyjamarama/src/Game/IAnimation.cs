/*
 * Contract for a frame-range animation with a looping flag, frequency, position and size, drawn
 * from bitmaps onto a surface.
 */
using System.Drawing;
using Platform;

namespace Pyjamarama.Game
{
    interface IAnimation
    {
        bool Enabled { get; set; }
        bool Loop { get; set;}
        int Frame { get; set;}
        int StartFrame { get; set;}
        int EndFrame { get; set;}
        int Frequency { get; set;}
        Point Position { get; set;}
        Size Size { get; set;}
        void Draw(IImage surface, IBitmaps bitmaps);
    }
}
