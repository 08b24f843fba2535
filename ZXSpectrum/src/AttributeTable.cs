using System;
using System.Drawing;

namespace ZXSpectrum
{
	/// <summary>
	/// Attribute table for ZX Spectrum
	/// </summary>
	public class AttributeTable : IAttributes
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public AttributeTable()
		{
			// One byte per character cell, row-major: 32 columns by 24 rows gives 768 entries, all
			// zero until Clear or SetAt writes them.
			this.Table = new byte[Resolution.ScreenWidth * Resolution.ScreenHeight];
		}

		/// <summary>
		/// Getter and setter for the internal byte representation for the attribute table
		/// </summary>
		private byte[] Table
		{
			get;
			set;
		}

		/// <summary>
		/// Clear attribute table
		/// </summary>
		/// <param name="colours">Colours to fill the table with</param>
		public void Clear(IColourPair colours)
		{
			// Every cell gets the same packed byte; the Ink and Paper colours of the pair are
			// ignored, only Attribute is stored.
			for (int i = 0; i < this.Table.Length; i++)
			{
				this.Table[i] = colours.Attribute;
			}
		}

		/// <summary>
		/// Set attribute at position
		/// </summary>
		/// <param name="position">Position</param>
		/// <param name="colours">Colours to set</param>
		public void SetAt(Point position, IColourPair colours)
		{
			SetAt(position.X, position.Y, colours);
		}

		/// <summary>
		/// Set attribute at position
		/// </summary>
		/// <param name="x">Column</param>
		/// <param name="y">Row</param>
		/// <param name="colours">Colours to set</param>
		public void SetAt(int x, int y, IColourPair colours)
		{
			if (x < 0 || x >= Resolution.ScreenWidth)
			{
				throw new ArgumentOutOfRangeException("position.X");
			}
			if (y < 0 || y >= Resolution.ScreenHeight)
			{
				throw new ArgumentOutOfRangeException("position.Y");
			}
			// Row-major index, so cell (3, 2) lands at 3 + 2 * 32 = 67. Only the packed byte is
			// kept; a pair is rebuilt on read.
			this.Table[x + y * Resolution.ScreenWidth] = colours.Attribute;
		}

		/// <summary>
		/// Returns a new pair decoded from the stored byte, so a pair whose colours disagree with
		/// its Attribute comes back with the decoded colours.
		/// </summary>
		public IColourPair GetAt(Point position)
		{
			if (position.X < 0 || position.X >= Resolution.ScreenWidth)
			{
				throw new ArgumentOutOfRangeException("position.X");
			}
			if (position.Y < 0 || position.Y >= Resolution.ScreenHeight)
			{
				throw new ArgumentOutOfRangeException("position.Y");
			}
			// Same row-major index as SetAt; bounds are checked first so a bad column cannot wrap
			// into the next row.
			return Palette.FromAttribute(this.Table[position.X + position.Y * Resolution.ScreenWidth]);
		}
	}
}
