/*
 * Tracks which food pickups are visible in each room and whether the person has reached one.
 * Initialise fills a table of fourteen entries, and Active picks entries Active and Active+7. Draw
 * blits the first of these that is in the current room. HitTest calls LoseEnergy(-10) when the
 * person reaches one and then moves Active on. NewGame resets Active, and Food stays null until
 * Initialise runs.
 */
using System.Drawing;

using Platform;
using Pyjamarama.Game;
using ZXSpectrum;


namespace Pyjamarama
{
	public class Larder : IGameItem
	{
		/// <summary>
		/// Number of distinct foods, and the step between paired table entries.
		/// </summary>
		const int FoodOffset = 7;

		public Larder()
		{
		}

		FoodItem[] Food { get; set; }

		int Active { get; set; }

		#region IGameItem implementation
		public void Draw(int currentRoom, IImage image, IBitmaps bitmaps)
		{
			// For example, Active=2 checks index 2 (room 21) and index 9 (room 23).
			for (int i = Active; i < Food.Length; i += FoodOffset)
			{
				FoodItem food = Food [i];

				if (food.Room == currentRoom)
				{
					bitmaps.Blit (image, food.Bitmap, food.Position.X, food.Position.Y, Palette.FromAttribute (67) );
					break;
				}
			}
		}

		public void HitTest(IGameContainer game)
		{
			for (int i = Active; i < Food.Length; i += FoodOffset)
			{
				FoodItem item = Food [i];	
				if (item.Room == game.Person.Room)
				{
					Point person = game.Person.Position;
					Point foodPosition = item.Position;
					// A hit needs person.X-food.X in 0..3, e.g. 210-208-4=-2, with the person 16
					// pixels above the food.
					int dX = (person.X - foodPosition.X) - 4;

					if ((dX >= -4 && dX < 0) && (person.Y + 16) == foodPosition.Y)
					{
						Active++;
						// Active wraps back to 0 after reaching 7.
						if (Active >= FoodOffset)
							Active = 0;

						game.Person.LoseEnergy (-10);
					}

				}
			}
		}

		public void NewGame()
		{
			Active = 0;
		}

		public void Initialise()
		{
			Food = new[] {
				new FoodItem(){ Room = 2,X =  208, Bitmap = 134},
				new FoodItem(){ Room = 15,X = 160, Bitmap = 135},
				new FoodItem(){ Room = 21,X = 176, Bitmap = 136},
				new FoodItem(){ Room = 17,X = 64, Bitmap = 137},
				new FoodItem(){ Room = 9,X = 168, Bitmap = 138},
				new FoodItem(){ Room = 26,X = 136, Bitmap = 139},
				new FoodItem(){ Room = 23,X = 64, Bitmap = 140},

				new FoodItem(){ Room = 9,X = 168, Bitmap = 138},
				new FoodItem(){ Room = 26,X = 136, Bitmap = 139},
				new FoodItem(){ Room = 23,X = 64, Bitmap = 140},
				new FoodItem(){ Room = 2,X =  208, Bitmap = 134},
				new FoodItem(){ Room = 15,X = 160, Bitmap = 135},
				new FoodItem(){ Room = 21,X = 176, Bitmap = 136},
				new FoodItem(){ Room = 17,X = 64, Bitmap = 137},

			};
		}
		#endregion

		class FoodItem
		{
			public FoodItem()
			{
				Position = new Point (0, 168);
			}

			public int Room { get; set; }

			public int X { get { return Position.X; } 
							set { Position = new Point(value,Position.Y); }
			}

			public Point Position { get; set; }

			public int Bitmap{ get; set; }
		}
	}
}
