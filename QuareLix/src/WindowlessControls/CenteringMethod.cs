using System;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Indicates in which directions an element is centered.
	/// </summary>
	[Flags]
	public enum CenteringMethod : byte
	{
		/// <summary>
		/// No centering.
		/// </summary>
		None = 0,
		/// <summary>
		/// Centered vertically.
		/// </summary>
		Verticaly = 1,
		/// <summary>
		/// Centered horizontally.
		/// </summary>
		Horizontaly = 2,
		/// <summary>
		/// Centered in both directions.
		/// </summary>
		Both = 3
	}
}
