namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Indicates how a location is interpreted.
	/// </summary>
	public enum LocationModes
	{
		/// <summary>
		/// The location is relative.
		/// </summary>
		Relative = 0,
		/// <summary>
		/// The location is absolute.
		/// </summary>
		Absolute = 1
	}
}
