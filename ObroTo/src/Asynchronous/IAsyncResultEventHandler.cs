namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Summary description for AsyncCompletionHandler.
	/// </summary>
	public interface IAsyncResultEventHandler
	{
		/// <summary>
		/// Called once a request has completed; the handler carries the result.
		/// </summary>
		void OnAsyncCompletion(AsyncResultHandler handler);
	}
}
