using System;
using System.Drawing;
using Platform;
using Pyjamarama.Game;

namespace Pyjamarama
{
    /// <summary>
    /// Defines the behaviour of the Arcade Room event.
    /// </summary>
    public class Arcade : RoomEvent
    {
        #region Constants

        // The maximum number of different type of invaders.
        private const int MaxTypes = 7;

        // The starting index into the mobile array for the invaders.
        private const int IndexInvaders = 0;

        // The maximum number of invaders.
        private const int MaxInvaders = 24;

        // The starting index into the mobile array for the bombs.
        private const int IndexBombs = 24;

        // The maximum number of bombs that can be dropped at any one time.
        private const int MaxBombs = 3;

        // The starting index into the mobile array for explosions.
        private const int IndexExplosions = 27;

        // The maximum number of explosions that can occur at any one time.
        private const int MaxExplosions = 6;

        // The index into the mobile array for the bullet.
        private const int IndexBullet = 33;

        // The total number of items in the mobile array.
        private const int MaxItems = 34;

        // Start bitmap for the bomb animation
        private const int BombStartBitmap = 192;

        // End bitmap for the bomb animation
        private const int BombEndBitmap = 199;

        // The size of an item in pixels.
        private const int ItemSize = 16;

        // The delay before the invaders move.
        private const int MaxDelay = 4;

        // The speed that invaders are moved, by the number of pixels.
        private const int Speed = 2;

        #endregion Constants
        #region Data

        // Static array of descriptions for each type of invader.        
        private static Frame[] frames = { new Frame(Convert.ToInt32("165", 8), Convert.ToInt32("172", 8)), new Frame(Convert.ToInt32("173", 8), Convert.ToInt32("177", 8)), new Frame(Convert.ToInt32("223", 8), Convert.ToInt32("231", 8)), new Frame(Convert.ToInt32("231", 8), Convert.ToInt32("233", 8)), new Frame(Convert.ToInt32("255", 8), Convert.ToInt32("263", 8)), new Frame(Convert.ToInt32("263", 8), Convert.ToInt32("273", 8)), new Frame(Convert.ToInt32("273", 8), Convert.ToInt32("277", 8)) };

        // Counter used for the increasing speed of the invaders movement.
        private int delay;

        // The number of invaders still alive in the game.
        private int left;

        // Random number generator.
        private Random random = new Random();

        #endregion Data

        // Structure which defines the bitmap range used for each of the invaders.
        private class Frame
        {
            #region Construction
            /// <summary>
            /// Initialise a new instance of the Frame class with the specified parameters.
            /// </summary>
            /// <param name="start">The start bitmap.</param>
            /// <param name="end">The last bitmap.</param>
            public Frame(int start, int end)
            {
                this.StartFrame = start;
                this.EndFrame = end;
            }
            #endregion Construction

            /// <summary>
            /// The starting bitmap for this range of bitmaps.
            /// </summary>
            public int StartFrame { get; private set; }

            /// <summary>
            /// The last bitmap for this range of bitmaps.
            /// </summary>
            public int EndFrame { get; private set; }
        }

        #region Construction

        /// <summary>
        /// Initialise a new instance of the Arcade class.
        /// </summary>
        public Arcade()
        {
            // Initialise the invaders.
            for (var loop = 0; loop < MaxInvaders; loop++)
            {
                // The mobile array layout depends on add order: 0-23 invaders, 24-26 bombs, 27-32
                // explosions, 33 the bullet (34 items in all). base[index] lookups rely on it.
                var m = new Mobile
                {
                    Enabled = true,
                    Loop = true,
                    LimitBounds = new Rectangle(8, 0, 224, 512),
                    HitPoints = 2,
                    Frequency = 3,
                };

                m.Updated += new EventHandler(Invaders_Updated);
                m.BoundsHit += new EventHandler(Mobile_BoundsHit);

                this.Add(m);
            }

            // Initialise the bombs.
            for (var loop = IndexBombs; loop < IndexExplosions; loop++)
            {
                var m = new Mobile
                {
                    Enabled = false,
                    Loop = true,
                    HitPoints = 2,
                };

                m.Updated += new EventHandler(Bomb_Updated);

                this.Add(m);
            }

            // Initialise the explosions.
            for (var loop = IndexExplosions; loop < IndexBullet; loop++)
            {
                // Explosions do not loop, so each one plays its frame range once.
                var m = new Mobile
                {
                    Enabled = false,
                    Loop = false,
                    HitPoints = 0,
                    StartFrame = Convert.ToInt32("237", 8),
                    EndFrame = Convert.ToInt32("245", 8),
                    Frequency = 3,
                };

                this.Add(m);
            }

            // Create the bullet.
            var b = new Mobile
            {
                Enabled = false,
                Loop = true,
                HitPoints = 0,
                StartFrame = Convert.ToInt32("277", 8),
                Velocity = new Point(0, -3)
            };

            b.Updated += new EventHandler(Bullet_Updated);

            this.Add(b);
        }

