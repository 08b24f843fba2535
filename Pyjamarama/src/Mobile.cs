/*
 * Turns an Animation into a moving hazard. Every Update call draws it and tests it against the
 * person, but only every Delay calls does it raise Updating, move by Velocity, bounce inside
 * LimitBounds and raise Updated.
 */
using Platform;
using Pyjamarama.Game;
using System;
using System.Drawing;

namespace Pyjamarama
{
    public class Mobile : Animation, IMobile
    {
        public int Delay { get; set; }
        private int UpdateCount { get; set; }

        public Point Velocity { get; set; }

        public Rectangle LimitBounds { get; set; }

        public Mobile()
        {
            Position = Point.Empty;
            Velocity = Point.Empty;
            LimitBounds = Rectangle.Empty;

            UpdateCount = 0;
            Delay = 1;
        }

        public class MobileEventArgs : EventArgs
        {
            public MobileEventArgs(IGameContainer game)
            {
                Game = game;
            }
            public IGameContainer Game { get; private set; }
        }

        public event EventHandler<MobileEventArgs> Updating;
        public event EventHandler Updated;
        public event EventHandler<MobileEventArgs> Hit;
        public event EventHandler BoundsHit;

        public int HitPoints { get; set; }

        public virtual void Initialise(IGameContainer game)
        {
            UpdateCount = 0;
        }

        public virtual void Update(IGameContainer game)
        {
            if (Enabled)
            {
                bool raiseUpdated = false;

                // With Delay 3, movement and the Updating and Updated events happen on every third
                // call. A Delay of 0 or 1 moves it on every call.
                if (++UpdateCount >= Delay)
                {
                    raiseUpdated = true;
                    UpdateCount = 0;
                }

                // Updating fires before drawing and moving, so a handler can change Velocity or
                // Position for this same step.
                if (raiseUpdated && Updating != null)
                {
                    Updating.Invoke(this, new MobileEventArgs(game));
                }

                // Drawing uses the position from before this step's move, so the drawn sprite lags
                // one step behind.
                Draw(game.Surface, game.Bitmaps);
                Point p = Position;

                if (raiseUpdated && Velocity != Point.Empty)
                {
                    Point v = Velocity;
                    p.X += v.X;
                    p.Y += v.Y;

                    // An empty LimitBounds turns bouncing off. The edge tests are inclusive, and X
                    // is checked first, so a corner hit flips only X. The moved position is still
                    // kept: at X 10 with velocity -2 and Left 9, X becomes 8 and the velocity
                    // becomes +2.
                    if (LimitBounds != Rectangle.Empty)
                    {
                        bool bounced = false;
                        if (p.X <= LimitBounds.Left || p.X >= LimitBounds.Right)
                        {
                            v.X = -v.X;
                            bounced = true;
                        }
                        else if (p.Y <= LimitBounds.Top || p.Y >= LimitBounds.Bottom)
                        {
                            v.Y = -v.Y;
                            bounced = true;
                        }
                        Velocity = v;
                        if (bounced && BoundsHit != null)
                        {
                            BoundsHit.Invoke(this, EventArgs.Empty);
                        }
                    }

                    Position = p;
                }

                // This runs on every call, not just moving steps. It uses the new position after a
                // move, or the current one otherwise, with HitPoints passed through to the
                // person's test.
                if (game.Person.HitTest(p, HitPoints) && Hit != null)
                {
                    Hit.Invoke(this, new MobileEventArgs(game));
                }

                if (raiseUpdated && Updated != null)
                {
                    Updated.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
