using System;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// Defines the main game.
    /// </summary>
    public class GameAct : IGameAct
    {
        // The room list.
        private RoomList rooms = new RoomList();

        // The game flags.
        private Flags flags = new Flags();

        // Our food.
        private Larder food = new Larder();

        // The wally person.
        private Wally wally;

        // The action handler class.
        private ActionHandler actionHandler = new ActionHandler();

        // The score board.
        private ScoreBoard scoreBoard;

        // The game container reference.
        private IGameContainer gameContainer;

        /// <summary>
        /// None keeps the game running. The Escape handler and Wally_OnDied set other values, which
        /// Update returns.
        /// </summary>
        private GameMode nextGameMode;

        // Flag which is set when updates are required.
        private bool updatesRequired;

        // The update cycle counter.
        private int cycle;

        // The pause rate.
        private int pause;

        // The energy handler class.
        private Energy energy;

        /// <summary>
        /// Initialise a new instance of the GameAct class.
        /// </summary>
        public GameAct()
        {

        }

        /// <summary>
        /// Order matters: flags before the score board that takes them, and energy and the score
        /// board's Inventory before Wally, which takes both.
        /// </summary>
        void IGameAct.Initialise()
        {
            // Initialise the games properties.
            this.flags.Initialise();

            // Initialise the score board.
            this.scoreBoard = new ScoreBoard(this.flags);
            this.scoreBoard.Initialise();

            // Initialise the rooms.
            this.rooms.Initialise();

            // Initialise the food.
            this.food.Initialise();

            var eb = Application.GetService<IEnergyBitmaps>() as IEnergyBitmaps;
            var tiles = Application.GetService<ITiles>() as ITiles;
            var bitmaps = Application.GetService<IBitmaps>() as IBitmaps;
            // The IScreen service is used as an IImage surface. If it does not implement IImage,
            // surface is null.
            var surface = Application.GetService<IScreen>() as IImage;
            var furniture = Application.GetService<IFurniture>() as IFurniture;

            this.energy = new Energy(eb);
            this.wally = new Wally(this.energy, this.scoreBoard.Inventory);
            // This is subscribed once here rather than in Start, so repeated games do not add
            // handlers.
            this.wally.OnDied += new EventHandler(Wally_OnDied);

            this.energy.Initialise();
            this.wally.Initialise();

            // Initialise the action handler.
            this.actionHandler.Initialise();

            this.gameContainer = new GameContainer()
            {
                Person = this.wally,
                Surface = surface,
                Bitmaps = bitmaps,
                Furniture = furniture,
                Rooms = this.rooms,
                Flags = this.flags,
                Tiles = tiles,
                ScoreBoard = this.scoreBoard,
            };
        }

        // Method called when the play button is pressed to initialise ready to start the game.
        void IGameAct.Start()
        {
            // Set to be notified of a keypress.
            Application.Keyboard.KeyPressed += new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);

            // Initialise all the game properties.
            this.flags.NewGame();
            this.rooms.NewGame();
            this.food.NewGame();
            this.wally.NewGame();
            this.energy.NewGame();
            this.scoreBoard.NewGame();
            this.actionHandler.NewGame();

            // The mode is cleared so an earlier Escape or game over does not end the new game.
            // NewRoom below needs Room and Position from wally.NewGame.
            this.nextGameMode = GameMode.None;

            // Create the room.
            this.rooms.NewRoom(this.gameContainer, this.wally.Room, this.wally.Position);
        }

        // Method called when changing state. Finish the games main sequence.
        void IGameAct.End()
        {
            // Stop being notified of a keypress.
            Application.Keyboard.KeyPressed -= new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);
        }

        // Main update cycle call by the game.
        GameMode IGameAct.Update()
        {
            // With pause 0 every call updates. Otherwise only every pause-th call does; for
            // example, pause 3 updates on calls 3, 6, 9.
            var surface = this.gameContainer.Surface;
            var bitmaps = this.gameContainer.Bitmaps;

            // If there is pause then do not update all objects on screen.
            if (pause == 0 || ((++cycle % pause) == 0))
            {
                // Blit the room screen.
                rooms.Blit(surface);

                // Draw the scoreboard for this room.
                scoreBoard.Blit(surface);

                // Update when no action requires updating.
                if (!this.updatesRequired)
                {
                    // Main update cycle.                
                    this.wally.Update(this.gameContainer);
                    // Wally moves and the food is checked only while no room action is running.
                    // CheckActions sets that flag after this block.
                    this.wally.StepCheck();
                    this.wally.SlotCheck(rooms[wally.Room].Slot);

                    this.food.HitTest(this.gameContainer);
                }

                // Check the actions for the room.
                this.updatesRequired = this.actionHandler.CheckActions(this.gameContainer);

                // Draw the person at the current co-ordinates.
                this.wally.Draw(surface, bitmaps);

                // Update the scenery aspect of the room.
                this.rooms.Update(this.gameContainer);

                // Draw the food.
                food.Draw(this.wally.Room, surface, bitmaps);
            }

            return this.nextGameMode;
        }

        // Method called when the person has lost his energy.
        private void Wally_OnDied(object sender, System.EventArgs e)
        {
            // LoseLife returns true once the count reaches zero. The score board is redrawn either
            // way so the lost life shows.
            var lost = this.wally.Inventory.Lives.LoseLife();

            this.scoreBoard.Draw(this.gameContainer);

            if (lost)
                this.nextGameMode = GameMode.GameOver;
        }

        // Method called when the keyboard has been key pressed and we need to find out
        // what key was pressed.
        private void keyboard_KeyPressed(object sender, KeyTypeEventArgs e)
        {
            if (!(sender is IKeyboard))
                throw new System.ArgumentException("sender is not type IKeyboard");

            // Escape abandons the game and returns to the splash screen.
            if (e.KeyPressed == KeyType.Escape)
                this.nextGameMode = GameMode.Splash;
        }
    }
}