        #endregion Construction

        #region Properties

        /// <summary>
        /// Index into frames, kept in 0..MaxTypes-1. It chooses the invader graphics for the
        /// current wave.
        /// </summary>
        private int TypeIndex { get; set; }

        /// <summary>
        /// Point.Empty means no direction change is pending.
        /// </summary>
        private Point NewDirection { get; set; }

        /// <summary>
        /// The single frame given to the next bomb. It cycles through 192..198.
        /// </summary>
        private int NextBombBitmap { get; set; }

        #endregion Properties

        #region Event Handlers

        // Method called when the invaders have need an update.
        private void Invaders_Updated(object sender, EventArgs e)
        {
            // 1/32 possibly to drop a bomb.
            if ((random.Next() & 0xFF) < 8)
            {
                // The bomb starts at the invader that raised the event. Only the first free bomb
                // slot is used, so nothing drops while all three are active.
                var m = sender as Mobile;

                for (int loop = IndexBombs; loop < IndexExplosions; loop++)
                {
                    if (!base[loop].Enabled)
                    {
                        base[loop].Position = m.Position;

                        NextBombBitmap++;
                        if (NextBombBitmap >= BombEndBitmap)
                            NextBombBitmap = BombStartBitmap;
                        // Start and end frames are equal, so each bomb shows one fixed bitmap.
                        base[loop].StartFrame = base[loop].EndFrame = NextBombBitmap;
                        base[loop].Velocity = new Point(0, Speed);
                        base[loop].Enabled = true;
                        return;
                    }
                }
            }
        }

        // Method called when a bomb is updated.
        private void Bomb_Updated(object sender, System.EventArgs e)
        {
            var bomb = sender as Mobile;

            if (bomb != null)
            {
                // Bombs explode and are removed once they reach Y 168.
                if (bomb.Position.Y >= 168)
                {
                    this.CreateExplosion(bomb.Position);

                    // Remove the bomb.
                    bomb.Enabled = false;
                }
            }
        }

        // Method called when a bullet needs an update.
        void Bullet_Updated(object sender, System.EventArgs e)
        {
            var bullet = sender as Mobile;

            if (bullet != null && bullet.Enabled)
            {
                // Loop through all the invaders.
                for (var loop = IndexInvaders; loop < MaxInvaders; loop++)
                {
                    if (base[loop].Enabled)
                    {
                        var p1 = base[IndexBullet].Position;
                        var p2 = base[loop].Position;

                        // The bullet must be strictly inside the invader's rows and within one
                        // ItemSize either side. For an invader at (34,56), a hit needs X in 19..49
                        // and Y in 57..71.
                        if (p1.Y > p2.Y && p1.Y < p2.Y + ItemSize && p1.X > p2.X - ItemSize && p1.X < p2.X + ItemSize)
                        {
                            this.CreateExplosion(p2);

                            // This invader is dead.
                            base[loop].Enabled = false;

                            // Also remove the bullet.
                            base[IndexBullet].Enabled = false;

                            // left counts down from MaxInvaders. At zero the next invader type is
                            // chosen, wrapping after the last, and the wave is rebuilt.
                            left--;

                            if (left == 0)
                            {
                                TypeIndex++;
                                if (TypeIndex >= MaxTypes)
                                    TypeIndex = 0;

                                // Wave has been destroyed so reset.
                                this.Reset();
                            }

                            // This also runs after Reset, so a fresh wave starts with delay
                            // already at 23.
                            this.SpeedUp();

                            // One bullet kills at most one invader.
                            break;
                        }
                    }
                }

                // Bullet has moved off the top of the screen.
                if (bullet.Position.Y < 48)
                    bullet.Enabled = false;
             }
        }

        // Method called when a mobile hit the bounds set for it.
        private void Mobile_BoundsHit(object sender, System.EventArgs e)
        {
            // Only the first enabled invader to hit its bounds in an update is recorded. Update
            // then gives that velocity to all invaders.
            var m = sender as IMobile;

            // Change the direction of the invaders if one has hit one of the side of the bounds.
            // If this method is not called then a direction change request happened last loop and we are
            // still waiting for the done flag to change so we do not call.
            if (m != null && m.Enabled && this.NewDirection == Point.Empty)
                this.NewDirection = m.Velocity;
        }
        #endregion Event Handlers

