namespace ObroTo.ProgressAndStatus
{
	/// <summary>
	/// Summary description for ICompletionHandler.
	/// </summary>
	public interface ICompletionHandler
	{
		/// <summary>
		/// userState is the object that was passed when the handler was registered.
		/// </summary>
		void OnCompleted(object userState);
	}
}
