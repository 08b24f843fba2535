/*
 * Animates a fixed set of ten firework rockets on a tile surface. A static constructor builds one
 * Rocket per slot, each holding a scripted list of Firework steps made of a tile code, a column
 * and a row. The script array is static, so its progress is shared by every Fireworks instance.
 * Each Update call advances every rocket by one step through Rocket.Next, turns the rocket's
 * colour attribute into a palette pair and blits the step's tile, widening the special codes 0xFB,
 * 0xFD and 0xFE into several tiles. When a rocket runs past its last step it starts over and takes
 * a random new attribute.
 */
using System;
using Platform;
using ZXSpectrum;
using Pyjamarama.Game;

namespace Pyjamarama
{

	/// <summary>
	/// Apart from its Random, an instance keeps no state of its own; where each rocket is in its
	/// sequence lives in the static script.
	/// </summary>
	class Fireworks
	{
		const int AddrOffset = 0xB761;

		/// <summary>
		/// A single step of a rocket's script: the tile code to draw and the column and row to draw
		/// it at. Update does not draw codes 0xFB, 0xFD and 0xFE as they stand but expands them in
		/// its switch.
		/// </summary>
		class Firework
		{
			/// <summary>
			/// Tile is stored unchanged, while x and y pass through Bit8_Signed; every coordinate
			/// in the scripts here lies between 2 and 26.
			/// </summary>
			public Firework(int tile, int x, int y)
			{
				Tile = tile;
				X = ZXSpectrum.Math.Bit8_Signed(x);
				Y = ZXSpectrum.Math.Bit8_Signed(y);
			}

			public int X { get; set; }
			public int Y { get; set; }
			public int Tile { get; set; }

		};

		/// <summary>
		/// One rocket: its Steps, the step being shown, and its colour attribute. Steps is
		/// assigned by an object initializer after the constructor runs, and it must be non-empty
		/// before Next is called.
		/// </summary>
		class Rocket
		{
			/// <summary>
			/// attr is only the colour for the first pass through Steps; Next replaces it on each
			/// wrap.
			/// </summary>
			public Rocket(byte attr)
			{
				Attr = attr;
				// Starts at step 0, but Update calls Next before drawing, so the first frame shows
				// step 1.
				Current = 0;
			}

			public Firework[] Steps { get; set; }

			/// <summary>
			/// Index into Steps of the step being shown; Next keeps it in the range 0 to
			/// Steps.Length - 1.
			/// </summary>
			int Current { get; set; }
			public byte Attr { get; private set; }

			/// <summary>
			/// X, Y and Tile read through to the current step, so they change only when Next moves
			/// Current.
			/// </summary>
			public int X { get { return Steps[Current].X; } }
			public int Y { get { return Steps[Current].Y; } }
			public int Tile { get { return Steps[Current].Tile; } }

			/// <summary>
			/// Moves to the following step and wraps to step 0 after the last; the attribute
			/// changes only on a wrap. Example: for a rocket with 40 steps and Current at 39,
			/// Current becomes 40, meets the length check, resets to 0, and a new Attr is drawn.
			/// </summary>
			public void Next(Random random)
			{
				Current++;
				if (Current >= Steps.Length)
				{
					Current = 0;

					// Draws a random value in 0..7 and rejects 0 and 1, for example 13 & 7 = 5. The
					// loop ends as soon as any other value comes up.
					byte a;
					do
						a = (byte)(random.Next() & 7);
					while (a < 2);

					// Bit 0x40 is always set, so after the first wrap Attr is one of 0x42..0x47.
					a |= 0x40;
					// Only the colour changes on a wrap; the steps and their positions replay
					// unchanged.
					Attr = a;
				}
			}
		};

		/// <summary>
		/// Number of rockets; the static constructor fills exactly this many slots and Update walks
		/// all of them, so both must change together.
		/// </summary>
		const int MaxFireworks = 10;
		/// <summary>
		/// Shared static state: each entry's step position persists across Update calls and across
		/// Fireworks instances.
		/// </summary>
		static Rocket[] script;

