using System;
using System.Drawing;

namespace UnitsConversion
{
	/// <summary>
	/// Summary description for IDisplayCoordinatesConverter.
	/// </summary>
	public interface IExtendedDisplayCoordinatesConverter : IDisplayCoordinatesConverter
	{

		/// <summary>
		/// Converts X pixels to X units.
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		int ToXUnits(int pixels, Rectangle displayBounds);
		
		/// <summary>
		/// Converts Y pixels to Y units.
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		int ToYUnits(int pixels, Rectangle displayBounds);
		
		/// <summary>
		/// Converts X pixels to X units.
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		float ToXUnits(float pixels, Rectangle displayBounds);
		
		/// <summary>
		/// Converts Y pixels to Y units.
		/// </summary>
		/// <param name="pixels"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		float ToYUnits(float pixels, Rectangle displayBounds);

		/// <summary>
		/// The display area the conversions apply to; Changed is raised when the mapping changes.
		/// </summary>
		Rectangle Bounds{get; set;}

		event EventHandler Changed;
	}
}
