/*
 * Checks the furniture drawer and the flag table directly. DrawItem is called on the form's thread
 * with a message's data and position, a fresh image, the tile set and an attribute table or null,
 * and the test compares the attribute bytes or pixels it leaves. Tiles.Origin is shared service
 * state, so each call sets it first and the test checks what DrawItem leaves in it.
 */
using Platform;
using Pyjamarama;
using Pyjamarama.Game;
using Xunit;
using ZXSpectrum;

namespace PyjamaramaTests
{
    public class DrawingTests : ProgramDriver
    {
        /// <summary>
        /// Each of these looks the service up in the application's registry on every access.
        /// </summary>
        private static IFurniture Furniture => (IFurniture)Application.GetService<IFurniture>();

        private static ITiles Tiles => (ITiles)Application.GetService<ITiles>();

        private static IMessage Message(string name) => ((IMessages)Application.GetService<IMessages>())[name];

        [Fact]
        public void DrawingCodesSetColourOffsetRepeatTileBankAndEnd()
        {
            // A fresh table is used, so cells the scoreboard never reaches read 0.
            var attributes = new AttributeTable();
            var message = Message("scoreboard");
            OnForm(() =>
            {
                Tiles.Origin = 5;
                Furniture.DrawItem(message.Data, 0, message.Pos.X, message.Pos.Y, Application.CreateImage(256, 64), Tiles, attributes);
            });

            // The origin was 5 before the scoreboard and is 0 after it, so this message resets it.
            Assert.Equal(0, Tiles.Origin);
            byte At(int x, int y) => attributes.GetAt(new System.Drawing.Point(x, y)).Attribute;
            // LIFE in 0x45 from cell 1, SNOOZE in 0x43 after a move to (7, 1).
            Assert.Equal(new byte[] { 0, 0x45, 0x45 }, new[] { At(0, 0), At(1, 0), At(4, 0) });
            Assert.Equal(new byte[] { 0, 0x43, 0x43 }, new[] { At(6, 1), At(7, 1), At(12, 1) });
            // Cell (19, 3) is 0, marking where that row's text stops.
            Assert.Equal(new byte[] { 0x47, 0x46, 0 }, new[] { At(16, 3), At(18, 3), At(19, 3) });
            // The rule: 32 copies of one tile along row 4, then the end.
            for (var x = 0; x < 32; x++)
                Assert.Equal(0x42, At(x, 4));
            // Row 5 stays 0 because the end code stops drawing after the repeated row.
            Assert.Equal(0, At(0, 5));

            // A tile bank below the font leaves the origin as it is.
            var fireworks = Message("fireworks");
            OnForm(() =>
            {
                Tiles.Origin = 576;
                Furniture.DrawItem(fireworks.Data, 0, fireworks.Pos.X, fireworks.Pos.Y, Application.CreateImage(256, 192), Tiles, null);
            });
            // With 576 before the fireworks message, DrawItem leaves the origin unchanged.
            Assert.Equal(576, Tiles.Origin);
        }

        [Fact]
        public void DoubleHeightAndCellsOffTheGrid()
        {
            var message = Message("defineLeft");
            var single = Application.CreateImage(256, 192);
            var twice = Application.CreateImage(256, 192);
            var attributes = new AttributeTable();
            OnForm(() =>
            {
                Tiles.Origin = 0;
                Furniture.DrawItem(message.Data, 0, 0, 0, single, Tiles, null);
                Furniture.DrawAsDouble = true;
                Furniture.DrawItem(message.Data, 0, 0, 0, twice, Tiles, null);
                Furniture.DrawAsDouble = false;
                // 18 letters from cell 20 run off the right edge; those cells are not recorded.
                Furniture.DrawItem(message.Data, 0, 20, 23, single, Tiles, attributes);
            });

            // Pixel (3, 3) is lit in both images, while pixel (3, 12) is lit only in the one drawn
            // with DrawAsDouble, whose rows are stretched below the first eight.
            Assert.Equal(Palette.BrightYellow, Pixel(single, 3, 3));
            Assert.NotEqual(Palette.BrightYellow, Pixel(single, 3, 12));
            Assert.Equal(Palette.BrightYellow, Pixel(twice, 3, 12));
            // Cell (31, 23) is the last on-grid cell of the run and still gets 0x46.
            Assert.Equal(0x46, attributes.GetAt(new System.Drawing.Point(31, 23)).Attribute);
        }

        [Fact]
        public void FlagsTieObjectsShowFullOrEmptyAndResetEachGame()
        {
            var game = NewGame();
            // Objects 8, 16 and 13 map to their flags by object index, and index 0 maps to no
            // flag.
            Assert.Same(game.Flags[FlagsNames.FuelCan], game.Flags.GetByObjectIndex(8));
            Assert.Same(game.Flags[FlagsNames.Bucket], game.Flags.GetByObjectIndex(16));
            Assert.Same(game.Flags[FlagsNames.LaserGun], game.Flags.GetByObjectIndex(13));
            Assert.Null(game.Flags.GetByObjectIndex(0));

            // THE FUEL CAN in the first pocket, then FULL or EMPTY after CAN: cell 28 is EMPTY's last.
            Give(game, 8);
            var board = ((ScoreBoard)game.ScoreBoard).Surface;
            game.Flags[FlagsNames.FuelCan].Value = 1;
            OnForm(() => game.ScoreBoard.Draw(game));
            // With the can full, pixel (227, 11) in cell (28, 1) of the board is transparent
            // (alpha 0). With it empty, the same pixel is yellow.
            Assert.Equal(0, Pixel(board, 28 * 8 + 3, 8 + 3).A);
            game.Flags[FlagsNames.FuelCan].Value = 0;
            OnForm(() => game.ScoreBoard.Draw(game));
            Assert.Equal(Palette.Yellow, Pixel(board, 28 * 8 + 3, 8 + 3));

            game.Flags[FlagsNames.LiftCount].Value = 3;
            game = NewGame();
            // The LiftCount of 3 set in the previous game reads 0 after NewGame.
            Assert.Equal(0, game.Flags[FlagsNames.LiftCount].Value);
        }
    }
}
