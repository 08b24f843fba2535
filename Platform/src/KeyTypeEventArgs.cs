/*
 * Event data for IKeyboard.KeyPressed whose key is fixed at construction because its setter is
 * private.
 */
using System;

namespace Platform
{
    public class KeyTypeEventArgs : EventArgs
    {
        public KeyTypeEventArgs(KeyType keyPressed)
        {
            KeyPressed = keyPressed;
        }

        public KeyType KeyPressed { get; private set; }
    }
}
