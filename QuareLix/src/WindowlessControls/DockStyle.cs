namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Specifies identifiers to indicate which border of a control is bound to which edge of its parent control.
	/// </summary>
	public enum DockStyle
	{
		/// <summary>
		/// The control is not docked.
		/// </summary>
		None = 0,
		/// <summary>
		/// The left edge of the control is bound to the left edge of its parent control and is resized along with its parent control.
		/// </summary>
		Left = 1 ,
		/// <summary>
		/// The right edge of the control is bound to the right edge of its parent control and is resized along with the parent control.
		/// </summary>
		Right = 2,
		/// <summary>
		/// The top edge of the control is bound to the upper edge of its parent control and is resized along with the parent control.
		/// </summary>
		Top = 3,
		/// <summary>
		/// The bottom edge of the control is bound to the lower edge of its parent control and is resized along with the parent control.
		/// </summary>
		Bottom = 4,
		/// <summary>
		/// All edges of the control are bound to the edges of its parent control and the control is resized along with the parent control.
		/// </summary>
		Fill = 5
	}
}
