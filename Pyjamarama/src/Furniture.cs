using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// Draws the drawing strings of the messages and of the room furniture, in cell coordinates.
    /// </summary>
    public class Furniture : IFurniture
    {
        // Drawing string codes; 0 to 127 draw a tile.
        private const int CmdTileBank = 251;
        private const int CmdOffsetPosition = 252;
        private const int CmdRepeat = 253;
        private const int CmdColour = 254;
        private const int CmdEndOfString = 255;

        // The tile bank address of tile origin 0; a bank below it leaves the origin as it is.
        private const int TileBankBase = 0xC1A0;

        // The furniture items the rooms are built from: ceiling, wall, floor, a light and a step.
        private static int[][] items = {
            new int[] { 251, 160, 193, 254, 66, 253, 32, 1, 255 },
            new int[] { 251, 160, 193, 254, 65, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1,
                        252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1,
                        252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 252, 255, 1, 1, 255 },
            new int[] { 251, 160, 193, 254, 69, 253, 32, 1, 255 },
            new int[] { 251, 160, 193, 254, 68, 1, 1, 252, 254, 1, 1, 1, 255 },
            new int[] { 251, 160, 193, 254, 70, 1, 1, 255 },
        };

        /// <summary>
        /// Initialise a new instance of the Furniture class.
        /// </summary>
        public Furniture()
        {
        }

        public bool DrawAsDouble { get; set; }

        public void DrawItem(int item, int x, int y, IImage surface, ITiles tiles, IAttributes attributes)
        {
            this.DrawItem(items[item], 0, x, y, surface, tiles, attributes);
        }

        public void DrawItem(int[] data, int index, int x, int y, IImage surface, ITiles tiles, IAttributes attributes)
        {
            var colours = Palette.FromAttribute(0x47);

            while (data[index] != CmdEndOfString)
            {
                switch (data[index])
                {
                    case CmdColour:
                        colours = Palette.FromAttribute((byte)data[index + 1]);
                        index += 2;
                        break;
                    case CmdOffsetPosition:
                        x += ZXSpectrum.Math.Bit8_Signed(data[index + 1]);
                        y += ZXSpectrum.Math.Bit8_Signed(data[index + 2]);
                        index += 3;
                        break;
                    case CmdRepeat:
                        for (var i = 0; i < data[index + 1]; i++)
                            this.DrawTile(data[index + 2], x++, y, colours, surface, tiles, attributes);
                        index += 3;
                        break;
                    case CmdTileBank:
                        var bank = data[index + 1] + (data[index + 2] * 256);
                        if (bank >= TileBankBase)
                            tiles.Origin = (bank - TileBankBase) / 8;
                        index += 3;
                        break;
                    default:
                        this.DrawTile(data[index], x++, y, colours, surface, tiles, attributes);
                        index++;
                        break;
                }
            }
        }

        // Draw one tile and record its colour in the attributes, when there are any.
        private void DrawTile(int tile, int x, int y, IColourPair colours, IImage surface, ITiles tiles, IAttributes attributes)
        {
            if (this.DrawAsDouble)
                tiles.BlitDouble(surface, tile, x, y, colours);
            else
                tiles.Blit(surface, tile, x, y, colours);

            if (attributes != null && x >= 0 && x < Resolution.ScreenWidth && y >= 0 && y < Resolution.ScreenHeight)
                attributes.SetAt(x, y, colours);
        }
    }
}