		/// <summary>
		/// Runs once, before the class is first used. After an opening pair of identical steps,
		/// most pairs draw the rocket tile at a new position and tile 0 at the previous step's
		/// position. Every script then has a run of 0xFB and 0xFE codes and closes with 0xFD. The
		/// scripts differ in length, so the rockets wrap on different frames.
		/// </summary>
		static Fireworks()
		{
			script = new Rocket[MaxFireworks];

			// The starting attributes cycle through 0x42 to 0x47 across the slots, the same range
			// Next picks from after a wrap.
			script[0] = new Rocket(0x42)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(2,13,20), new Firework(0,14,21),
					new Firework(2,12,20), new Firework(0,13,20),
					new Firework(2,11,19), new Firework(0,12,20),
					new Firework(2,10,19), new Firework(0,11,19),
					new Firework(2,9,18),  new Firework(0,10,19),
					new Firework(2,8,18),  new Firework(0,9,18),
					new Firework(2,7,17),  new Firework(0,8,18),
					new Firework(3,6,17),  new Firework(0,7,17),
					new Firework(3,5,17),  new Firework(0,6,17),
					new Firework(4,4,17),  new Firework(0,5,17),
					new Firework(5,3,17),  new Firework(0,4,17),
					new Firework(6,3,18),  new Firework(0,3,17),
					new Firework(7,3,19),  new Firework(0,3,18),
					new Firework(8,3,19),  new Firework(8,3,19),
					new Firework(0xFB,2,19),new Firework(0,3,19),
					new Firework(0xFB,2,19),new Firework(0xFB,2,19),
					new Firework(0xFE,2,19),new Firework(0xFE,2,19),
					new Firework(0xFE,2,19),new Firework(0xFE,2,19),
					new Firework(0xFE,2,19),new Firework(0xFD,2,19),
				},
			};

			script[1] = new Rocket(0x43)
			{
				Steps = new Firework[] {
					new Firework(1,15,21), new Firework(1,15,21),
					new Firework(10,16,20), new Firework(0,15,21),
					new Firework(10,17,20), new Firework(0,16,20),
					new Firework(10,18,19), new Firework(0,17,20),
					new Firework(10,19,19), new Firework(0,18,19),
					new Firework(10,20,18), new Firework(0,19,19),
					new Firework(10,21,18), new Firework(0,20,18),
					new Firework(10,22,17), new Firework(0,21,18),
					new Firework(11,23,17), new Firework(0,22,17),
					new Firework(11,24,17), new Firework(0,23,17),
					new Firework(12,25,17), new Firework(0,24,17),
					new Firework(13,26,17), new Firework(0,25,17),
					new Firework(6,26,18), new Firework(0,26,17),
					new Firework(7,26,19), new Firework(0,26,18),
					new Firework(8,26,19), new Firework(8,26,19),
					new Firework(0xFB,25,20),new Firework(0,26,19),
					new Firework(0xFB,25,20),new Firework(0xFB,25,20),
					new Firework(0xFE,25,20),new Firework(0xFE,25,20),
					new Firework(0xFE,25,20),new Firework(0xFE,25,20),
					new Firework(0xFE,25,20),new Firework(0xFD,25,20),
				},
			};

