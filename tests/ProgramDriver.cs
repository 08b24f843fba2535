using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Platform;
using Pyjamarama;
using Pyjamarama.Game;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PyjamaramaTests
{
    /// <summary>
    /// Starts the program once as Main does, on its own thread, and drives it from the tests: keys
    /// go through the platform's keyboard and frames through the program's own game loop, all on
    /// the form's thread.
    /// </summary>
    public abstract class ProgramDriver
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly Lazy<global::Pyjamarama.Pyjamarama> Started = new Lazy<global::Pyjamarama.Pyjamarama>(Start);

        protected ProgramDriver()
        {
            Game = Started.Value;
            Form = System.Windows.Forms.Application.OpenForms[0];
            Keyboard = (Pal.Keyboard)global::Pyjamarama.Application.Keyboard;
        }

        protected global::Pyjamarama.Pyjamarama Game { get; }

        protected Form Form { get; }

        internal Pal.Keyboard Keyboard { get; }

        internal GameMode Mode => (GameMode)Get(Game, "Mode", true);

        // The play act's parts, as GameAct joins them.
        protected IGameContainer Container => (IGameContainer)Get(Get(Game, "gameAct"), "gameContainer");

        protected IImage Screen => (IImage)global::Pyjamarama.Application.GetService<IScreen>();

        private static global::Pyjamarama.Pyjamarama Start()
        {
            var game = new global::Pyjamarama.Pyjamarama();
            var thread = new Thread(() => global::Pyjamarama.Application.RegisterGame(game)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            var until = DateTime.Now.AddSeconds(30);
            while (System.Windows.Forms.Application.OpenForms.Count == 0 || !System.Windows.Forms.Application.OpenForms[0].IsHandleCreated)
            {
                Assert.True(DateTime.Now < until, "the game window did not open");
                Thread.Sleep(50);
            }
            return game;
        }

        protected static object Get(object owner, string name, bool property = false)
        {
            return property ? owner.GetType().GetProperty(name, Private).GetValue(owner) : owner.GetType().GetField(name, Private).GetValue(owner);
        }

        protected T OnForm<T>(Func<T> func)
        {
            return (T)Form.Invoke(func);
        }

        protected void OnForm(Action action)
        {
            Form.Invoke(action);
        }

        // The form's own timer runs the game loop; the tests stop it and run frames themselves.
        protected void RunTimer(bool run)
        {
            OnForm(() => ((System.Windows.Forms.Timer)Get(Form, "tick")).Enabled = run);
        }

        protected void Frames(int count)
        {
            OnForm(() =>
            {
                for (var i = 0; i < count; i++)
                    ((IGame)Game).GameLoop();
            });
        }

        protected void Press(Keys key)
        {
            OnForm(() =>
            {
                Keyboard.OnKeyDown(new KeyEventArgs(key));
                Keyboard.OnKeyUp(new KeyEventArgs(key));
            });
        }

        protected void Hold(Keys key, bool down)
        {
            OnForm(() =>
            {
                if (down) Keyboard.OnKeyDown(new KeyEventArgs(key));
                else Keyboard.OnKeyUp(new KeyEventArgs(key));
            });
        }

        protected static void WaitFor(Func<bool> condition, string what)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, what);
                Thread.Sleep(20);
            }
        }

        // Back to the splash from wherever the program is, the way a player gets there.
        protected void ToSplash()
        {
            RunTimer(false);
            // The program opens on the splash before any mode is chosen.
            for (var i = 0; Mode != GameMode.None && Mode != GameMode.Splash; i++)
            {
                Assert.True(i < 3, "the splash is not reached");
                Press(Mode == GameMode.Play ? Keys.Escape : Keys.Return);
                Frames(1);
            }
        }

        // A new game from the splash: Enter for the menu, Enter to play.
        protected IGameContainer NewGame()
        {
            ToSplash();
            Press(Keys.Return);
            Frames(1);
            Press(Keys.Return);
            Frames(1);
            Assert.Equal(GameMode.Play, Mode);
            return Container;
        }

        // Put the person into a room the way the room actions do.
        protected void Enter(IGameContainer game, int room, int x, int y)
        {
            OnForm(() => game.Rooms.NewRoom(game, room, new Point(x, y)));
        }

        protected void Give(IGameContainer game, int objectIndex)
        {
            OnForm(() => game.Person.Inventory.Rotate(objectIndex));
        }

        protected static Color Pixel(IImage image, int x, int y)
        {
            return ((Pal.ImageWrapper)image).Bitmap.GetPixel(x, y);
        }
    }
}
