using System;
using System.Drawing;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
	/// <summary>
	/// Interface object representing number of lives left in the game.
	/// </summary>
	internal class Lives : ILives
	{
		#region Data
        // The maximum number of lives allowed.
        private const int MaxLives = 3;
			
		// The index into the bitmaps to the life icon.
		private const int LifeIndex = 76;
		#endregion Data

        #region Construction
        #endregion Construction

        #region Public Interface

        /// <summary>
        /// The Position property.
        /// We require the position as the lives are drawn at the same position.
        /// i.e they are drawn at the same co-ordinates each update.
        /// </summary>
		public Point Position
		{ get; set;	}
		
        // Property that gets or sets the number of lives.
		private int Count
		{ get; set; }

        /// <summary>
        /// Method to reset the number of lives left to the starting number.
        /// </summary>
		public void Reset()
		{
			// Count is 0 until Reset runs, so LoseLife before Reset returns true.
			this.Count = MaxLives;
		}
		
        /// <summary>
        /// Method to lose a life.
        /// </summary>
        /// <returns>True if all lives lost(i.e game over), False if some still left.</returns>
		public bool LoseLife()
		{
			// Lose 1 life if still have any left.
			if (this.Count > 0)
				this.Count--;
				
			// Return true if all lives have been lost.
			return (this.Count == 0);
		}

        /// <summary>
        /// Method to add a life to the total.
        /// </summary>
		public void AddLife()
		{
			// Can only have MaxLives lives.
			if (this.Count < MaxLives)
				this.Count ++;
		}

        // Interface method.
        public void Draw(IImage surface, IBitmaps bitmaps)
        {
			var colour = Palette.FromAttribute(70);

			var size = bitmaps.Size;
				
			// Icons are right-aligned inside room for MaxLives. With 16-pixel bitmaps and 2 lives,
			// xpos = X + 48 - 32, so icons sit at X+16 and X+32.
			int xpos = this.Position.X + size.Width * MaxLives - size.Width * this.Count;
			int ypos = this.Position.Y;
				
			// Draw icons denoting number of lives remaining, right aligned.
			for (var loop = 0; loop < this.Count; loop ++)
            {
	            bitmaps.Blit(surface, LifeIndex, xpos, ypos, colour);
					
                xpos += size.Width;
			}
		} 
		#endregion Public Interface
	}
}
