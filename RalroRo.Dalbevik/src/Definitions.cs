/*
 * Declares the delegates, the handle interface for asynchronous operations, and the enums for
 * response content types and command result codes.
 */
using System;

namespace RalroRo.Dalbevik
{
	public delegate void AsyncEventHandler(object sender, AsyncEventArgs e);

	internal delegate void AsyncMethod(AsyncInvoker invoker, object[] arguments);

	/// <summary>
	/// A handle to an asynchronous operation.
	/// </summary>
	public interface InvokeHandle
	{
		bool Completed {get;}

		bool Canceling {get;}

		Exception Error {get;}

		object UserState {get;}

		void Cancel();
	}

	internal delegate void ResponseCallback(AsyncInvoker invoker, ServerResponse response);

	internal enum ResponseType
	{
		NotSupported = 0,
		TextCommand = 1,
		OctetStream = 2
	}

	public enum ResultCode
	{
		/// <summary>
		/// Unexpected is 0, the default value, and stays set when no recognised status has been
		/// parsed.
		/// </summary>
		Unexpected = 0,
		Success = 1,
		Failure = 2,
		Expired = 3
	}
}
