using System;

namespace ZXSpectrum
{
	/// <summary>
    /// Math functions used for emulation.
    /// </summary>
	public static class Math
	{
        /// <summary>
        /// Converts a binary encoded byte to signed int. Used for the relative jump commands (JR).
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns>Value converted to signed</returns>
        public static int Bit8_Signed(byte value)
        {
            // The byte widens to 0..255, which is exactly the range the int overload treats as
            // two's complement.
            return Bit8_Signed((int)value);
        }

        /// <summary>
        /// Converts a binary encoded byte to signed int. Used for the relative jump commands (JR).
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns>Value converted to signed</returns>
        public static int Bit8_Signed(int value)
        {
            var val = value;
            if (val > 127)
            {
                // Two's-complement negation of the low eight bits: 0xFE gives -((0x01) + 1) = -2,
                // and 0x80 gives -128. Inputs above 255 lose their high bits here.
                val = -(((val ^ 0xff) & 0xff) + 1);
            }

            // Values 0..127 pass through unchanged; negative ints are also returned unchanged.
            return val;
        }
    }
}
