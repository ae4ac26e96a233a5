using System.Drawing;

namespace QuareLix
{
	/// <summary>
	/// Converts locations between coordinate systems.
	/// </summary>
	public interface ILocationConverter
	{
		/// <summary>
		/// Converts an integer location.
		/// </summary>
		/// <param name="source">The location to convert.</param>
		/// <returns>The converted location.</returns>
		Point ConvertLocation(Point source);

		/// <summary>
		/// Converts a floating point location.
		/// </summary>
		/// <param name="source">The location to convert.</param>
		/// <returns>The converted location.</returns>
		PointF ConvertLocation(PointF source);
	}
}
