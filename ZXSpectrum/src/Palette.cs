using System;
using System.Drawing;
using System.Linq;

namespace ZXSpectrum
{
	/// <summary>
	/// Palette for ZX Spectrum
	/// </summary>
	public static class Palette
	{
		/// <summary>
		/// Number of "basic" colours. The bright variants follow them in the colour array.
		/// </summary>
		static int NumberOfBasicColours = 8;

		/// <summary>
		/// Index of Black color
		/// </summary>
		static int IndexBlack = 0;

		/// <summary>
		/// Index of Blue color
		/// </summary>
		static int IndexBlue = 1;

		/// <summary>
		/// Index of Red color
		/// </summary>
		static int IndexRed = 2;

		/// <summary>
		/// Index of Magenta color
		/// </summary>
		static int IndexMagenta = 3;

		/// <summary>
		/// Index of Green color
		/// </summary>
		static int IndexGreen = 4;

		/// <summary>
		/// Index of Cyan color
		/// </summary>
		static int IndexCyan = 5;

		/// <summary>
		/// Index of Yellow color
		/// </summary>
		static int IndexYellow = 6;

		/// <summary>
		/// Index of White color
		/// </summary>
		public static int IndexWhite = 7;

		/// <summary>
		/// Attribute value of "paper white" (0x38 == 56)
		/// </summary>
		public static int IndexPaperWhite = 56;

		/// <summary>
		/// Bit position of the paper colour in an attribute byte
		/// </summary>
		public const int ShiftPaper = 3;

		/// <summary>
		/// Bit position of the ink colour in an attribute byte
		/// </summary>
		public const int ShiftInk = 0;

		/// <summary>
		/// Index of Bright Black color
		/// </summary>
		static int IndexBrightBlack = 8;

		/// <summary>
		/// Index of Bright Blue color
		/// </summary>
		static int IndexBrightBlue = 9;

		/// <summary>
		/// Index of Bright Red color
		/// </summary>
		static int IndexBrightRed = 10;

		/// <summary>
		/// Index of Bright Magenta color
		/// </summary>
		static int IndexBrightMagenta = 11;

		/// <summary>
		/// Index of Bright Green color
		/// </summary>
		static int IndexBrightGreen = 12;

		/// <summary>
		/// Index of Bright Cyan color
		/// </summary>
		static int IndexBrightCyan = 13;

		/// <summary>
		/// Index of Bright Yellow color
		/// </summary>
		static int IndexBrightYellow = 14;

		/// <summary>
		/// Index of Bright White color
		/// </summary>
		static int IndexBrightWhite = 15;

		/// <summary>
		/// Internal array of colors
		/// </summary>
		static Color[] colors = new Color[16] { Color.FromArgb(0x00, 0x00, 0x00), Color.FromArgb(0x00, 0x00, 0xc0), Color.FromArgb(0xc0, 0x00, 0x00), Color.FromArgb(0xc0, 0x00, 0xc0), Color.FromArgb(0x00, 0xc0, 0x00), Color.FromArgb(0x00, 0xc0, 0xc0), Color.FromArgb(0xc0, 0xc0, 0x00), Color.FromArgb(0xcd, 0xc6, 0xcd), Color.FromArgb(0x00, 0x00, 0x00), Color.FromArgb(0x00, 0x00, 0xff), Color.FromArgb(0xff, 0x00, 0x00), Color.FromArgb(0xff, 0x00, 0xff), Color.FromArgb(0x00, 0xff, 0x00), Color.FromArgb(0x00, 0xff, 0xff), Color.FromArgb(0xff, 0xff, 0x00), Color.FromArgb(0xff, 0xff, 0xff) };


		/// <summary>
		/// Instantiate a pair of colours that can be used by functions that create the attribute table or for emulating the ink and paper colors.
		/// </summary>
		private class ColourPair : IColourPair
		{
		    /// <summary>
		    /// Properties are settable only through this private type; callers see the read-only
		    /// IColourPair.
		    /// </summary>
		    public ColourPair()
		    {
		    }

		    public Color Paper
		    {
		    	get;
		    	set;
		    }

		    public Color Ink
		    {
		    	get;
		    	set;
		    }

		    public byte Attribute
		    {
		    	get;
		    	set;
		    }

		    public bool Bright
		    {
		    	get;
		    	set;
		    }
		}

		/// <summary>
		/// Get Black color from the internal color array
		/// </summary>
		public static Color Black
		{
			get
			{
				return colors[IndexBlack];
			}
		}

