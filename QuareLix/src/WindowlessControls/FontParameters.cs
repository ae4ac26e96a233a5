/*
 * Combinable font style flags.
 */
using System;
using System.Drawing;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Font parameters enumeration.
	/// </summary>
	[Flags]
	public enum FontParameters
	{
		None = 0,
		Bold = 1,
		Italic = 2,
		Strikeout = 4,
		Underline = 8,
		/// <summary>
		/// Sets all non-sign bits, so OR with any flag still equals Parent.
		/// </summary>
		Parent = int.MaxValue
	}
}
