/*
 * Small types for asynchronous calls: event arguments carrying an InvokeHandle, a
 * transfer-progress record, and exceptions that hold the server's result code and error number.
 */
using System;



namespace RalroRo.Dalbevik
{
	public class AsyncEventArgs : System.EventArgs
	{
		public InvokeHandle		InvokeHandle;

		public AsyncEventArgs(InvokeHandle handle)		{ InvokeHandle = handle; }
	}


	public class TransferStatus
	{
		public long				TotalBytes;
		public long				Finished;
		public bool				IsUploadTestResult;

		/// <summary>
		/// IsUploadTestResult always starts false and is left for the caller to set.
		/// </summary>
		public TransferStatus(long total, long done) {
			TotalBytes			= total;
			Finished			= done;
			IsUploadTestResult	= false;
		}

		/// <summary>
		/// MemberwiseClone copies the fields as they stand, giving a snapshot of progress.
		/// </summary>
		public TransferStatus Clone() { return MemberwiseClone() as TransferStatus; }
	}


	public class ResultException : DalbevikException
	{
		private ResultCode			ResultCode;
		private int					ErrorNumber;

		public ResultException(ResultCode code, int err, string msg) : base(msg)
		{
			ResultCode	= code;
			ErrorNumber	= err;
		}
	}


	/// <summary>
	/// Thrown when the session has expired or a relogin fails.
	/// </summary>
	public class SessionException : ResultException
	{
		public SessionException(ResultCode code, int err, string msg) : base(code, err, msg)
		{
		}
	}
}
