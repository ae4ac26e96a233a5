namespace ObroTo.ProgressAndStatus
{
	/// <summary>
	/// Summary description for ProgressAbortHandler.
	/// </summary>
	public interface IProgressAborter
	{
		/// <summary>
		/// Abort requests are only meaningful while AllowAbortion is true.
		/// </summary>
		void OnProgressCancel(object userState);
		bool AllowAbortion
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Summary description for IProgressHandler.
	/// </summary>
	public interface IProgressHandler : ICompletionHandler
	{
		void OnStatusChanged(string strStatus);
		/// <summary>
		/// Progress is reported as a position out of uiUpperBound, expressed in strUnit.
		/// </summary>
		void OnProgressChanged(uint uiProgress, uint uiUpperBound, string strUnit);
		void SetAbortHandler(IProgressAborter iHandler, object userState);
	}
}
