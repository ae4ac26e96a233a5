using System.Drawing;

namespace QuareLix.WindowlessControls.Markers
{
	/// <summary>
	/// Marker delegate.
	/// </summary>
	public delegate void OnMarkerChangeProperties();
	
	/// <summary>
	/// Interface implemented by graphic marker controls.
	/// </summary>
	public interface IGraphicMarker
	{
		/// <summary>
		/// Marker's bounds.
		/// </summary>
		Rectangle Bounds { get; set; }

		/// <summary>
		/// Marker's origin point or hot spot.
		/// </summary>
		Point MarkerPosition { get; set; }

		/// <summary>
		/// Event that is raised when image changes.
		/// </summary>
		event OnMarkerChangeProperties MarkerChangePropertiesEvent;
	}
}
