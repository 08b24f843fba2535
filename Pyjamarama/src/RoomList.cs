using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// The rooms of the house, the picture of the current room and its attributes.
    /// </summary>
    public class RoomList : IRooms
    {
        // The number of rooms; room 30 is the arcade.
        private const int MaxRooms = 31;

        // Room description codes: 0xFC draws the rest only while a flag is set, 0xFF ends.
        private const byte CmdCheckFlag = 0xFC;
        private const byte CmdEndOfData = 0xFF;

        // Furniture items.
        private const byte Ceiling = 0;
        private const byte Wall = 1;
        private const byte Floor = 2;
        private const byte Light = 3;
        private const byte Step = 4;

        // Every room has the ceiling at row 5, the walls at columns 0 and 31 and the floor at row 23.
        private static readonly byte[] Shell = { 0, 5, Ceiling, 0, 6, Wall, 31, 6, Wall, 0, 23, Floor };

        // The lift lamp in room 4 while the lift runs, the help light in room 18 while help is on,
        // and in room 29 the steps on the cells that ActionOpenMagLock makes floor.
        private static readonly IDictionary<int, byte[]> Extras = new Dictionary<int, byte[]>
        {
            { 4, new byte[] { CmdCheckFlag, 0xF1, 0x77, 15, 17, Light } },
            { 18, new byte[] { CmdCheckFlag, 0xF1, 0x78, 15, 12, Light } },
            { 29, new byte[] { 13, 20, Step, 15, 19, Step, 17, 18, Step, 19, 17, Step, 21, 16, Step,
                               23, 17, Step, 25, 18, Step, 27, 19, Step, 29, 20, Step } },
        };

        // Where the object of a room lies.
        private static readonly Point SlotPosition = new Point(120, 152);

        // The rooms.
        private Room[] rooms;

        // The hazards of the rooms.
        private RoomEvents roomEvents = new RoomEvents();

        /// <summary>
        /// Initialise a new instance of the RoomList class.
        /// </summary>
        public RoomList()
        {
        }

        public bool Visible { get; set; }

        public IRoom this[int index]
        {
            get { return this.rooms[index]; }
        }

        public IImage Surface { get; private set; }

        public IAttributes Attributes { get; private set; }

        // Method called once to create the rooms; room n holds object n + 2, the arcade none.
        public void Initialise()
        {
            this.Surface = Application.CreateImage(Resolution.PixelWidth, Resolution.PixelHeight);
            this.Attributes = new AttributeTable();

            this.rooms = new Room[MaxRooms];
            for (var room = 0; room < MaxRooms; room++)
            {
                byte[] extra;
                Extras.TryGetValue(room, out extra);
                this.rooms[room] = new Room
                {
                    Data = Shell.Concat(extra ?? new byte[0]).Concat(new[] { CmdEndOfData }).ToArray(),
                    Slot = new ObjectSlot(SlotPosition.X, SlotPosition.Y, room < MaxRooms - 1 ? room + 2 : -1),
                };
            }

            this.roomEvents.Initialise();
        }

        // Method called at the start of each game.
        public void NewGame()
        {
            foreach (var room in this.rooms)
                room.NewGame();
            this.Visible = true;
        }

        // Method called to move the person into a room: it is drawn, its hazards start and the
        // score board is drawn.
        public void NewRoom(IGameContainer game, int newRoom, Point appear)
        {
            game.Person.NewRoom(newRoom, appear.X, appear.Y);
            this.rooms[newRoom].Visited = true;
            this.DrawRoom(newRoom, game.Furniture, game.Flags, game.Tiles);
            this.roomEvents.NewRoom(newRoom, game);
            game.ScoreBoard.Draw(game);
        }

        // Draw the room's description: placements x, y, item.
        public void DrawRoom(int index, IFurniture furniture, IFlags flags, ITiles tiles)
        {
            var black = Palette.FromAttribute(0);
            this.Surface.Clear(black);
            this.Attributes.Clear(black);

            var data = this.rooms[index].Data;
            for (var i = 0; data[i] != CmdEndOfData; i += 3)
            {
                if (data[i] == CmdCheckFlag)
                {
                    if (flags[data[i + 1].ToString("X2") + data[i + 2].ToString("X2")].Value == 0)
                        break;
                }
                else
                {
                    furniture.DrawItem(data[i + 2], data[i], data[i + 1], this.Surface, tiles, this.Attributes);
                }
            }
        }

        // Update the hazards and the object of the current room, while the room is shown.
        public void Update(IGameContainer game)
        {
            if (!this.Visible)
                return;

            this.roomEvents.Update(game);
            this.rooms[game.Person.Room].Slot.Update(game);
        }

        public void Blit(IImage screen)
        {
            if (this.Visible)
                screen.Blit(this.Surface, 0, 0);
        }

        public void BlitBitmap(IBitmaps bitmaps, int index, int x, int y, IColourPair colours)
        {
            bitmaps.Blit(this.Surface, index, x, y, colours);
        }

        public void BlitTile(ITiles tiles, int index, int x, int y, IColourPair colours)
        {
            tiles.Blit(this.Surface, index, x, y, colours);
        }

        public void BlitImage(IImage image, Rectangle src, int x, int y)
        {
            this.Surface.Blit(image, src, x, y);
        }

        public IImage CreateCopy(Rectangle area)
        {
            var copy = Application.CreateImage(area.Width, area.Height);
            copy.CopyFrom(this.Surface, area);
            return copy;
        }
    }
}
