namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Values used by the image property to position the image inside a button.
	/// </summary>
	public enum ImagePosition : byte
	{
		/// <summary>
		/// Places the image at the center of the button.
		/// </summary>
		Centered = 0,
		/// <summary>
		/// Places the image near the top of the button.
		/// </summary>
		Top = 1,
		/// <summary>
		/// Places the image near the bottom of the button.
		/// </summary>
		Bottom = 2,
		/// <summary>
		/// Places the image near the left border of the button.
		/// </summary>
		Left = 4,
		/// <summary>
		/// Places the image near the right border of the button.
		/// </summary>
		Right = 8,
		/// <summary>
		/// Places the image at the horizontal center of the button.
		/// </summary>
		HCenter = 16,
		/// <summary>
		/// Places the image at the vertical center of the button.
		/// </summary>
		VCenter = 32,
		/// <summary>
		/// The image occupies all the available space of the button.
		/// </summary>
		Stretched = 8+4+2+1 /* = Top|Bottom|Left|Right*/
	}
}
