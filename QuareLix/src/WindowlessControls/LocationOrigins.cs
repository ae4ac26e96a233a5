namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Reference point from which a location is measured.
	/// </summary>
	public enum LocationOrigins
	{
		/// <summary>
		/// Top left corner.
		/// </summary>
		TopLeft = 0,
		/// <summary>
		/// Center of the top edge.
		/// </summary>
		TopCenter = 1,
		/// <summary>
		/// Top right corner.
		/// </summary>
		TopRight = 2,
		/// <summary>
		/// Center of the left edge.
		/// </summary>
		CenterLeft = 3,
		/// <summary>
		/// Center.
		/// </summary>
		Center = 4,
		/// <summary>
		/// Center of the right edge.
		/// </summary>
		CenterRight = 5,
		/// <summary>
		/// Bottom left corner.
		/// </summary>
		BottomLeft = 6,
		/// <summary>
		/// Center of the bottom edge.
		/// </summary>
		BottomCenter = 7,
		/// <summary>
		/// Bottom right corner.
		/// </summary>
		BottomRight = 8
	}
}
