/*
 * Keyboard contract with settable Left, Right and Jump bindings, a combined GameInput reading and
 * a KeyPressed event.
 */
using System;

namespace Platform
{
    public interface IKeyboard
    {
        event EventHandler<KeyTypeEventArgs> KeyPressed;

        KeyType Left { get; set; }
        KeyType Right { get; set; }
        KeyType Jump { get; set; }
        GameInput Input { get; }
    }
}
