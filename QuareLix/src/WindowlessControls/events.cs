namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Invalidation eventhandler. The container receives one like this whenever some control requests for invalidation.
	/// </summary>
	public delegate void InvalidateRegionEventHandler(object sender, InvalidateRegionEventArgs e);
	/// <summary>
	/// Invalidation eventhandler. 
	/// </summary>
	public delegate void InvalidateRectangleEventHandler(object sender, InvalidateRectangleEventArgs e);
	/// <summary>
	/// Paint an <see cref="WindowlessControl"/> control.
	/// </summary>
	public delegate void WLCPaintEventHandler(object sender, WLCPaintEventArgs e);
}