		/// <summary>
		/// Get Blue color from the internal color array
		/// </summary>
		public static Color Blue
		{
			get
			{
				return colors[IndexBlue];
			}
		}

		/// <summary>
		/// Get Red color from the internal color array
		/// </summary>
		public static Color Red
		{
			get
			{
				return colors[IndexRed];
			}
		}

		/// <summary>
		/// Get Magenta color from the internal color array
		/// </summary>
		public static Color Magenta
		{
			get
			{
				return colors[IndexMagenta];
			}
		}

		/// <summary>
		/// Get Green color from the internal color array
		/// </summary>
		public static Color Green
		{
			get
			{
				return colors[IndexGreen];
			}
		}

		/// <summary>
		/// Get Cyan color from the internal color array
		/// </summary>
		public static Color Cyan
		{
			get
			{
				return colors[IndexCyan];
			}
		}

		/// <summary>
		/// Get Yellow color from the internal color array
		/// </summary>
		public static Color Yellow
		{
			get
			{
				return colors[IndexYellow];
			}
		}

		/// <summary>
		/// Get White color from the internal color array
		/// </summary>
		public static Color White
		{
			get
			{
				return colors[IndexWhite];
			}
		}

		/// <summary>
		/// Get Bright Black color from the internal color array
		/// </summary>
		public static Color BrightBlack
		{
			get
			{
				return colors[IndexBrightBlack];
			}
		}

		/// <summary>
		/// Get Bright Blue color from the internal color array
		/// </summary>
		public static Color BrightBlue
		{
			get
			{
				return colors[IndexBrightBlue];
			}
		}

		/// <summary>
		/// Get Bright Red color from the internal color array
		/// </summary>
		public static Color BrightRed
		{
			get
			{
				return colors[IndexBrightRed];
			}
		}

		/// <summary>
		/// Get Bright Magenta color from the internal color array
		/// </summary>
		public static Color BrightMagenta
		{
			get
			{
				return colors[IndexBrightMagenta];
			}
		}

		/// <summary>
		/// Get Bright Green color from the internal color array
		/// </summary>
		public static Color BrightGreen
		{
			get
			{
				return colors[IndexBrightGreen];
			}
		}

		/// <summary>
		/// Get Bright Cyan color from the internal color array
		/// </summary>
		public static Color BrightCyan
		{
			get
			{
				return colors[IndexBrightCyan];
			}
		}

		/// <summary>
		/// Get Bright Yellow color from the internal color array
		/// </summary>
		public static Color BrightYellow
		{
			get
			{
				return colors[IndexBrightYellow];
			}
		}

		/// <summary>
		/// Get Bright White color from the internal color array
		/// </summary>
		public static Color BrightWhite
		{
			get
			{
				return colors[IndexBrightWhite];
			}
		}

		/// <summary>
		/// Get a color from an internal array of colors
		/// </summary>
		/// <param name="index">Index for the array</param>
		/// <returns>Color at index {index}</returns>
		public static Color FromIndex(int index)
		{
			return FromIndex(index, false);
		}

		/// <summary>
		/// Get a color from an internal array of colors
		/// </summary>
		/// <param name="index">Index for the array</param>
		/// <param name="bright">True if the color is wanted to be bright</param>
		/// <returns>Color at index {index}</returns>
		public static Color FromIndex(int index, bool bright)
		{
			// Out-of-range indexes fall back to Black instead of throwing, so a bad index never
			// reaches the array.
			Color ret = Palette.Black;
			if ((index >= 0) && (index < NumberOfBasicColours))
			{
				if (bright)
				{
					// Bright colours sit eight entries after their normal ones, so bright blue (1)
					// reads entry 9.
					index += NumberOfBasicColours;
				}
				ret = colors[index];
			}
			return ret;
		}

		public static IColourPair FromAttribute(byte attribute)
		{
			// Bit 6 selects brightness for both ink and paper at once; bit 7 is not decoded here.
			var bright = ((attribute & 0x40) != 0);
			// Bits 0-2 are ink and bits 3-5 are paper. For 0x38 (56), ink is 0 (black) and paper
			// is 7 (white), not bright. Attribute keeps the original byte so it can be stored back
			// unchanged.
			return new ColourPair { Ink = FromIndex(attribute & 0x07, bright), Paper = FromIndex((attribute & 0x38) >> 3, bright), Bright = bright, Attribute = attribute };
		}
	}
}
