/*
 * Turns Windows Forms key events into the game's key types and a set of held-action flags. A fixed
 * table maps physical keys to KeyType, and unmapped keys become None. Key-down sets the Left,
 * Right or Jump flag in Input when the key matches its binding (O, P and Space by default), and
 * key-up clears it. A key released while it is still the most recent key pressed is reported once,
 * through KeyPress and the KeyPressed event.
 */
namespace Pal
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Platform;

    using Keys = System.Windows.Forms.Keys;

    internal class Keyboard : IKeyboard
    {
        /// <summary>
        /// Both ShiftKey and LShiftKey map to CapsShift, while RShiftKey maps to SymbolShift.
        /// </summary>
        private static readonly IDictionary<Keys, KeyType> mappings =
            new Dictionary<Keys, KeyType>
            {
                [Keys.ShiftKey] = KeyType.CapsShift,
                [Keys.LShiftKey] = KeyType.CapsShift,
                [Keys.RShiftKey] = KeyType.SymbolShift,
                [Keys.Return] = KeyType.Enter,
                [Keys.Space] = KeyType.Space,
                [Keys.Up] = KeyType.KJ_UP,
                [Keys.Down] = KeyType.KJ_DOWN,
                [Keys.Left] = KeyType.KJ_LEFT,
                [Keys.Right] = KeyType.KJ_RIGHT,

                [Keys.D0] = KeyType.N0,
                [Keys.D1] = KeyType.N1,
                [Keys.D2] = KeyType.N2,
                [Keys.D3] = KeyType.N3,
                [Keys.D4] = KeyType.N4,
                [Keys.D5] = KeyType.N5,
                [Keys.D6] = KeyType.N6,
                [Keys.D7] = KeyType.N7,
                [Keys.D8] = KeyType.N8,
                [Keys.D9] = KeyType.N9,
                [Keys.Q] = KeyType.Q,
                [Keys.W] = KeyType.W,
                [Keys.E] = KeyType.E,
                [Keys.R] = KeyType.R,
                [Keys.T] = KeyType.T,
                [Keys.Y] = KeyType.Y,
                [Keys.U] = KeyType.U,
                [Keys.I] = KeyType.I,
                [Keys.O] = KeyType.O,
                [Keys.P] = KeyType.P,
                [Keys.A] = KeyType.A,
                [Keys.S] = KeyType.S,
                [Keys.D] = KeyType.D,
                [Keys.F] = KeyType.F,
                [Keys.G] = KeyType.G,
                [Keys.H] = KeyType.H,
                [Keys.J] = KeyType.J,
                [Keys.K] = KeyType.K,
                [Keys.L] = KeyType.L,
                [Keys.Z] = KeyType.Z,
                [Keys.X] = KeyType.X,
                [Keys.C] = KeyType.C,
                [Keys.V] = KeyType.V,
                [Keys.B] = KeyType.B,
                [Keys.N] = KeyType.N,
                [Keys.M] = KeyType.M,
                [Keys.Escape] = KeyType.Escape,
            };

        public event EventHandler<KeyTypeEventArgs> KeyPressed;

        public Keyboard()
        {
            this.Left = KeyType.O;
            this.Right = KeyType.P;
            this.Jump = KeyType.Space;
        }

        /// <summary>
        /// Bit flags of the game actions currently held; every key event rewrites them and the game
        /// reads them.
        /// </summary>
        public GameInput Input { get; private set; }

        /// <summary>
        /// The most recent key pressed. A later key-down replaces it, so only the last key pressed
        /// can produce a KeyPress on release.
        /// </summary>
        private KeyType KeyDown { get; set; }

        /// <summary>
        /// The key of the last completed press and release; it resets to None as soon as any key
        /// goes down.
        /// </summary>
        public KeyType KeyPress { get; private set; }

        public KeyType Left { get; set; }

        public KeyType Right { get; set; }

        public KeyType Jump { get; set; }

        private KeyType Convert(Keys key)
        {
            KeyType result;
            if (!mappings.TryGetValue(key, out result))
            {
                result = KeyType.None;
            }
            return result;
        }

        internal void OnKeyDown(KeyEventArgs e)
        {
            // Flags accumulate, so holding Left and Jump keeps both set, and auto-repeated
            // key-downs just set the same flag again. Because of the else-if chain, a key bound to
            // several actions sets only the first of Left, Right and Jump.
            var gameKeys = this.Input;
            var platformKey = Convert(e.KeyCode);

            // A new press discards any completed press still waiting to be read.
            this.KeyPress = KeyType.None;
            this.KeyDown = platformKey;

            if (this.Left == platformKey)
            {
                gameKeys |= GameInput.Left;
            }
            else if (this.Right == platformKey)
            {
                gameKeys |= GameInput.Right;
            }
            else if (this.Jump == platformKey)
            {
                gameKeys |= GameInput.Jump;
            }

            this.Input = gameKeys;
        }

        internal void OnKeyUp(KeyEventArgs e)
        {
            var gameKeys = this.Input;
            var platformKey = Convert(e.KeyCode);

            if (this.Left == platformKey)
            {
                gameKeys &= ~GameInput.Left;
            }
            else if (this.Right == platformKey)
            {
                gameKeys &= ~GameInput.Right;
            }
            else if (this.Jump == platformKey)
            {
                gameKeys &= ~GameInput.Jump;
            }

            // Example: press O, press P, release O. KeyDown is P, so releasing O raises nothing;
            // releasing P then sets KeyPress to P and raises the event.
            if (platformKey == this.KeyDown)
            {
                this.KeyDown = KeyType.None;
                this.KeyPress = platformKey;
                
                // Handlers run after KeyPress is set but before Input is stored, so they still see
                // the flags from before this release.
                if (this.KeyPressed != null)
                {
                    this.KeyPressed(this, new KeyTypeEventArgs(platformKey));
                }
            }

            this.Input = gameKeys;
        }
    }
}
