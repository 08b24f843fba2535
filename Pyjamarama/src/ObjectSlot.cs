using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// The spot in a room where an object lies; -1 holds no object.
    /// </summary>
    public class ObjectSlot : IObjectSlot
    {
        // Picture indexes for objects start 80 above the object number, as for the pockets.
        private const int BitmapOffset = 80;

        // The object is drawn one bitmap below Y, on the floor.
        private const int OffsetY = 16;

        private static readonly IColourPair Colours = Palette.FromAttribute(0x47);

        /// <summary>
        /// Initialise a new instance of the ObjectSlot class.
        /// </summary>
        public ObjectSlot(int x, int y, int objectIndex)
        {
            this.X = x;
            this.Y = y;
            this.FirstObject = objectIndex;
            this.ObjectIndex = objectIndex;
        }

        public int X { get; private set; }

        public int Y { get; private set; }

        public int ObjectIndex { get; set; }

        // The object the slot holds at the start of a game.
        private int FirstObject { get; set; }

        // Method called at the start of each game.
        public void NewGame()
        {
            this.ObjectIndex = this.FirstObject;
        }

        // Draw the object, when there is one.
        public void Update(IGameContainer game)
        {
            if (this.ObjectIndex >= 0)
                game.Bitmaps.Blit(game.Surface, this.ObjectIndex + BitmapOffset, this.X, this.Y + OffsetY, Colours);
        }
    }
}
