/*
 * Draws the main menu with the current left, right and jump key glyphs, and turns keypresses into
 * menu actions. Key input arrives through the keyboard's KeyPressed event, which Start subscribes
 * to and End removes. Enter sets the mode that Update returns to Play. In Display mode, keys 1 and
 * 2 pick preset bindings and 3 starts a Left, Right, Jump definition sequence. After Jump is
 * defined, a timer returns the menu to Display and redraws it. Initialise must run before Start,
 * because every drawing method uses the services it fetches.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Platform;
using Pyjamarama.Game;
using ZXSpectrum;

namespace Pyjamarama
{
    /// <summary>
    /// The main menu game.
    /// </summary>
    public class MainMenu : IGameAct
    {
        #region Type Definitions

        // The main modes of this menu.
        private enum Mode
        {
            /// <summary>
            /// Only in this mode do keys 1 to 3 act as menu choices; every other mode sends keys to
            /// HandleDefine.
            /// </summary>
            Display,    // Displaying menu items.
            DefineLeft, // Defining the input key for left.
            DefineRight,// Defining the input key for right.
            DefineJump, // Defining the input key for jump.
            Pause,      // Pause mode.
        }

        #endregion Type Definitions

        #region Constants
        #endregion Constants

        #region Data
        // Mapping of key input to glyph image.
        private static IDictionary<KeyType, int> mapping = new Dictionary<KeyType, int>
                {
                    {KeyType.Space, 32},        {KeyType.Enter, 1},     {KeyType.Escape, 3},
                    {KeyType.KJ_LEFT, 9},       {KeyType.KJ_RIGHT, 10},	{KeyType.N0, 48}, 	{KeyType.N1, 49},
                    {KeyType.N2, 50},         {KeyType.N3, 51},		{KeyType.N4, 52}, 	{KeyType.N5, 53},
                    {KeyType.N6, 54},         {KeyType.N7, 55},		{KeyType.N8, 56}, 	{KeyType.N9, 57},
                    {KeyType.A, 65},        {KeyType.B, 66}, 	    {KeyType.C, 67},        {KeyType.D, 68},
                    {KeyType.E, 69},		{KeyType.F, 70},		{KeyType.G, 71},		{KeyType.H, 72},
                    {KeyType.I, 73}, 		{KeyType.J, 74},		{KeyType.K, 75},		{KeyType.L, 76},
                    {KeyType.M, 77}, 		{KeyType.N, 78},		{KeyType.O, 79},		{KeyType.P, 80},
                    {KeyType.Q, 81}, 		{KeyType.R, 82},		{KeyType.S, 83},		{KeyType.T, 84},
                    {KeyType.U, 85}, 		{KeyType.V, 86},		{KeyType.W, 87},		{KeyType.X, 88},
                    {KeyType.Y, 89}, 		{KeyType.Z, 90}
                };

        // The current mode for the menu.
        private Mode mode;

        // The game mode returned.
        private GameMode gameMode;

        // The messages.
        private IMessages messages;

        // The furniture.
        private IFurniture furniture;

        // The bitmaps.
        private ITiles tiles;

        // The target screen.
        private IImage screen;

        // Timer which is called when the user has defined the keys.
        private Timer timer = new Timer();
        #endregion Data

        #region Construction

        /// <summary>
        /// Initialise an instance of the Menu class.
        /// </summary>
        public MainMenu()
        {
            // The timer gives a 2000 ms pause after the jump key is defined before the menu is
            // redrawn. Timer_Elapsed stops it, so it fires once per Start.
            this.timer.Interval = 2000;
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(this.Timer_Elapsed);
        }
        #endregion Construction

        #region Interface Methods

        // Method to initialise the game.
        void IGameAct.Initialise()
        {
            // GetService throws unless Application.RegisterGame has already created the singleton.
            this.screen = Application.GetService<IScreen>() as IImage;
            this.messages = Application.GetService<IMessages>() as IMessages;
            this.furniture = Application.GetService<IFurniture>() as IFurniture;
            this.tiles = Application.GetService<ITiles>() as ITiles;
        }

        void IGameAct.Start()
        {
            // The mode is reset so that Update returns None until Enter is pressed during this
            // activation.
            this.gameMode = GameMode.None;
            this.mode = Mode.Display;

            // Start and End must be called in pairs so that the handler is attached only once
            // while the menu is active.
            Application.Keyboard.KeyPressed += new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);

            this.DrawMenu();
        }

        void IGameAct.End()
        {
            // Stopping the timer keeps a pending define timeout from redrawing the menu after the
            // act has ended.
            this.timer.Stop();
            Application.Keyboard.KeyPressed -= new System.EventHandler<KeyTypeEventArgs>(keyboard_KeyPressed);
        }

        private void DrawMenu()
        {
            var menu = this.messages["mainmenu"];

            var colour = Palette.FromAttribute(67);
            // The screen is cleared with paper and ink both zero before the menu text is drawn.
            this.screen.Clear(Palette.FromAttribute((0 << Palette.ShiftPaper) + (0 << Palette.ShiftInk)));

            this.tiles.Origin = 0;
            this.furniture.DrawAsDouble = true;
            this.furniture.DrawItem(menu.Data, 0, menu.Pos.X, menu.Pos.Y, this.screen, this.tiles, null);

            var keyboard = Application.Keyboard;

            // The dictionary indexer throws KeyNotFoundException if a binding has no entry in
            // mapping. HandleDefine only assigns mapped keys, and both presets use mapped keys.
            this.tiles.BlitDouble(this.screen, mapping[keyboard.Left], 10, 15, colour);
            this.tiles.BlitDouble(this.screen, mapping[keyboard.Right], 28, 15, colour);
            this.tiles.BlitDouble(this.screen, mapping[keyboard.Jump], 21, 18, colour);

            // DrawAsDouble is shared furniture state, so it is switched back off for later
            // normal-size drawing.
            this.furniture.DrawAsDouble = false;
        }

        private void DrawMessage()
        {
            IMessage message = null;

            // Display and Pause fall through to the default case and show the jump prompt.
            switch (this.mode)
            {
                case Mode.DefineLeft:
                    message = this.messages["defineLeft"];
                    break;
                case Mode.DefineRight:
                    message = this.messages["defineRight"];
                    break;
                case Mode.DefineJump:
                default:
                    message = this.messages["defineJump"];
                    break;
            }

            this.tiles.Origin = 0;
            this.furniture.DrawAsDouble = true;
            this.furniture.DrawItem(message.Data, 0, message.Pos.X, message.Pos.Y, this.screen, this.tiles, null);
            this.furniture.DrawAsDouble = false;
        }

        private void keyboard_KeyPressed(object sender, KeyTypeEventArgs e)
        {
            var keyboard = sender as IKeyboard;

            if (keyboard == null)
                throw new System.ArgumentException("sender is not type IKeyboard");

            // Enter is checked before the mode, so it starts play even partway through defining
            // keys. Any keys already assigned keep their new values.
            if (e.KeyPressed == KeyType.None)
                return;
            else if (e.KeyPressed == KeyType.Enter)
                this.gameMode = GameMode.Play;
            else
            {
                // The Define modes and Pause all go to HandleDefine.
                switch (this.mode)
                {
                    case Mode.Display:
                        this.ModeDisplay(keyboard, e.KeyPressed);
                        break;
                    default:
                        this.HandleDefine(keyboard, e.KeyPressed);
                        break;
                }
            }
        }

        private void HandleDefine(IKeyboard keyboard, KeyType pressed)
        {
            int x, y;
            int value;
            // A key with no glyph in mapping is ignored and the mode stays the same, so only
            // drawable keys can be bound.
            if (!mapping.TryGetValue(pressed, out value))
                return;
            var colour = Palette.FromAttribute(132);

            // For example, pressing A in DefineLeft sets Left to A, draws glyph 65 at (26, 6) and
            // moves on to DefineRight, so the right prompt is drawn.
            switch (this.mode)
            {
                case Mode.DefineLeft:
                    keyboard.Left = pressed;
                    x = 26; y = 6;
                    this.mode = Mode.DefineRight;
                    break;
                case Mode.DefineRight:
                    keyboard.Right = pressed;
                    x = 26; y = 11;
                    this.mode = Mode.DefineJump;
                    break;
                case Mode.DefineJump:
                default:
                    keyboard.Jump = pressed;
                    x = 26; y = 16;
                    // The mode stays DefineJump, so each further mapped key rebinds Jump until
                    // Timer_Elapsed switches back to Display.
                    timer.Start();
                    break;
            }

            this.furniture.DrawAsDouble = true;
            this.tiles.BlitDouble(this.screen, value, x, y, colour);
            // The prompt is redrawn after the mode change, so it asks for the next key in the
            // sequence.
            this.DrawMessage();
            this.furniture.DrawAsDouble = false;
        }

        /// <summary>
        /// Any key other than 1, 2 or 3 does nothing in Display mode.
        /// </summary>
        private void ModeDisplay(IKeyboard keyboard, KeyType pressed)
        {
            // Re-define keys to default.
            switch (pressed)
            {
                // The first preset is 6 for left, 7 for right and 0 for jump, and the menu is
                // redrawn to show them.
                case KeyType.N1:
                    keyboard.Left = KeyType.N6;
                    keyboard.Right = KeyType.N7;
                    keyboard.Jump = KeyType.N0;
                    this.DrawMenu();
                    break;

                // The second preset uses the KJ_LEFT and KJ_RIGHT keys, with 0 still for jump.
                case KeyType.N2:
                    keyboard.Left = KeyType.KJ_LEFT;
                    keyboard.Right = KeyType.KJ_RIGHT;
                    keyboard.Jump = KeyType.N0;
                    this.DrawMenu();
                    break;

                case KeyType.N3:
                    // Define access to key definition mode.
                    this.screen.Clear(Palette.FromAttribute(0));

                    // The definition sequence always starts with Left, on the cleared screen.
                    this.mode = Mode.DefineLeft;
                    this.DrawMessage();
                    break;
            }
        }

        // Method called when the timer elapses.
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The menu returns to Display and is redrawn, which shows the newly defined keys.
            this.timer.Stop();
            this.mode = Mode.Display;
            this.DrawMenu();
        }

        // Method called by the main game engine which returns the next mode to run.
        // Keep the sequence going while we are on this game.
        GameMode IGameAct.Update() { return this.gameMode; }
        #endregion Interface Methods
    }
}
