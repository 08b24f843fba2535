using System.Timers;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
	/// <summary>
	/// Game for game over.
	/// </summary>
    internal class GameOver : BaseStaticAct, IGameAct
	{
		#region Construction
		/// <summary>
		/// Initialise an instance of the GameOver class.
		/// </summary>
		public GameOver() : base(GameMode.Splash) {}
		#endregion Construction

        #region Data

        // The messages.
        private IMessages messages;

        // The furniture.
        private IFurniture furniture;

        // The bitmaps.
        private ITiles tiles;

        // The target screen.
        private IImage screen;
        #endregion Data

		#region Interface Methods

		// Method to initialise the game.
        void IGameAct.Initialise()
		{
            // Services are fetched once. RegisterGame must have assigned them first.
            this.screen = Application.GetService<IScreen>() as IImage;
            this.messages = Application.GetService<IMessages>() as IMessages;
            this.furniture = Application.GetService<IFurniture>() as IFurniture;
            this.tiles = Application.GetService<ITiles>() as ITiles;
		}

        void IGameAct.Start()
        {
            var message = this.messages["gameover"];

            // Paper and ink are both 0.
            this.screen.Clear(Palette.FromAttribute((0 << Palette.ShiftPaper) + (0 << Palette.ShiftInk)));

            this.tiles.Origin = 0;
            // Double size is turned on only for this draw and off again afterwards, because the
            // furniture object is shared with the other acts.
            this.furniture.DrawAsDouble = true;
            this.furniture.DrawItem(message.Data, 0, message.Pos.X, message.Pos.Y, this.screen, this.tiles, null);
            this.furniture.DrawAsDouble = false;

            // The base timer and key hook start only after drawing. Enter, or the 10 s default
            // interval, returns to the splash screen.
            this.Start();
        }

		// Method called when the act ends.
        void IGameAct.End()
		{
            // This unhooks the key handler and stops the timer.
            this.End();
		}
		#endregion Interface Methods
    }
}
