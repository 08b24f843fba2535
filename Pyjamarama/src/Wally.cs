using System;
using System.Drawing;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// The player: walks and jumps with the keys, stands on cells of the floor colour, falls
    /// elsewhere, loses energy and comes back through Resurrect when it is gone.
    /// </summary>
    public class Wally : IPerson, IGameItem
    {
        // Where a new game starts.
        private const int StartRoom = 1;
        private static readonly Point StartPosition = new Point(88, 152);

        // The walking limits and speed.
        private const int MinX = 8;
        private const int MaxX = 232;
        private const int Step = 2;

        // A jump lasts 12 updates: 6 up and 6 down, 4 pixels each.
        private const int JumpLength = 12;
        private const int JumpRise = 6;
        private const int JumpStep = 4;
        private const int FallStep = 4;

        // The first frames: walking left and right, jumping left and right. Frames are even, the
        // feet are the next bitmap.
        private const int FrameLeft = 0;
        private const int FrameRight = 16;
        private const int FrameJumpLeft = 32;
        private const int FrameJumpRight = 48;
        private const int FrameCount = 8;

        // The colour of the cells that can be stood on.
        private const byte FloorAttribute = 0x45;

        private static readonly IColourPair Colours = Palette.FromAttribute(0x47);

        private Energy energy;
        private Resurrect resurrect = new Resurrect();

        // Updates left of the current jump, 0 when not jumping.
        private int jump;

        // The direction faced: -1 left, 1 right.
        private int direction;

        // The animation step.
        private int step;

        // Set when the person moved in this update.
        private bool moved;

        // Set while the person is coming back after dying.
        private bool dying;

        /// <summary>
        /// Initialise a new instance of the Wally class.
        /// </summary>
        public Wally(Energy energy, IInventory inventory)
        {
            this.energy = energy;
            this.Inventory = inventory;
        }

        public event EventHandler OnDied;

        public int Room { get; private set; }

        public bool IsDead { get; set; }

        public int Frame { get; set; }

        public Point Position { get; set; }

        public bool Visible { get; set; }

        public bool Disabled { get; set; }

        public IInventory Inventory { get; private set; }

        public bool JustPickedUp { get; set; }

        public void Initialise()
        {
        }

        // Method called at the start of each game.
        public void NewGame()
        {
            this.IsDead = false;
            this.dying = false;
            this.Visible = true;
            this.Disabled = false;
            this.JustPickedUp = false;
            this.NewRoom(StartRoom, StartPosition.X, StartPosition.Y);
            this.Reset();
        }

        public void NewRoom(int room, int x, int y)
        {
            this.Room = room;
            this.Position = new Point(x, y);
            this.jump = 0;
        }

        // End any jump or fall and face the middle of the room.
        public void Reset()
        {
            this.jump = 0;
            this.direction = this.Position.X < 120 ? 1 : -1;
            this.Frame = this.direction > 0 ? FrameRight : FrameLeft;
        }

        // Start a fall: a jump ends, and nothing holds the person up.
        public void Falling()
        {
            this.jump = 0;
        }

        // Main update: dying and coming back, then the keys, the jump or the fall.
        public void Update(IGameContainer game)
        {
            this.moved = false;

            if (this.dying)
            {
                if (this.resurrect.Update(game))
                {
                    this.dying = false;
                    this.energy.Reset();
                    this.IsDead = false;
                    this.Reset();
                }
                return;
            }

            if (this.IsDead)
            {
                this.dying = true;
                this.OnDied?.Invoke(this, EventArgs.Empty);
                this.resurrect.Spawn(this);
                return;
            }

            if (this.Disabled)
                return;

            var arcade = game.Flags[FlagsNames.ArcadeMode].Value != 0;
            var input = Application.Keyboard.Input;
            var p = this.Position;

            if (this.jump > 0)
            {
                p.X = System.Math.Min(MaxX, System.Math.Max(MinX, p.X + this.direction * Step));
                p.Y += this.jump > JumpLength - JumpRise ? -JumpStep : JumpStep;
                this.jump--;
                this.Animate(FrameJumpLeft, FrameJumpRight);
                if (this.jump <= JumpLength - JumpRise && this.Standing(game, p))
                    this.jump = 0;
            }
            else if (!arcade && !this.Standing(game, p))
            {
                p.Y += FallStep;
            }
            else if ((input & GameInput.Jump) != 0 && !arcade)
            {
                if ((input & GameInput.Left) != 0)
                    this.direction = -1;
                else if ((input & GameInput.Right) != 0)
                    this.direction = 1;
                this.jump = JumpLength;
            }
            else if ((input & (GameInput.Left | GameInput.Right)) != 0)
            {
                this.direction = (input & GameInput.Left) != 0 ? -1 : 1;
                p.X = System.Math.Min(MaxX, System.Math.Max(MinX, p.X + this.direction * Step));
                this.Animate(FrameLeft, FrameRight);
            }

            this.Position = p;
        }

        // One tick of the energy while walking or jumping; he dies when it is gone.
        public void StepCheck()
        {
            if (this.moved && this.energy.Update())
                this.IsDead = true;
        }

        // The slot's object can be picked up again once the person has walked away from it.
        public void SlotCheck(IObjectSlot slot)
        {
            if (System.Math.Abs(this.Position.X - slot.X) >= 8)
                this.JustPickedUp = false;
        }

        public bool LoseEnergy(int by)
        {
            var dead = this.energy.Decrease(by);
            if (dead)
                this.IsDead = true;
            return dead;
        }

        // A 16 by 16 thing at otherPos hits the person's 16 by 32 box.
        public bool HitTest(Point otherPos, int hitPoints)
        {
            if (this.IsDead || !new Rectangle(this.Position, new Size(16, 32)).IntersectsWith(new Rectangle(otherPos, new Size(16, 16))))
                return false;

            this.LoseEnergy(hitPoints);
            return true;
        }

        public void Draw(IImage surface, IBitmaps bitmaps)
        {
            if (this.Visible)
            {
                bitmaps.Blit(surface, this.Frame, this.Position.X, this.Position.Y, Colours);
                bitmaps.Blit(surface, this.Frame + 1, this.Position.X, this.Position.Y + 16, Colours);
            }
            this.energy.Draw(surface);
        }

        // Standing: on a cell row, with a cell of the floor colour under the feet.
        private bool Standing(IGameContainer game, Point p)
        {
            return p.Y % 8 == 0 &&
                game.Rooms.Attributes.GetAt(new Point((p.X + 8) / 8, (p.Y + 32) / 8)).Attribute == FloorAttribute;
        }

        private void Animate(int frameLeft, int frameRight)
        {
            this.moved = true;
            this.step = (this.step + 1) % FrameCount;
            this.Frame = (this.direction < 0 ? frameLeft : frameRight) + (2 * this.step);
        }
    }
}
