/*
 * Bit-flag set of player inputs whose values combine, so Left plus Jump gives 0x05.
 */
using System;

namespace Platform
{
    [Flags]
    public enum GameInput
    {
        None = 0,
        Left = 0x01,
        Right = 0x02,
        Jump = 0x04
    }
}
