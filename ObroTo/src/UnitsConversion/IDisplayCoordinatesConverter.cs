using System.Drawing;

namespace UnitsConversion
{
	/// <summary>
	/// Summary description for IDisplayCoordinatesConverter.
	/// </summary>
	public interface IDisplayCoordinatesConverter
	{
		/// <summary>
		/// Converts X units to X pixels.
		/// </summary>
		/// <param name="unitValue"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		int FromXUnits(int unitValue, Rectangle displayBounds);

		/// <summary>
		/// Converts Y units to Y pixels.
		/// </summary>
		/// <param name="unitValue"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		int FromYUnits(int unitValue, Rectangle displayBounds);

		/// <summary>
		/// Converts X units to X pixels.
		/// </summary>
		/// <param name="unitValue"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		float FromXUnits(float unitValue, Rectangle displayBounds);

		/// <summary>
		/// Converts Y units to Y pixels.
		/// </summary>
		/// <param name="unitValue"></param>
		/// <param name="displayBounds"></param>
		/// <returns></returns>
		float FromYUnits(float unitValue, Rectangle displayBounds);
	}
}
