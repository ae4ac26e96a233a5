using System;
using ObroTo.ProgressAndStatus;

namespace ObroTo.Asynchronous
{
	/// <summary>
	/// A request result that also reports progress and can be aborted.
	/// </summary>
	public interface ISTAsyncResult : IAsyncResult, IProgressAborter
	{
		// ---------------------
		//	Public Members 
		// ---------------------

		/// <summary>
		/// Status of the execution
		/// </summary>
		string Status{get;}

		/// <summary>
		/// Max value of the progress status
		/// </summary>
		int ProgressMax{get;}

		/// <summary>
		/// Current progress tracking value.
		/// </summary>
		int ProgressPosition{get;}

		/// <summary>
		/// Unit for progress value (like km, kb, m3, etc.)
		/// </summary>
		string ProgressUnit{get;}

		/// <summary>
		///	Allow operation cancellation
		/// </summary>
		void Cancel(object userState);

		/// <summary>
		/// Determines if strings are processed
		/// </summary>
		bool StatusNotificationEnabled{get; set;}

		/// <summary>
		/// Operation's result, to be casted appropriately
		/// </summary>
		object Result{get;}


	}
}
