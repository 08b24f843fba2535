/*
 * Tracks and draws the game's status panel: an Energy meter that climbs on a timer, and a
 * ScoreBoard that owns an Inventory of two pockets and a Lives display, all drawn onto one
 * off-screen surface. ScoreBoard.Draw rebuilds that surface and Blit copies it to the screen, so
 * Draw has to run first for the screen to show current state. Inventory keeps an object index in
 * each pocket; Rotate, Swap and IsCarrying change or query them, and Draw renders each pocket's
 * bitmap and its name from a byte-coded table. A name can end with a marker that makes Draw look
 * up the object's Flag in the shared Flags and print one of two extra words after it.
 * Inventory.Initialise must run before NewGame or Draw, because it creates the pockets and the
 * lives.
 */
using System;
using System.Drawing;
using ZXSpectrum;
using Platform;

namespace Pyjamarama
{
    /// <summary>
    /// A meter whose Level runs from 0 to MaxLevel, raised by one step every CountDownStart updates
    /// or by Decrease, and drawn as one frame per level.
    /// </summary>
    public class Energy : IGameItem
    {
        private const int CountDownStart = 300;
        private const int MaxLevel = 32;

        public Energy(IEnergyBitmaps bitmaps)
        {
            Bitmaps = bitmaps;
        }
        #region IEnergy Members

        private IEnergyBitmaps Bitmaps
        {
            get;
            set;
        }
        private int Countdown 
        {
            get;
            set;
        }
        private int Level
        {
            get;
            set;
        }
        /// <summary>
        /// Counts down once per call, and when the count hits zero it reloads 300 and raises Level.
        /// It returns true only on those reload calls where Level is at MaxLevel. From NewGame, the
        /// first true comes after 32 × 300 = 9600 calls, and after that it repeats every 300 calls
        /// while Level stays at the cap.
        /// </summary>
        public bool Update()
        {
            bool ret = false;
            
            // Countdown must be set by NewGame first; otherwise the pre-decrement starts from 0
            // and never reaches zero here.
            if (--Countdown == 0)
            {
                Countdown = CountDownStart;
                if (Level < MaxLevel)
                   Level++;
                if (Level == MaxLevel)
                {
                    ret = true;
                }
            }
            return ret;

        }

        /// <summary>
        /// Level picks the frame, so the bitmap set needs frames 0 through 32, drawn at 104,0 on
        /// the panel.
        /// </summary>
        public void Draw(IImage surface)
        {
            Bitmaps.Blit(surface, Level, 104, 0);
        }
        #endregion

        public void NewGame()
        {
            Level = 0;
            Countdown = CountDownStart;
        }

        public void Initialise()
        {
        }

        /// <summary>
        /// Adds by to Level and clamps it at MaxLevel, returning true when the meter is full. For
        /// example, Level 30 with by 5 becomes 32 and returns true.
        /// </summary>
        internal bool Decrease(int by)
        {
            var ret = false;
            Level += by;
            if (Level >= MaxLevel)
            {
                Level = MaxLevel;
                ret=true;
            }
            return ret;
       }

