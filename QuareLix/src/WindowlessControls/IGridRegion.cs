namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// This interface must be implemented by any container wich stores controls using a grid system.
	/// </summary>
	public interface IGridRegion
	{
		/// <summary>
		/// This method returns the cell index of a point.
		/// </summary>
		/// <param name="x">The x coordinate of the point.</param>
		/// <param name="y">The y coordinate of the point.</param>
		/// <returns>Cell index where the specified point is found.</returns>
		int InRegion(int x, int y);
	}
}
