/*
 * Checks Wally's walking, jumping, landing, hits and lives by holding keys and stepping frames
 * through the driver. Positions are traced frame by frame, and each direction shows up as a range
 * of animation frames.
 */
using System.Drawing;
using System.Windows.Forms;
using Pyjamarama;
using Pyjamarama.Game;
using Xunit;

namespace PyjamaramaTests
{
    public class WallyTests : ProgramDriver
    {
        [Fact]
        public void WallyWalksAndJumpsWithTheKeys()
        {
            var game = NewGame();
            Frames(1);
            Hold(Keys.P, true);
            Frames(2);
            Hold(Keys.P, false);
            // Two frames walking right move x from 88 to 92, with the frame in 16–30.
            Assert.Equal(new Point(92, 152), game.Person.Position);
            Assert.InRange(game.Person.Frame, 16, 30);

            Hold(Keys.Space, true);
            Frames(1);
            Hold(Keys.Space, false);
            Frames(6);
            // Thirteen frames after the jump key, x has gone 92 → 104 → 116 and y 152 → 128 → 152,
            // with jump frames in 48–62.
            Assert.Equal(new Point(104, 128), game.Person.Position);
            Assert.InRange(game.Person.Frame, 48, 62);
            Frames(6);
            Assert.Equal(new Point(116, 152), game.Person.Position);

            Hold(Keys.O, true);
            Frames(2);
            Hold(Keys.O, false);
            // Walking left for two frames takes x from 116 to 112, with frames in 0–14.
            Assert.Equal(new Point(112, 152), game.Person.Position);
            Assert.InRange(game.Person.Frame, 0, 14);
        }

        [Fact]
        public void WallyLandsOnFloorCellsAndFallsOffTheirEdges()
        {
            var game = NewGame();
            Give(game, 4);
            Enter(game, 29, 56, 152);
            Frames(1);

            // Dropped above the top step, he lands on it and stays.
            OnForm(() => game.Person.Position = new Point(168, 80));
            Frames(7);
            // Dropped at y = 80, he stops at 96 within seven frames and stays on the step.
            Assert.Equal(new Point(168, 96), game.Person.Position);

            // Walking off its right edge, he falls onto the next step down.
            Hold(Keys.P, true);
            Frames(4);
            Hold(Keys.P, false);
            Frames(4);
            // After four frames walking right and four more falling, he rests at (176, 104).
            Assert.Equal(new Point(176, 104), game.Person.Position);
        }

        [Fact]
        public void HitsDrainEnergyUntilWallyDies()
        {
            var game = NewGame();
            var wally = game.Person;
            // A zero-strength hit at (88, 136) is not counted. Two hits of 16 kill him, since his
            // energy is 32. Once he is dead, a further hit returns false.
            Assert.False(OnForm(() => wally.HitTest(new Point(88, 136), 0)));
            Assert.True(OnForm(() => wally.HitTest(new Point(80, 170), 16)));
            Assert.False(wally.IsDead);
            Assert.True(OnForm(() => wally.HitTest(new Point(100, 152), 16)));
            Assert.True(wally.IsDead);
            Assert.False(OnForm(() => wally.HitTest(new Point(100, 152), 16)));
        }

        [Fact]
        public void EachDeathCostsALifeAndTheLastEndsTheGame()
        {
            var game = NewGame();
            var board = ((ScoreBoard)game.ScoreBoard).Surface;
            Enter(game, 1, 150, 152);
            OnForm(() => game.Person.LoseEnergy(32));
            Frames(1);
            // One life icon less, and he comes back at the room's spawn point with his energy.
            Assert.Equal(0, Pixel(board, 4, 20).A);
            Frames(21);
            Assert.False(game.Person.IsDead);
            Assert.Equal(new Point(88, 152), game.Person.Position);
            // After the respawn, losing 31 of 32 does not kill him, while one more point does.
            // Twenty-two frames later the game is still in Play, and the next full loss ends it on
            // the following frame.
            Assert.False(OnForm(() => game.Person.LoseEnergy(31)));

            OnForm(() => game.Person.LoseEnergy(1));
            Frames(22);
            Assert.Equal(GameMode.Play, Mode);
            OnForm(() => game.Person.LoseEnergy(32));
            Frames(1);
            Assert.Equal(GameMode.GameOver, Mode);

            Press(Keys.Return);
            Frames(1);
            // From GameOver, Enter and one frame return to the splash.
            Assert.Equal(GameMode.Splash, Mode);
        }
    }
}
