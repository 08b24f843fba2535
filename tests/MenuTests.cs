using System.Windows.Forms;
using Platform;
using Pyjamarama;
using Xunit;
using ZXSpectrum;

namespace PyjamaramaTests
{
    public class MenuTests : ProgramDriver
    {
        [Fact]
        public void MenuKeysSetTheControlsAndEnterStartsAGame()
        {
            ToSplash();
            Press(Keys.Return);
            Frames(1);
            Assert.Equal(GameMode.MainMenu, Mode);

            // Enter while keys are asked for starts a game too; back in the menu, 1 and 2 set keys.
            Press(Keys.D3);
            Press(Keys.Return);
            Frames(1);
            Assert.Equal(GameMode.Play, Mode);
            Press(Keys.Escape);
            Frames(1);
            Press(Keys.Return);
            Frames(1);
            Press(Keys.D1);
            Assert.Equal(new[] { KeyType.N6, KeyType.N7, KeyType.N0 }, new[] { Keyboard.Left, Keyboard.Right, Keyboard.Jump });
            Press(Keys.D2);
            Assert.Equal(new[] { KeyType.KJ_LEFT, KeyType.KJ_RIGHT, KeyType.N0 }, new[] { Keyboard.Left, Keyboard.Right, Keyboard.Jump });

            // Key 3 asks for left, right and jump in turn, then shows the menu again.
            Press(Keys.D3);
            Press(Keys.O);
            Press(Keys.P);
            Press(Keys.Space);
            Assert.Equal(new[] { KeyType.O, KeyType.P, KeyType.Space }, new[] { Keyboard.Left, Keyboard.Right, Keyboard.Jump });
            // The glyph of the jump key is drawn double height at cell (26, 16).
            Assert.Equal(Palette.Green, OnForm(() => Pixel(Screen, 26 * 8, 16 * 8 + 12)));
            // The menu again after the menu's own timer: the left key's glyph at cell (10, 15) in magenta.
            WaitFor(() => OnForm(() => Pixel(Screen, 10 * 8, 15 * 8 + 12)) == Palette.BrightMagenta, "the menu is not drawn again");

            Press(Keys.Return);
            Frames(1);
            Assert.Equal(GameMode.Play, Mode);

            // Either shift key reads as caps shift.
            Press(Keys.ShiftKey);
            Assert.Equal(KeyType.CapsShift, Keyboard.KeyPress);
        }

        [Fact]
        public void EscapeLeavesTheGameForTheSplash()
        {
            NewGame();
            Press(Keys.Escape);
            Frames(1);
            Assert.Equal(GameMode.Splash, Mode);
            Assert.Equal(Palette.White, ((IScreen)Screen).BorderColor);
        }
    }
}
