using System;
using System.Drawing;

namespace ZXSpectrum
{
	/// <summary>
	/// Read-only view of a decoded attribute; Attribute is the packed byte, and AttributeTable
	/// stores only that.
	/// </summary>
	public interface IColourPair
	{
		/// <summary>
		/// Paper is the background colour of the cell, taken from bits 3-5 of Attribute.
		/// </summary>
		Color Paper
		{
			get;
		}

		/// <summary>
		/// Gets the ink
		/// </summary>
		/// <value>The ink.</value>
		Color Ink
		{
			get;
		}

		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <value>The attribute.</value>
		byte Attribute
		{
			get;
		}

		/// <summary>
		/// Gets a value indicating whether bright.
		/// </summary>
		/// <value><c>true</c> if bright; otherwise, <c>false</c>.</value>
		bool Bright
		{
			get;
		}
	}
}