        /// <summary>
        /// Unlike NewGame, this leaves Countdown as it is, so the next step keeps the current
        /// timing.
        /// </summary>
        public void Reset()
        {
            Level = 0;
        }
    }
    /// <summary>
    /// Owns the panel surface and the Inventory, and combines the fixed panel artwork with the
    /// pocket contents on each Draw.
    /// </summary>
    public class ScoreBoard : IGameItem,
        global::Pyjamarama.Game.IScoreBoard
    {
        /// <summary>
        /// The panel artwork, fetched once from the messages service under the key "scoreboard".
        /// </summary>
        IMessage message;
        Inventory inventory =new Inventory();
        internal ScoreBoard(Flags flags)
        {
            // The panel surface is as wide as Resolution.PixelWidth and 64 high, and is later copied to
            // the screen at 0,0.
            Surface = Application.CreateImage(
                    Resolution.PixelWidth,
                    64);
            var messages = Application.GetService<IMessages>() as IMessages;
            message = messages["scoreboard"];
            // The inventory needs Flags so that names ending in the check-attribute marker can
            // show their extra word.
            inventory.Flags = flags;
        }
        #region IScoreBoard Members

        public Platform.IImage Surface
        {
           get; private set;
        }

        public global::Pyjamarama.Game.IInventory Inventory
        {
            get { return inventory; }
        }

        #endregion

        public void Initialise()
        {
            inventory.Initialise();
        }
        public void NewGame()
        {
            inventory.NewGame();
        }
        public void Draw(Game.IGameContainer gameContainer)
        {
            // The surface is cleared to transparent first, so anything left from the last frame
            // shows through nowhere once it is copied to the screen.
            Surface.ClearTransparent();
            // The fixed artwork is drawn before the inventory, so pocket bitmaps and text sit on
            // top of it.
            gameContainer.Furniture.DrawItem(message.Data, 0, message.Pos.X, message.Pos.Y, Surface, gameContainer.Tiles, null);
            inventory.Draw(Surface,gameContainer.Bitmaps,gameContainer.Tiles);
        }
        public void Blit(IImage screen)
        {
            screen.Blit(Surface, 0, 0);
        }
    }
    /// <summary>
    /// Holds Count pockets, each storing an object index that selects both its bitmap and its entry
    /// in Names.
    /// </summary>
    public class Inventory : IGameItem,
        global::Pyjamarama.Game.IInventory
    {
        /// <summary>
        /// Name strings are streams of tile indices ended by CmdEndOfString. CmdOffsetPosition is
        /// followed by two bytes that move the pen. CmdCheckAttribute may follow the terminator to
        /// add a flag word.
        /// </summary>
        const byte CmdEndOfString = 0xff;
        const byte CmdOffsetPosition = 0xfc;
        const byte CmdCheckAttribute = 0xfa;

        class Pocket : global::Pyjamarama.Game.IPocket
        {
            /// <summary>
            /// Added to the object index to pick the pocket's bitmap, so object n is drawn from
            /// bitmap n + 80.
            /// </summary>
            const int BitmapOffset = 80;
            public Pocket(int x,int y,byte attr)
            {
                X = x;
                Y = y;
                // Starts at 16 until NewGame gives the pockets objects 0 and 1.
                Object = 16;
                Colors = Palette.FromAttribute(attr);
            }
            public int Object { get; set; }
            public int X { get; private set; }
            public int Y { get; private set; }
            public IColourPair Colors { get; private set; }

            public void Draw(IImage surface,IBitmaps bitmaps)
            {
                bitmaps.Blit(surface, Object + BitmapOffset, X, Y, Colors);
            }
        }
        private Pocket[] pocket;
        /// <summary>
        /// Indexed by object number; DrawText rejects any pocket object outside 0..Names.Length-1.
        /// </summary>
        private static byte[][] Names = {
                                        new byte[] { 84, 72, 69, 32, 82, 79, 85, 78, 68, 252, 247, 1, 75, 69, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 82, 65, 68, 73, 79, 255 },
                                        new byte[] { 84, 72, 69, 32, 83, 81, 85, 65, 82, 69, 252, 246, 1, 75, 69, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 68, 79, 79, 82, 252, 248, 1, 72, 65, 78, 68, 76, 69, 255 },
                                        new byte[] { 84, 72, 69, 32, 77, 65, 71, 78, 69, 84, 255 },
                                        new byte[] { 84, 72, 69, 32, 80, 79, 85, 78, 68, 252, 247, 1, 67, 79, 73, 78, 255 },
                                        new byte[] { 84, 72, 69, 32, 66, 69, 65, 67, 72, 252, 247, 1, 66, 65, 76, 76, 255 },
                                        new byte[] { 84, 72, 69, 32, 80, 76, 65, 78, 84, 252, 247, 1, 80, 79, 84, 255 },
                                        new byte[] { 84, 72, 69, 32, 70, 85, 69, 76, 252, 248, 1, 67, 65, 78, 255, 0xfa },
                                        new byte[] { 84, 72, 69, 32, 84, 82, 73, 65, 78, 71, 76, 69, 252, 244,1 ,75, 69, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 70, 73, 82, 69, 252, 248, 1, 69, 88, 84, 73, 78, 71, 85, 73, 83, 72, 69, 82, 255 },
                                        new byte[] { 84, 72, 69, 32, 66, 79, 88, 252, 249, 1, 75, 69, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 76, 73, 66, 82, 65, 82, 89, 252, 245, 1, 84, 73, 67, 75, 69, 84, 255 },
                                        new byte[] { 84, 72, 69, 32, 76, 65, 83, 69, 82, 252, 247, 1, 71, 85, 78, 255, 0xfa },
                                        new byte[] { 84, 72, 69, 32, 72, 65, 77, 77, 69, 82, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 82, 65, 83, 72, 252, 247, 1, 72, 69, 76, 77, 69, 84, 255 },
                                        new byte[] { 84, 72, 69, 32, 87, 65, 84, 69, 82, 252, 247, 1, 66, 85, 67, 75, 69, 84, 255, 0xfa },
                                        new byte[] { 84, 72, 69, 32, 83, 72, 65, 82, 80, 252, 247, 1, 83, 67, 73, 83, 83, 79, 82, 83, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 79, 78, 86, 69, 89, 79, 82, 252, 244, 1, 67, 79, 78, 84, 82, 79, 76, 255 },
                                        new byte[] { 84, 72, 69, 32, 76, 73, 66, 82, 65, 82, 89, 252, 245, 1, 66, 79, 79, 75, 255 },
                                        new byte[] { 84, 72, 69, 32, 80, 69, 78, 78, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 84, 79, 87, 69, 76, 255 },
                                        new byte[] { 84, 72, 69, 32, 74, 79, 89, 83, 84, 73, 67, 75, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 79, 79, 75, 73, 78, 71, 252, 245, 1, 66, 79, 87, 76, 255 },
                                        new byte[] { 84, 72, 69, 32, 68, 82, 73, 86, 73, 78, 71, 252, 245, 1, 76, 73, 67, 69, 78, 67, 69, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 82, 79, 83, 83, 255 },
                                        new byte[] { 84, 72, 69, 32, 73, 71, 78, 73, 84, 73, 79, 78, 252, 244, 1, 75, 69, 89, 255 },
                                        new byte[] { 84, 72, 69, 32, 77, 79, 79, 78, 252, 248, 1, 67, 82, 89, 83, 84, 65, 76, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 82, 89, 83, 84, 65, 76, 252, 245, 1, 79, 82, 66, 255 },
                                        new byte[] { 84, 72, 69, 32, 80, 79, 87, 69, 82, 252, 247, 1, 80, 65, 67, 75, 255 },
                                        new byte[] { 84, 72, 69, 32, 83, 87, 79, 82, 68, 255 },
                                        new byte[] { 84, 72, 69, 32, 67, 76, 79, 67, 75, 252, 247, 1, 75, 69, 89, 255 },
                                    };
        /// <summary>
        /// Short words printed after a name ending in CmdCheckAttribute, chosen by whether that
        /// object's flag value is non-zero.
        /// </summary>
        private static byte[] Full = { 70, 85, 76, 76, 0xff };
        private static byte[] Empty = { 69, 77, 80, 84, 89, 0xff };

        private Lives lives;
        public Inventory()
        {
        }
        #region IInventory

        public int Count 
        {
            get;
            private set;
        }
        /// <summary>
        /// The bounds check uses Count rather than the array length, so only initialised pockets
        /// can be reached.
        /// </summary>
        public global::Pyjamarama.Game.IPocket this[int index]
        {
            get
            {
                if (index < 0 || index >= Count)
                    throw new IndexOutOfRangeException();
                return pocket[index];
            }
        }

        public global::Pyjamarama.Game.ILives Lives
        {
            get { return lives; }
        }
        public Flags Flags
        { get; set; }
        #endregion

        /// <summary>
        /// Creates the two pockets at x 136 with y 0 and 16, and the lives display at 0,16. Count,
        /// pocket and lives are all unset until this runs.
        /// </summary>
        public void Initialise()
        {
            Count = 2;
            pocket = new Pocket[]{
                new Pocket(136, 0, 0x45),
                new Pocket(136, 16, 0x46)
            };
            lives=new Lives();
            lives.Position = new Point(0, 16);
        }
        /// <summary>
        /// Puts object i into pocket i and resets lives; this must follow Initialise.
        /// </summary>
        public void NewGame()
        {
            for (int i = 0; i < Count; i++)
                pocket[i].Object = i;
            lives.Reset();
        }

        /// <summary>
        /// Shifts objectIn into pocket 0, each pocket's object into the next, and returns the
        /// object pushed out of the last pocket. For example, pockets [3,7] with Rotate(5) become
        /// [5,3] and return 7.
        /// </summary>
        int global::Pyjamarama.Game.IInventory.Rotate(int objectIn)
        {
            var ret = -1;

            for (int i = 0; i < Count; i++)
            {
                ret = pocket[i].Object;
                pocket[i].Object = objectIn;
                objectIn = ret;
            }

            return ret;
        }

        /// <summary>
        /// Replaces only the first pocket holding objectExpected with objectIn, and returns false,
        /// changing nothing, if no pocket holds it.
        /// </summary>
        bool global::Pyjamarama.Game.IInventory.Swap(int objectIn, int objectExpected)
        {
            var ret = false;

            for (int i = 0; i < Count; i++)
            {
                if (pocket[i].Object == objectExpected)
                {
                    pocket[i].Object = objectIn;
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        bool global::Pyjamarama.Game.IInventory.IsCarrying(int objectIndex)
        {
            var ret = false;

            for (int i = 0; i < Count; i++)
            {
                if (pocket[i].Object == objectIndex)
                {
                    ret = true;
                    break;
                }
            }
            return ret;

        }
        /// <summary>
        /// Draws each pocket's bitmap and its name. The names start at 20,0, and each one goes two
        /// rows below the one before, in the units that tiles.Blit takes, since the text advances
        /// one unit per character.
        /// </summary>
        public void Draw(IImage surface,IBitmaps bitmaps,ITiles tiles)
        {
            int textOffsetX=20;
            int textOffsetY = 0; 

            for (int i = 0; i < Count; i++)
            {
                pocket[i].Draw(surface,bitmaps);
                DrawText(pocket[i], new Point(textOffsetX, textOffsetY), surface,tiles);
                textOffsetY += 2;
            }
            // Lives are drawn last, over the pocket area.
            lives.Draw(surface, bitmaps);
        }

        /// <summary>
        /// Walks name until CmdEndOfString. An offset command moves the pen by the two following
        /// bytes, converted by Bit8_Signed, and skips all three bytes. Any other byte with bit 7
        /// clear is blitted as a tile, and every such byte advances x by one. After the terminator,
        /// a following CmdCheckAttribute prints Full or Empty, depending on objectIndex's flag, one
        /// place to the right.
        /// </summary>
        private void DrawText(byte[] name, Point position, int objectIndex, IColourPair colours, IImage surface, ITiles tiles)
        {
            var x = position.X;
            var y = position.Y;
            var s = 0;
            while (name[s] != CmdEndOfString)
            {
                switch (name[s])
                {
                    case CmdOffsetPosition:
                        x += ZXSpectrum.Math.Bit8_Signed(name[s + 1]);
                        y += ZXSpectrum.Math.Bit8_Signed(name[s + 2]);
                        s += 3;
                        break;
                    default:
                        // Bytes with the top bit set, other than the two commands, print nothing
                        // but still take up a character position.
                        if ((name[s] & 0x80) == 0)
                        {
                            tiles.Blit(surface, name[s], x, y, colours);
                        }
                        s++;
                        x++;
                        break;
                }
            }
            // Steps past the terminator so the byte after it can be checked, and the length test
            // covers names with nothing after the end marker.
            s++;
            if (s < name.Length && name[s] == CmdCheckAttribute)
            {
                var flag = Flags.GetByObjectIndex(objectIndex);
                // An object with no flag in Flags gets no extra word.
                if (flag != null)
                {
                    byte[] message = Empty;
                    if (flag.Value != 0) message = Full;
                    // Full and Empty have no trailing marker, so this recursive call stops after
                    // one level.
                    DrawText(message, new Point(x + 1, y), objectIndex, Palette.FromAttribute(0x06), surface, tiles);
                }
            }
        }
        /// <summary>
        /// Checks the pocket's object index and the tiles before handing the name, object index and
        /// the pocket's colours to the byte-level DrawText.
        /// </summary>
        private void DrawText(Pocket pocket, Point position, IImage surface, ITiles tiles)
        {
            if (pocket.Object < 0 || pocket.Object >= Names.Length)
                throw new IndexOutOfRangeException("pocket");
            
            if (tiles == null)
                throw new ArgumentNullException("tiles");
            
            DrawText(Names[pocket.Object], position, pocket.Object, pocket.Colors, surface, tiles);
        }
    }
    /// <summary>
    /// A game state value, optionally tied to an object index so that Inventory can find it through
    /// Flags.GetByObjectIndex.
    /// </summary>
    public class Flag : global::Pyjamarama.Game.IFlag
    {
        /// <summary>
        /// Marks a flag that is not tied to any object; the one-argument constructor uses it.
        /// </summary>
        public const int NoObject = -1;

        public Flag(int value)
        {
            Value = value;
            Object = NoObject;
        }
        public Flag(int value, int relatedObjectIndex)
        {
            Value = value;
            Object = relatedObjectIndex;
        }
        #region IFlag Members

        public int Value
        {
            get;
            set;
        }

        public int Object
        {
            get;
            private set;
        }

        #endregion
    }

}
