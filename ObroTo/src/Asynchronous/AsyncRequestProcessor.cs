/*
 * Runs queued STAsyncResult requests one at a time, oldest first, on a dedicated worker thread.
 * Callers change mDesiredState through Pause, Resume and RequestStop. The worker thread moves
 * mCurrentState through ChangeStatus, which raises ProcessorStatusChanged on each real change.
 * When idle or paused the worker blocks on mWaitHandler, and QueueNewRequest, Resume and
 * RequestStop set it to wake the worker. Subclasses hook OnStart and OnStop, which run on the
 * worker thread before the first request and after the loop ends.
 */
using System;
using System.Threading;
using System.Collections;

namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Summary description for AsyncRequestProcessor.
	/// </summary>
	public class AsyncRequestProcessor : IAsyncRequestProcessor, IDisposable
	{
		private RequestProcessorStates mCurrentState;
		private RequestProcessorStates mDesiredState = RequestProcessorStates.Waiting;
		/// <summary>
		/// Used as a first-in, first-out queue; a list passed to the constructor is used as given,
		/// not copied, and adds and removals lock on it.
		/// </summary>
		private ArrayList mRequestList = new ArrayList();
		private Thread mThread;
		/// <summary>
		/// Holds only the latest exception from OnStart, a request or OnStop; each new one
		/// overwrites it.
		/// </summary>
		private System.Exception mException;
		private ManualResetEvent mWaitHandler = new ManualResetEvent(false);
    
		public event ProcessorStatusChangeHandler ProcessorStatusChanged;

		/// <summary>
		/// With bStart false no thread runs yet, so a subclass can set its own fields before
		/// calling Start.
		/// </summary>
		public AsyncRequestProcessor(ArrayList requestList, bool bStart)
		{
			if (requestList != null)
			{
				mRequestList = requestList;
			}

			if (bStart) {Start();}
		}

		
		public AsyncRequestProcessor()
		{		
			mRequestList = new ArrayList();
         
			Start();
		}

		public void QueueNewRequest(STAsyncResult result)
		{
			if (mRequestList != null)
			{
				lock(mRequestList)
				{
					mRequestList.Add(result);
				}
				OnRequestAddition();
			}
		}
		
		public bool OnRequestAddition()
		{
			bool retVal = false;
      
			// Signals only when the worker is in Waiting; while Processing, the loop rechecks
			// Count after each request, and while Paused the item stays queued until Resume.
			if (retVal = (State == RequestProcessorStates.Waiting))
				mWaitHandler.Set();
      
			return retVal;
		}
		
		/// <summary>
		/// Each call creates a new worker thread; Resume calls this again after a stop.
		/// </summary>
		protected void Start()
		{      
			ThreadStart starter = new ThreadStart(ProcessorMain);
			mThread = new Thread(starter);
			mThread.Start();
		}

		public Thread ProcessorThread
		{
			get
			{
				return mThread;
			}
		}

		/// <summary>
		/// Takes effect after the current request, when the loop next reads mDesiredState.
		/// </summary>
		public void Pause()
		{
			mDesiredState = RequestProcessorStates.Paused;
		}
		
		/// <summary>
		/// Acts only in Stopped or Paused; in Waiting or Processing the call changes nothing.
		/// </summary>
		public void Resume()
		{
			switch (State)
			{
				case RequestProcessorStates.Stopped:
					mDesiredState = RequestProcessorStates.Waiting;
					Start();
					break;
				case RequestProcessorStates.Paused:
					mDesiredState = RequestProcessorStates.Waiting;
					mWaitHandler.Set();
					break;
			}
		}

		public void RequestStop()
		{
			// stop after the current request.
			mDesiredState = RequestProcessorStates.Stopped;
			mWaitHandler.Set();
		}

		/// <summary>
		/// Polls every 100 ms for up to 5 seconds, then aborts the thread and marks the state
		/// Stopped itself.
		/// </summary>
		public void Stop()
		{
			RequestStop();

			DateTime start = DateTime.Now;
			TimeSpan maxWait = TimeSpan.FromSeconds(5);

			while (State != RequestProcessorStates.Stopped
				&& (DateTime.Now.Subtract(maxWait) < start))
			{
				Thread.Sleep(TimeSpan.FromMilliseconds(100).Milliseconds);
			}

			if (State != RequestProcessorStates.Stopped)
			{
				LanneTro.WriteLine("Processing thread did not stop after " + maxWait.ToString());
				mThread.Abort();
				ChangeStatus(RequestProcessorStates.Stopped);
			}
		}

		public RequestProcessorStates State
		{
			get
			{
				return mCurrentState;
			}
		}

		protected virtual void OnStart() {}
		protected virtual void OnStop() {}

		private void ChangeStatus(RequestProcessorStates state)
		{
			if (mCurrentState != state)        
			{		
				mCurrentState = state;
				switch( mCurrentState )
				{
					case RequestProcessorStates.Waiting:
					case RequestProcessorStates.Paused:
						// Reset happens on entering Waiting or Paused, so a Set that comes afterwards wakes
						// the thread. A Set that comes before this point is cleared.
						mWaitHandler.Reset();
						break;
					case RequestProcessorStates.Stopped:
						break;
				}
        
				if( ProcessorStatusChanged != null )
					ProcessorStatusChanged(this);
        
			}
		}

		private void ProcessorMain()
		{
			// Set directly, so the first Waiting state raises no event.
			mCurrentState = RequestProcessorStates.Waiting;
      
			try
			{
				OnStart();
			}
			catch (Exception exc)
			{
				mException = exc;
				// A failed OnStart skips the loop, so no request runs, but OnStop still runs.
				mDesiredState = RequestProcessorStates.Stopped;
			}
			
			while (mDesiredState != RequestProcessorStates.Stopped)
			{
				bool paused = mDesiredState == RequestProcessorStates.Paused;
				// Count is read without the lock here and checked again under it before removing.
				if (!paused && mRequestList.Count != 0)
				{
					STAsyncResult request = null;

					lock(mRequestList)
					{
						if (mRequestList.Count > 0) {
							request = (STAsyncResult)mRequestList[0];
							mRequestList.RemoveAt(0);
						}
					}
					if (request != null)
					{
						ChangeStatus(RequestProcessorStates.Processing);
					
						try
						{
							request.Execute(false);
						}
						catch (System.Exception exc)
						{
							mException = exc;
						}
					}
				}
				else
				{
					if (paused)
						ChangeStatus(RequestProcessorStates.Paused);
					else
						ChangeStatus(RequestProcessorStates.Waiting);
					
					// RequestStop can land between the loop test and here; waiting then would be
					// needless.
					if (mDesiredState != RequestProcessorStates.Stopped)
					{
						// Catches a request queued before ChangeStatus reset the event, whose Set
						// was cleared.
						if (paused || mRequestList.Count == 0)
							mWaitHandler.WaitOne();
					}
					else
					{
						LanneTro.WriteLine("Was about to waitone in AsyncRequestProcessor when stopped.", "error");
					}
				}
			}
      
			try
			{
				OnStop();
			}
			catch (System.Exception exc)
			{
				mException = exc;
			}			
			ChangeStatus(RequestProcessorStates.Stopped);
		}

		private void ProcessorStopWatcher()
		{
			Thread.Sleep(TimeSpan.FromSeconds(45).Milliseconds);
			if (State != RequestProcessorStates.Stopped)
			{
				mThread.Abort();
			}

			LanneTro.WriteLine("Processor aborted");
			ChangeStatus(RequestProcessorStates.Stopped);
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (State != RequestProcessorStates.Stopped)
			{
				Stop();
			}
		}

		#endregion
	}
}
