using System;
using System.Threading;

namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Lifecycle states; Waiting means the processor has an empty queue, while Paused means it was
	/// suspended on purpose.
	/// </summary>
	public enum RequestProcessorStates {NotStarted, Stopped, Waiting, Paused, Processing};

	/// <summary>
	/// Summary description for IAsyncRequestProcessor.
	/// </summary>
	public interface IAsyncRequestProcessor : IDisposable
	{
		/// <summary>
		/// Stop ends processing directly, while RequestStop only asks the processor to finish.
		/// </summary>
		void Pause();
		void Resume();
		void Stop();
		void RequestStop();

		/// <summary>
		/// Gets the worker thread  created by the pool for async requests
		/// processing
		/// </summary>
		Thread ProcessorThread{get;}

		/// <summary>
		/// Gets the current state for this processor.
		/// </summary>
		RequestProcessorStates State{get;}

		/// <summary>
		/// Addition or removal of a new request to the related processor's queue
		/// is a sign that it should no longer be paused. If yes, we take
		/// updated resource from pool and resume.
		/// </summary>
		/// <returns></returns>
		bool OnRequestAddition();
	}

	/// <summary>
	/// Lets the pool owner create processors for a request list and be told when one is removed.
	/// </summary>
	public interface IAsyncRequestProcessorPoolUser
	{
		AsyncRequestProcessor CreateNewProcessor(System.Collections.ArrayList requestList);
		void OnRemoveProcessor(AsyncRequestProcessor oldProcessor);
	}
}
