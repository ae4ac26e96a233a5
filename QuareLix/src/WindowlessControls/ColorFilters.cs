namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Constants indicating the color filter that will be applied.
	/// </summary>
	public enum ColorFilters
	{
		/// <summary>
		/// Original colors. No filter will be applied.
		/// </summary>
		None = 0,
		/// <summary>
		/// A Matrix Filter that transforms all colors different than white into black.
		/// </summary>
		BlackOnWhite = 1,
		/// <summary>
		/// A matrix that transforms all colors that aren't black, to white.
		/// </summary>
		WhiteOnBlack = 2,
		/// <summary>
		/// Converts all colors (except pure white) to black, and all colors near pure white to gray.
		/// </summary>
		Monochrome = 3,
		/// <summary>
		/// Inverts image colors.
		/// </summary>
		Inverted = 4,
		/// <summary>
		/// Black drawing on white, for printing (the report takes the graph as a picture).
		/// </summary>
		BlackAndWhiteTransparent = 5
	}
}
