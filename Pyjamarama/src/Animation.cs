/*
 * Runs a frame-stepping sprite. Each Draw call while Enabled blits the current Frame at Position
 * in Colors, and after every Frequency draws advances Frame, either wrapping to StartFrame when
 * Loop is set or switching itself off. The three frame setters adjust one another so that
 * StartFrame never exceeds EndFrame.
 */
using Platform;
using System.Drawing;
using ZXSpectrum;

namespace Pyjamarama
{
    public class Animation : global::Pyjamarama.Game.IAnimation
    {
        public Animation()
        {
            Colors = Palette.FromAttribute(0x46);
            Frequency = 1;
        }

        public bool Enabled { get; set; }

        public bool Loop { get; set; }

        private int frequency;
        private int freqCount;

        private int frame;
        public int Frame
        {
            get { return frame; }
            set 
            { 
                frame = value;
                if (value < startFrame) startFrame = value;
                if (value > endFrame) endFrame = value;
            }
        }

        private int startFrame;
        public int StartFrame 
        {
            get { return startFrame; }
            set
            {
                startFrame = value;
                frame = value;
                if (endFrame < startFrame) endFrame = startFrame;
            }
        }

        private int endFrame;
        public int EndFrame
        {
            get { return endFrame; }
            set 
            { 
                endFrame = value;
                // A current frame past the new end goes back to the start, not to the end, and a
                // start past the new end is lowered to it.
                if (frame > value) frame = startFrame;
                if (startFrame > value) startFrame = value;
            }
        }

        public int Frequency
        {
            get { return frequency; }
            // Clearing the counter makes a new rate count from zero, so the next advance comes a
            // full Frequency draws later.
            set { frequency = value; freqCount = 0; }
        }

        public Point Position { get; set; }

        public Size Size { get; set; }

        public IColourPair Colors { get; set; }

        public void Draw(IImage surface, IBitmaps bitmaps)
        {
            if (Enabled)
            {
                bitmaps.Blit(surface, Frame, Position.X, Position.Y, Colors);

                if (++freqCount >= Frequency)
                {
                    freqCount = 0;

                    // EndFrame is exclusive here. With StartFrame 2, EndFrame 5 and Loop set,
                    // frames 2, 3 and 4 are drawn, then the step to 5 jumps straight back to 2.
                    // Without Loop, Frame stays at 5 and the animation disables itself.
                    if (++Frame >= EndFrame)
                    {
                        if (Loop) Frame = StartFrame;
                        else Enabled = false;
                    }
                }
            }
        }
    }
}
