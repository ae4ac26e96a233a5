using System;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Define containter behaviors using combination of bits.
	/// </summary>
	[Flags]
	public enum ControlOptions: ulong
	{
		/// <summary>
		/// Flags on a ulong base, so up to 64 independent options can be combined.
		/// </summary>
		None = 0,

		/// <summary>
		/// Indicates wether if the controls inside the container must be, or not, drawn using DirectDraw functions.
		/// </summary>
		UseDirectDraw = 0x1
	}
}
