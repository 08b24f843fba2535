namespace ZXSpectrum
{
	/// <summary>
	/// Collection of functions for handling a ZX Spectrum screen resolution
	/// </summary>
	public static class Resolution
	{
		/// <summary>
		/// Screen width in pixels
		/// </summary>
		public static int PixelWidth
		{ 
			get 
			{
				return 256;
			}
		}

		/// <summary>
		/// Screen height in pixels
		/// </summary>
		public static int PixelHeight
		{
			get
			{
				return 192;
			}
		}

		/// <summary>
		/// Screen width in characters (attribute entries)
		/// </summary>
		public static int ScreenWidth
		{
			get
			{
				// Each character cell is 8 pixels wide, so 256 / 8 gives 32 columns.
				return PixelWidth / 8;
			}
		}

		/// <summary>
		/// Screen height in characters (attribute entries)
		/// </summary>
		public static int ScreenHeight
		{
			get
			{
				// Each character cell is 8 pixels tall, so 192 / 8 gives 24 rows; AttributeTable
				// sizes and bounds-checks against these.
				return PixelHeight / 8;
			}
		}
	}
}