        #region Implementation

        // Method which resets the number of invaders on the screen.
        private void Reset()
        {
            // Invaders are 16 pixels wide. Space separation on x axis.
            const int size = 24;

            // The 24 invaders form 8 columns of 3. Columns are 24 px apart from x 10 (10, 34 ...
            // 178), and rows sit at Y 56, 88 and 120.
            var xpos = 10;

            // Loop through and initialise the position on the screen.
            for (int loop = 0; loop < (MaxInvaders - 2); loop += 3)
            {
                for (int index = 0; index < 3; index++)
                {
                    base[loop + index].Position = new Point(xpos, 56 + 32 * index);
                    base[loop + index].StartFrame = frames[this.TypeIndex].StartFrame;
                    base[loop + index].EndFrame = frames[this.TypeIndex].EndFrame;
                    base[loop + index].Enabled = true;
                    base[loop + index].Velocity = new Point(Speed, 0);
                    base[loop + index].Delay = MaxDelay;
                }

                xpos += size;
            }

            // The speed counter starts at 24. SpeedUp lowers it by one per kill.
            this.delay = size;

            // This drops any direction change left over from the previous wave.
            this.NewDirection = Point.Empty;

            // The number of invaders left alive.
            this.left = MaxInvaders;

            // Clear down any remaining bombs.
            for (int loop = IndexBombs; loop < MaxItems; loop++)
                base[loop].Enabled = false;

            // Ensure that the bullet is no longer active.
            base[IndexBullet].Enabled = false;
        }

        // Interface method from RoomEvent.
        public override void Initialise(IGameContainer game)
        {
            base.Initialise(game);

            // This must be set before Reset, which reads frames[TypeIndex].
            this.TypeIndex = 0;

            this.Reset();

            // Reset does not touch the bomb frame, so it is set here.
            this.NextBombBitmap = BombStartBitmap;
        }

        // Method called to update this object.
        public override void Update(IGameContainer game)
        {
            base.Update(game);

            var np = this.NewDirection;

            // Invaders move down 1 pixel only when the new direction is rightwards, which is once
            // per full sweep.
            var right = np.X > 0;

            if (np != Point.Empty)
            {
                for (var loop = 0; loop < MaxInvaders; loop++)
                {
                    // Inner loop.
                    base[loop].Velocity = np;

                    // Drop down a line as we have changed direction and hit the right edge of the screen.
                    if (right)
                        base[loop].Position = new Point(base[loop].Position.X, base[loop].Position.Y + 1);
                }

                // Clearing this lets the next bounds hit be recorded.
                this.NewDirection = Point.Empty;
            }

            // Handle shooting a bullet.
            if ((Application.Keyboard.Input & GameInput.Jump) == GameInput.Jump && base[IndexBullet].Enabled == false)
            {
                // Create the bullet and set its position to person position.
                base[IndexBullet].Position = game.Person.Position;
                // Only one bullet exists. It can be fired again only after a hit or after it
                // leaves the top at Y 48.
                base[IndexBullet].Enabled = true;
            }
        }

        // Method to create an explosion, by locating a free position and setting to the specified position.
        private void CreateExplosion(Point p)
        {
            // Create an explosion at the bomb position and we have finished with it.
            for (var loop = IndexExplosions; loop < IndexBullet; loop++)
            {
                // If all six explosion slots are busy, the explosion is skipped.
                if (!base[loop].Enabled)
                {
                    base[loop].Position = p;
                    // This restarts the animation from the same first frame the constructor gave
                    // as StartFrame.
                    base[loop].Frame = Convert.ToInt32("237", 8);
                    base[loop].Enabled = true;
                    return;
                }
            }
        }

        // Method which increases the speed of the wave based on number shot.
        private void SpeedUp()
        {
            this.delay -= 1;
            // Integer division: (24 / 15) * 7 = 1 * 7 = 7.
            const int denominator = (MaxInvaders / 15) * 7;

            // Example: kills 1-3 give delay 23..21, so n is 3. Kills 4-10 give n 2, and kills
            // 11-17 give n 1. After that n is 0 and the invaders keep Delay 1.
            var n = this.delay / denominator;

            if (n >= 1)
            {
                for (var loop = 0; loop < MaxInvaders; loop++)
                    base[loop].Delay = n;
            }
        }

        #endregion Implementation
    }
}
