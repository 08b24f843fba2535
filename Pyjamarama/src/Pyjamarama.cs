/*
 * Runs the game as a switch between four acts (splash, main menu, play, game over), beginning with
 * the splash act. Each loop tick updates the current act, and the mode it returns picks the next
 * act. A switch ends the old act, records the new mode, then starts the new act. Room holds
 * per-room state that a new game resets.
 */
using System;
using Pyjamarama.Game;

namespace Pyjamarama
{
    #region Game

    public class Pyjamarama : global::Platform.IGame, global::Platform.IGameItem
    {
        private IGameAct currentAct;
        /// <summary>
        /// Each act is built once and reused, so returning to a mode restarts the same object.
        /// </summary>
        private IGameAct splash = new SplashAct();
        private IGameAct gameAct = new GameAct();
        private IGameAct menu = new MainMenu();
        private IGameAct gameOver = new GameOver();

        public Pyjamarama()
        {
            currentAct = splash;
        }

        private GameMode Mode { get; set; }

        private void NewGameMode(GameMode mode)
        {
            currentAct.End();
            this.Mode = mode;
            // A mode with no case leaves the current act selected, so that act is ended and then
            // started again.
            switch (mode)
            {
                case GameMode.Splash: currentAct = splash; break;
                case GameMode.MainMenu: currentAct = menu; break;
                case GameMode.Play: currentAct = gameAct; break;
                case GameMode.GameOver: currentAct = gameOver; break;
            }
            NewGame();
        }

        public void Initialise()
        {
            splash.Initialise();
            gameAct.Initialise();
            menu.Initialise();
            gameOver.Initialise();
        }

        public void NewGame()
        {
            currentAct.Start();
        }

        void global::Platform.IGame.GameLoop()
        {
            var newGameMode = currentAct.Update();
            // None means stay, and the current mode is also ignored, so an act is not restarted
            // every tick.
            if (newGameMode != GameMode.None && newGameMode != Mode)
                NewGameMode(newGameMode);
        }

        private static void Main()
        {
            Console.WriteLine("Pyjamarama.");
            Console.WriteLine(System.IO.Directory.GetCurrentDirectory());
            Application.RegisterGame(new Pyjamarama());
        }
    }

    #endregion

    #region IRoom

    public class Room : global::Pyjamarama.Game.IRoom
    {
        // The room area starts this many pixels down, below the score board.
        public const int TopMargin = 40;

        public Room() {}

        public void NewGame()
        {
            (Slot as ObjectSlot).NewGame();
            // Clears the visited flag so the room counts as unseen in the new game.
            Visited = false;
        }

        public IObjectSlot Slot { get; set; }
        public byte[] Data { get; set; }
        public bool Visited { get; set; }
        public int FloorHeight { get; set; }
    }

    #endregion
}
