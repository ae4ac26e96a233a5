namespace QuareLix
{
	/// <summary>
	/// Decides whether changes are allowed.
	/// </summary>
	public interface IAllowChanges
	{
		/// <summary>
		/// Indicates whether the selection of the given list view may change.
		/// </summary>
		/// <param name="listView">The list view whose selection is about to change.</param>
		/// <returns><B>true</B> if the selection may change, otherwise <B>false</B>.</returns>
		bool AllowSelectionChange(AvListView listView);
	}
}
