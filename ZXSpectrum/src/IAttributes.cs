using System.Drawing;

namespace ZXSpectrum
{
	/// <summary>
	/// Interface for classes dealing with the attribute table
	/// </summary>
	public interface IAttributes
	{
		/// <summary>
		/// Clear attribute table
		/// </summary>
		/// <param name="colours">Colours to fill the table with</param>
		void Clear(IColourPair colours);

		/// <summary>
		/// Set attribute at position
		/// </summary>
		/// <param name="position">Position</param>
		/// <param name="colours">Colours to set</param>
		void SetAt(Point position, IColourPair colours);

		/// <summary>
		/// Set attribute at position
		/// </summary>
		/// <param name="x">Column</param>
		/// <param name="y">Row</param>
		/// <param name="colours">Colours to set</param>
		void SetAt(int x, int y, IColourPair colours);

		/// <summary>
		/// Return attribute colours at position
		/// </summary>
		/// <param name="position">Position</param>
		/// <returns>Colour pair</returns>
		IColourPair GetAt(Point position);
	}
}
