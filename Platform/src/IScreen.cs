/*
 * Screen contract with read-only size, settable paper and border colours, and clearing and
 * painting into a Graphics rectangle.
 */
using System.Drawing;

namespace Platform
{
    public interface IScreen
    {
        int Width { get; }
        int Height { get; }
        Color PaperColor { get; set; }
        Color BorderColor { get; set; }
        void Clear();
        void Paint(Graphics g, Rectangle dst);
    }
}
