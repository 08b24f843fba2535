/*
 * Checks what a new game or a room entry draws and starts, reading room attribute bytes through
 * At, pixels of the room surface, score board and screen, and the life lost when a hazard reaches
 * Wally.
 */
using System.Drawing;
using Pyjamarama;
using Pyjamarama.Game;
using Xunit;
using ZXSpectrum;

namespace PyjamaramaTests
{
    public class RoomTests : ProgramDriver
    {
        private static byte At(IGameContainer game, int x, int y) => game.Rooms.Attributes.GetAt(new Point(x, y)).Attribute;

        [Fact]
        public void NewGameDrawsRoomOneAndTheScoreBoard()
        {
            var game = NewGame();
            Frames(1);

            // A new game puts Wally in room 1 at (88, 152), and the whole bottom row, row 23,
            // takes 0x45.
            Assert.Equal(1, game.Person.Room);
            Assert.Equal(new Point(88, 152), game.Person.Position);
            for (var x = 0; x < 32; x++)
                Assert.Equal(0x45, At(game, x, 23));
            Assert.Equal(new byte[] { 0x42, 0x41, 0x41, 0 }, new[] { At(game, 10, 5), At(game, 0, 12), At(game, 31, 22), At(game, 10, 12) });
            Assert.Equal(Palette.BrightCyan, Pixel(game.Rooms.Surface, 100, 186));
            // LIFE on the score board, over the room on the screen.
            Assert.Equal(Palette.BrightCyan, OnForm(() => Pixel(Screen, 8 + 3, 3)));
            // The room's object, 3, lies at (120, 168).
            Assert.Equal(3, game.Rooms[1].Slot.ObjectIndex);
            Assert.Equal(Palette.BrightWhite, OnForm(() => Pixel(Screen, 124, 172)));
        }

        [Fact]
        public void EnteringARoomStartsItsHazardsWhichHit()
        {
            var game = NewGame();
            Enter(game, 2, 112, 152);
            Frames(1);
            // The first angel starts at (120, 50).
            Assert.Equal(Palette.BrightYellow, OnForm(() => Pixel(Screen, 124, 54)));

            // It moves down onto Wally, who loses his energy and a life.
            var board = ((ScoreBoard)game.ScoreBoard).Surface;
            // Board pixel (4, 20) is bright yellow before and transparent 60 frames later, the
            // same change WallyTests reads as one life icon fewer.
            Assert.Equal(Palette.BrightYellow, Pixel(board, 4, 20));
            Frames(60);
            Assert.Equal(0, Pixel(board, 4, 20).A);
        }

        [Fact]
        public void LampAndSwitchAreDrawnWhileTheirFlagsAreSet()
        {
            var game = NewGame();
            Enter(game, 4, 40, 152);
            // Cell (15, 17) is 0 while LiftCount is 0. After it is set to 2, re-entering room 4
            // redraws the room and cell (16, 18) reads 0x44.
            Assert.Equal(0, At(game, 15, 17));
            game.Flags[FlagsNames.LiftCount].Value = 2;
            Enter(game, 4, 40, 152);
            Assert.Equal(0x44, At(game, 16, 18));

            Enter(game, 18, 40, 152);
            // The switch follows HelpSwitch the same way: cell (15, 12) is blank at 0 and reads
            // 0x44 after re-entering with the flag at 1.
            Assert.Equal(0, At(game, 15, 12));
            game.Flags[FlagsNames.HelpSwitch].Value = 1;
            Enter(game, 18, 40, 152);
            Assert.Equal(0x44, At(game, 15, 12));
        }
    }
}
