namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Summary description for IAsyncResultStatusEventHandler.
	/// </summary>
	public interface IAsyncResultStatusEventHandler
	{
		/// <summary>
		/// Status text and progress changes are reported separately.
		/// </summary>
		void OnAsyncStatusChanged(AsyncResultHandler handler);
		void OnAsyncProgressChanged(AsyncResultHandler handler);
	}
}
