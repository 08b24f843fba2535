/*
 * Lets the form's own timer run the splash. The border is white and the scroller shows blue at
 * (100, 182), then Enter reaches the main menu with a black border, and the timer is stopped again
 * for the following tests.
 */
using System.Windows.Forms;
using Platform;
using Pyjamarama;
using Xunit;
using ZXSpectrum;

namespace PyjamaramaTests
{
    public class StartTests : ProgramDriver
    {
        [Fact]
        public void SplashGivesWayToTheMenuOnEnter()
        {
            ToSplash();
            RunTimer(true);
            var screen = (IScreen)Screen;
            Assert.Equal(Palette.White, screen.BorderColor);
            // The scroller runs along the bottom in blue on white.
            WaitFor(() => OnForm(() => Pixel(Screen, 100, 182)) == Palette.Blue, "the scroller is not drawn");

            Press(Keys.Return);
            WaitFor(() => Mode == GameMode.MainMenu, "Enter did not reach the menu");
            RunTimer(false);
            Assert.Equal(Palette.Black, screen.BorderColor);
        }
    }
}
