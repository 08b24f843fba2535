/*
 * A Windows Forms window that hosts the game. It creates the screen image, the image and sound
 * libraries, the tile and bitmap blitters and the keyboard, and hands them to the game through
 * IPlatform. IPlatform.Initialise must run before Run, because OnLoad sizes the window from the
 * screen and starts the game. On each timer tick it calls the game loop and then repaints at once.
 * Painting fills the window with the border colour and scales the screen image inside the border.
 */
namespace Pal
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Platform;

    using ZXSpectrum;

    using Application = System.Windows.Forms.Application;

    internal class GameForm : Form, IConsole, IPlatform
    {
        /// <summary>
        /// Timer interval in milliseconds, which gives about 40 ticks per second.
        /// </summary>
        private const int Cycles = 25;

        /// <summary>
        /// Border width in unscaled screen pixels on each side; it is multiplied by ScreenScale
        /// when drawn.
        /// </summary>
        private static int BorderThickness = 10;

        private IScreen screen;

        private IImageLibrary imageLibrary;

        private ISoundLibrary soundLibrary;

        private ITiles tiles;

        private Bitmaps bitmaps;

        private EnergyBitmaps energyBitmaps;

        private Timer tick = new Timer();

        private Keyboard keyboard = new Keyboard();

        public GameForm()
        {
        }

        void IPlatform.Initialise(IGame game)
        {
            // All painting happens in OnPaint on a double buffer, so refilling the whole client
            // area on every tick does not flicker.
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer,
                true);

            this.ScreenScale = 2;

            this.Game = game;
            this.screen = new Screen();
            this.imageLibrary = new ImageLibrary();
            this.soundLibrary = new SoundLibrary();
            this.tiles = new Tiles();
            this.bitmaps = new Bitmaps();
            this.energyBitmaps = new EnergyBitmaps();

            this.screen.PaperColor = Palette.Black;
            this.screen.Clear();
        }

        void IPlatform.Run()
        {
            Application.Run(this);
        }

        private IGame Game { get; set; }

        IScreen IPlatform.Screen => this.screen;

        IKeyboard IPlatform.Keyboard => this.keyboard;

        IImageLibrary IPlatform.ImageLibrary => this.imageLibrary;

        ISoundLibrary IPlatform.SoundLibrary => this.soundLibrary;

        IBitmaps IPlatform.Bitmaps => this.bitmaps;

        IEnergyBitmaps IPlatform.EnergyBitmaps => this.energyBitmaps;

        ITiles IPlatform.Tiles => this.tiles;

        public int ScreenScale { get; set; }

        private int ScaledWidth => Resolution.PixelWidth * this.ScreenScale;

        private int ScaledHeight => Resolution.PixelHeight * this.ScreenScale;

        protected override void OnPaint(PaintEventArgs e)
        {
            // Example: at scale 2 the screen starts 20 client pixels from the top-left corner, and
            // the border fill under it shows around the edges.
            var offset = BorderThickness * this.ScreenScale;
            var scaledRect = new Rectangle(offset, offset, this.ScaledWidth, this.ScaledHeight);

            using (var brush = new SolidBrush(this.screen.BorderColor))
            {
                e.Graphics.FillRectangle(brush, this.ClientRectangle);
            }

            this.screen.Paint(e.Graphics, scaledRect);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Client size is (screen size + 20) × ScreenScale in each direction, which leaves room
            // for the border on both sides.
            var w = (this.screen.Width + (BorderThickness * 2)) * this.ScreenScale;
            var h = (this.screen.Height + (BorderThickness * 2)) * this.ScreenScale;
            this.ClientSize = new Size(w, h);

            this.Game.NewGame();

            tick.Interval = Cycles;
            tick.Tick += (s, e2) =>
            {
                this.Game.GameLoop();
                // Invalidate followed by Update paints at once, before the next tick, rather than
                // when the message queue gets to it.
                this.Invalidate();
                this.Update();
            };
            tick.Start();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            this.keyboard.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            this.keyboard.OnKeyUp(e);
        }
    }
}