			script[2] = new Rocket(0x44)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(14,14,20),new Firework(0,14,21),
					new Firework(14,14,19),new Firework(0,14,20),
					new Firework(2,13,18), new Firework(0,14,19),
					new Firework(2,12,17), new Firework(0,13,18),
					new Firework(2,11,16), new Firework(0,12,17),
					new Firework(2,10,15), new Firework(0,11,16),
					new Firework(2,9,14),  new Firework(0,10,15),
					new Firework(2,8,13),  new Firework(0,9,14),
					new Firework(2,7,12),  new Firework(0,8,13),
					new Firework(2,6,11),  new Firework(0,7,12),
					new Firework(3,5,10),  new Firework(0,6,11),
					new Firework(4,4,10),  new Firework(0,5,10),
					new Firework(5,3,10),  new Firework(0,4,10),
					new Firework(6,3,11),  new Firework(0,3,10),
					new Firework(7,3,12),  new Firework(0,3,11),
					new Firework(8,3,12),  new Firework(8,3,12),
					new Firework(0xFB,2,13),new Firework(0,3,12),
					new Firework(0xFB,2,13),new Firework(0xFB,2,13),
					new Firework(0xFE,2,13),new Firework(0xFE,2,13),
					new Firework(0xFE,2,13),new Firework(0xFE,2,13),
					new Firework(0xFE,2,13),new Firework(0xFD,2,13),
				},
			};

			script[3] = new Rocket(0x45)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(1,14,20), new Firework(0,14,21),
					new Firework(1,14,19), new Firework(0,14,20),
					new Firework(1,14,18), new Firework(0,14,19),
					new Firework(1,14,17), new Firework(0,14,18),
					new Firework(1,14,16), new Firework(0,14,17),
					new Firework(1,14,15), new Firework(0,14,16),
					new Firework(1,14,14), new Firework(0,14,15),
					new Firework(1,14,13), new Firework(0,14,14),
					new Firework(1,14,12), new Firework(0,14,13),
					new Firework(1,14,11), new Firework(0,14,12),
					new Firework(1,14,10), new Firework(0,14,11),
					new Firework(1,14,9),  new Firework(0,14,10),
					new Firework(1,14,8),  new Firework(0,14,9),
					new Firework(1,14,7),  new Firework(0,14,8),
					new Firework(1,14,6),  new Firework(0,14,7),
					new Firework(4,14,5),  new Firework(0,14,6),
					new Firework(5,13,5),  new Firework(0,14,5),
					new Firework(6,13,6),  new Firework(0,13,5),
					new Firework(7,13,7),  new Firework(0,13,6),
					new Firework(8,13,7),  new Firework(8,13,7),
					new Firework(0xFB,12,8),new Firework(0,13,7),
					new Firework(0xFB,12,8),new Firework(0xFB,12,8),
					new Firework(0xFE,12,8),new Firework(0xFE,12,8),
					new Firework(0xFE,12,8),new Firework(0xFE,12,8),
					new Firework(0xFE,12,8),new Firework(0xFD,12,8),
				},
			};

			script[4] = new Rocket(0x46)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(1,14,20), new Firework(0,14,21),
					new Firework(15,14,19),new Firework(0,14,20),
					new Firework(10,15,18),new Firework(0,14,19),
					new Firework(10,16,17),new Firework(0,15,18),
					new Firework(10,17,16),new Firework(0,16,17),
					new Firework(10,18,15),new Firework(0,17,16),
					new Firework(10,19,14),new Firework(0,18,15),
					new Firework(10,20,13),new Firework(0,19,14),
					new Firework(10,21,12),new Firework(0,20,13),
					new Firework(10,22,11),new Firework(0,21,12),
					new Firework(11,23,10),new Firework(0,22,11),
					new Firework(12,24,10),new Firework(0,23,10),
					new Firework(13,25,10),new Firework(0,24,10),
					new Firework(6,25,11), new Firework(0,25,10),
					new Firework(7,25,12), new Firework(0,25,11),
					new Firework(8,25,12), new Firework(8,25,12),
					new Firework(0xFB,24,13),new Firework(0,25,12),
					new Firework(0xFB,24,13),new Firework(0xFB,24,13),
					new Firework(0xFE,24,13),new Firework(0xFE,24,13),
					new Firework(0xFE,24,13),new Firework(0xFE,24,13),
					new Firework(0xFE,24,13),new Firework(0xFD,24,13),
				},
			};

			script[5] = new Rocket(0x47)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(1,14,20), new Firework(0,14,21),
					new Firework(1,14,19), new Firework(0,14,20),
					new Firework(1,14,18), new Firework(0,14,19),
					new Firework(14,14,17),new Firework(0,14,18),
					new Firework(14,13,16),new Firework(0,14,17),
					new Firework(14,13,15),new Firework(0,13,16),
					new Firework(14,12,14),new Firework(0,13,15),
					new Firework(14,12,13),new Firework(0,12,14),
					new Firework(14,11,12),new Firework(0,12,13),
					new Firework(14,11,11),new Firework(0,11,12),
					new Firework(14,10,10),new Firework(0,11,11),
					new Firework(14,10,9), new Firework(0,10,10),
					new Firework(14,9,8),  new Firework(0,10,9),
					new Firework(14,9,7),  new Firework(0,9,8),
					new Firework(14,8,6),  new Firework(0,9,7),
					new Firework(4,7,5),  new Firework(0,8,6),
					new Firework(5,6,5),  new Firework(0,7,5),
					new Firework(6,6,6),  new Firework(0,6,5),
					new Firework(7,6,7),  new Firework(0,6,6),
					new Firework(8,6,7),  new Firework(8,6,7),
					new Firework(0xFB,5,8),new Firework(0,6,7),
					new Firework(0xFB,5,8),new Firework(0xFB,5,8),
					new Firework(0xFE,5,8),new Firework(0xFE,5,8),
					new Firework(0xFE,5,8),new Firework(0xFE,5,8),
					new Firework(0xFE,5,8),new Firework(0xFD,5,8),
				},
			};

			script[6] = new Rocket(0x42)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(1,14,20), new Firework(0,14,21),
					new Firework(1,14,19), new Firework(0,14,20),
					new Firework(1,14,18), new Firework(0,14,19),
					new Firework(15,14,17),new Firework(0,14,18),
					new Firework(15,15,16),new Firework(0,14,17),
					new Firework(15,15,15),new Firework(0,15,16),
					new Firework(15,16,14),new Firework(0,15,15),
					new Firework(15,16,13),new Firework(0,16,14),
					new Firework(15,17,12),new Firework(0,16,13),
					new Firework(15,17,11),new Firework(0,17,12),
					new Firework(15,18,10),new Firework(0,17,11),
					new Firework(15,18,9), new Firework(0,18,10),
					new Firework(15,19,8), new Firework(0,18,9),
					new Firework(15,19,7),  new Firework(0,19,8),
					new Firework(15,20,6),  new Firework(0,19,7),
					new Firework(12,21,5),  new Firework(0,20,6),
					new Firework(13,22,5),  new Firework(0,21,5),
					new Firework(6,22,6),  new Firework(0,22,5),
					new Firework(7,22,7),  new Firework(0,22,6),
					new Firework(8,22,7),  new Firework(8,22,7),
					new Firework(0xFB,21,8),new Firework(0,22,7),
					new Firework(0xFB,21,8),new Firework(0xFB,21,8),
					new Firework(0xFE,21,8),new Firework(0xFE,21,8),
					new Firework(0xFE,21,8),new Firework(0xFE,21,8),
					new Firework(0xFE,21,8),new Firework(0xFD,21,8),
				},
			};

			// Opens with tile 14 rather than 1 and is shorter than every script above it, so this
			// rocket wraps sooner.
			script[7] = new Rocket(0x43)
			{
				Steps = new Firework[] {
					new Firework(14,14,21), new Firework(14,14,21),
					new Firework(2,13,20), new Firework(0,14,21),
					new Firework(2,12,19), new Firework(0,13,20),
					new Firework(2,11,18), new Firework(0,12,19),
					new Firework(2,10,17), new Firework(0,11,18),
					new Firework(2,9,16),  new Firework(0,10,17),
					new Firework(3,8,15),  new Firework(0,9,16),
					new Firework(4,7,15),  new Firework(0,8,15),
					new Firework(5,6,15),  new Firework(0,7,15),
					new Firework(6,6,16),  new Firework(0,6,15),
					new Firework(7,6,17),  new Firework(0,6,16),
					new Firework(8,6,17),  new Firework(8,6,17),
					new Firework(0xFB,5,18),new Firework(0,6,17),
					new Firework(0xFB,5,18),new Firework(0xFB,5,18),
					new Firework(0xFE,5,18),new Firework(0xFE,5,18),
					new Firework(0xFE,5,18),new Firework(0xFE,5,18),
					new Firework(0xFE,5,18),new Firework(0xFD,5,18),
				},
			};

			// Opens with tile 15 and, like the previous script, is shorter than the first seven.
			script[8] = new Rocket(0x44)
			{
				Steps = new Firework[] {
					new Firework(15,14,21), new Firework(15,14,21),
					new Firework(10,15,20), new Firework(0,14,21),
					new Firework(10,16,19), new Firework(0,15,20),
					new Firework(10,17,18), new Firework(0,16,19),
					new Firework(10,18,17), new Firework(0,17,18),
					new Firework(10,19,16), new Firework(0,18,17),
					new Firework(11,20,15), new Firework(0,19,16),
					new Firework(12,21,15), new Firework(0,20,15),
					new Firework(13,22,15), new Firework(0,21,15),
					new Firework(6,22,16), new Firework(0,22,15),
					new Firework(7,22,17), new Firework(0,22,16),
					new Firework(8,22,17), new Firework(8,22,17),
					new Firework(0xFB,21,18),new Firework(0,22,17),
					new Firework(0xFB,21,18),new Firework(0xFB,21,18),
					new Firework(0xFE,21,18),new Firework(0xFE,21,18),
					new Firework(0xFE,21,18),new Firework(0xFE,21,18),
					new Firework(0xFE,21,18),new Firework(0xFD,21,18),
				},
			};

			// The longest climb of the later scripts; tile 1 briefly returns among the tile 15
			// steps before the final codes.
			script[9] = new Rocket(0x45)
			{
				Steps = new Firework[] {
					new Firework(1,14,21), new Firework(1,14,21),
					new Firework(1,14,20), new Firework(0,14,21),
					new Firework(1,14,19), new Firework(0,14,20),
					new Firework(1,14,18), new Firework(0,14,19),
					new Firework(1,14,17), new Firework(0,14,18),
					new Firework(1,14,16), new Firework(0,14,17),
					new Firework(1,14,15), new Firework(0,14,16),
					new Firework(1,14,14), new Firework(0,14,15),
					new Firework(1,14,13), new Firework(0,14,14),
					new Firework(15,14,12),new Firework(0,14,13),
					new Firework(15,15,11),new Firework(0,14,12),
					new Firework(15,15,10),new Firework(0,15,11),
					new Firework(15,16,9), new Firework(0,15,10),
					new Firework(15,16,8), new Firework(0,16,9),
					new Firework(1,16,7),  new Firework(0,16,8),
					new Firework(15,16,6),  new Firework(0,16,7),
					new Firework(12,16,5),  new Firework(0,16,6),
					new Firework(13,17,5),  new Firework(0,16,5),
					new Firework(6,17,6),  new Firework(0,17,5),
					new Firework(7,17,7),  new Firework(0,17,6),
					new Firework(8,17,7),  new Firework(8,17,7),
					new Firework(0xFB,16,8),new Firework(0,17,7),
					new Firework(0xFB,16,8),new Firework(0xFB,16,8),
					new Firework(0xFE,16,8),new Firework(0xFE,16,8),
					new Firework(0xFE,16,8),new Firework(0xFE,16,8),
					new Firework(0xFE,16,8),new Firework(0xFD,16,8),
				},
			};

		}

		/// <summary>
		/// Per instance, unlike script; it only feeds the colour choice in Rocket.Next.
		/// </summary>
		Random random = new Random();

		/// <summary>
		/// Does no setup, because the static constructor has already built the rockets.
		/// </summary>
		public Fireworks() { }

		/// <summary>
		/// Draws one frame. Each rocket is advanced first and then drawn, so the step drawn is the
		/// one just reached. Every call moves every rocket one step, so calling it more often per
		/// frame speeds the animation up.
		/// </summary>
		public void Update(IImage surface, IGameContainer game)
		{
			// Set on every call rather than once, so the value is in place for the Blit calls
			// below even if other code changes Origin between frames.
			game.Tiles.Origin = 586;

            for (int f = 0; f < MaxFireworks; f++)
			{
				script[f].Next(random);
                // The colour is taken after Next, so on a wrap frame the new attribute already
                // applies to step 0.
                var pair = Palette.FromAttribute(script[f].Attr);

                for (int i = 0; i < 2; i++)
				{
                    int x = script[f].X;
                    // Rows are drawn 5 higher than the script gives them. The script's smallest
                    // row 5 lands on row 0, and its row 21 lands on row 16.
                    int y = script[f].Y - 5;
                    int index = script[f].Tile;

					// Any tile code other than 0xFB, 0xFD and 0xFE skips the switch and is drawn
					// once, by the blit after it, at column X+2.
					switch (index)
					{
						// Expands to three tiles: 16 at X+2 and 17 at X+3, then 18 at X+5 through
						// the blit after the switch. Example: for X = 2 the tiles land on columns
						// 4, 5 and 7.
						case 0xFE:
							index = 16;
							x += 2;
							game.Tiles.Blit(surface, index, x, y, pair);
							x++;
							index++;
							game.Tiles.Blit(surface, index, x, y, pair);
							// Prepares the third tile index for the shared blit after the switch.
							index++;
							break;

						// Draws tile 0 at X+2 and X+3, and the shared blit adds it at X+5, which
						// are the same columns a 0xFE step fills.
						case 0xFD:
							index = 0;
							x += 2;
							game.Tiles.Blit(surface, index, x, y, pair);
							x++;
							game.Tiles.Blit(surface, index, x, y, pair);
							break;

						// Draws 19 at X+2 and 20 at X+3. The index is not advanced again, so the
						// shared blit draws 20 a second time at X+5.
						case 0xFB:
							index = 19;
							x += 2;
							game.Tiles.Blit(surface, index, x, y, pair);
							x++;
							index++;
							game.Tiles.Blit(surface, index, x, y, pair);
							break;
					}

					// For the three special codes x already sits at X+3, so this blit lands at
					// X+5; for an ordinary tile it lands at X+2.
					x += 2;
					game.Tiles.Blit(surface, index, x, y, pair);
				}
			}
		}
	};
}
