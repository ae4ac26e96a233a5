namespace ObroTo.ProgressAndStatus
{
	/// <summary>
	/// Summary description for IProgresProvider.
	/// </summary>
	public interface IProgresProvider
	{
		/// <summary>
		/// userState is handed back to the handler's callbacks.
		/// </summary>
		void AddProgressHandler(IProgressHandler iHandler, IProgressAborter iAborter, object userState);
		void RemoveProgressHandler(IProgressHandler iHandler);
	}
}
