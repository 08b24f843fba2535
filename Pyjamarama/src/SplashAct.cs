using System;
using System.Drawing;
using System.Timers;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
	/// <summary>
	/// Game for the splash screen.
	/// </summary>
    internal class SplashAct : BaseStaticAct, IGameAct
	{
		#region Construction
		/// <summary>
		/// Initialise an instance of the Splash class.
		/// </summary>
        public SplashAct() : base(GameMode.MainMenu) { }
		#endregion Construction

		#region Data
        private IImage screen;
        private IImage splashImage;
        private ISound music;

        /// <summary>
        /// Object used to draw the splash text onto the screen.
        /// </summary>
        private MessageScroller scroller;
		#endregion Data		

		#region Interface Methods

		// Method to initialise the game.
        void IGameAct.Initialise()
		{
            // Image and sound are looked up by name once, at initialisation.
            var imageLibrary = Application.GetService<IImageLibrary>() as IImageLibrary;
            this.splashImage = imageLibrary["splash"];
            this.screen = Application.GetService<IScreen>() as IImage;

            var sounds = Application.GetService<ISoundLibrary>() as ISoundLibrary;
            this.music = sounds["popcorn"];

            this.scroller = new MessageScroller(); 
		}

        // Method to start the game when called.
        void IGameAct.Start()
        {						
            (Application.GetService<IScreen>() as IScreen).BorderColor = Palette.White;
            // White paper and white ink.
            this.screen.Clear(Palette.FromAttribute((byte)(Palette.IndexPaperWhite + Palette.IndexWhite)));

            // The splash image covers the whole screen area from its top-left corner.
            var rc = new Rectangle(0, 0, Resolution.PixelWidth, Resolution.PixelHeight);
            this.screen.Blit(this.splashImage, rc, 0, 0);
            this.music.Play();
            // This replaces the 10 s default and must be set before the base Start starts the
            // timer.
            this.Interval = 115000;

            // The scroller is started here and then advanced on every Update call.
            this.scroller.Start();

            // Call base method.
            this.Start();
		}

		// Method called when the act ends.
        void IGameAct.End()
		{
            // Music and border colour are reset on leaving so the next act does not inherit them.
            this.music.Stop();            
            (Application.GetService<IScreen>() as IScreen).BorderColor = Palette.Black;

            // This unhooks the key handler and stops the timer.
            this.End();
		}		

		// Interface method from IGameAct.
        public override GameMode Update()
		{
            // Update the scroller.
            this.scroller.Update(this.screen);

            // Return the return mode from base class.
            return base.Update();
		}
		#endregion Interface Methods
    }
}
