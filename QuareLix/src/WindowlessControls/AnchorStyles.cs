namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Specifies identifiers to indicate which edges of the WindowlessControl control are dynamically resized to maintain its original size in relation to the edges of its container control when that container control is resized.
	/// </summary>
	public enum AnchorStyles
	{
		/// <summary>
		/// The WindowlessControl is not anchored to its container.
		/// </summary>
		None = 0,
		/// <summary>
		/// The WindowlessControl is anchored to the top edge of its container.
		/// </summary>
		Top = 1,
		/// <summary>
		/// The WindowlessControl is anchored to the bottom edge of its container.
		/// </summary>
		Bottom = 2,
		/// <summary>
		/// The WindowlessControl is anchored to the left edge of its container.
		/// </summary>
		Left = 4,
		/// <summary>
		/// The WindowlessControl is anchored to the right edge of its container.
		/// </summary>
		Right = 8,
		/// <summary>
		/// The WindowlessControl is dynamically resized to maintain its original size in relation to all edges of its container control when that container control is resized.
		/// </summary>
		All = 15
	}
}
