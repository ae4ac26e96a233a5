/*
 * Runs a stored delegate with its parameter array, either on the calling thread or on a new
 * thread. It keeps the return value or the thrown exception, then signals a ManualResetEvent and
 * reports completion to the linked AsyncResultHandler. While the delegate runs, code holding this
 * object as IProgressHandler reports status and progress, which are stored and forwarded to the
 * same handler. Cancel flows from the handler to the IProgressAborter passed to SetAbortHandler. A
 * caller starts the work with Execute(bool) and later calls Conclude to wait and rethrow any
 * failure.
 */
using System;
using System.Threading;

using ObroTo.ProgressAndStatus;

namespace ObroTo.Asynchronous
{
	public class STAsyncResult : MarshalByRefObject, ISTAsyncResult, IAsyncResult, IProgressAborter, IProgressHandler, ICompletionHandler
	{
		private string mstrStatus	= ""   ;
		private string mstrProgressUnit = "%" ;

		private int    miProgressMax		= 100 ;

		private object mResult;
		private bool   mbCompletedSync	= false;
		private bool   mbCompleted		= false;

		private AsyncResultHandler mEventHandler;

		public IProgressAborter Aborter;
		private bool			mbAllowAbortion		 = false;
		private int				miProgressPosition	 = 0	;

		private bool			mbStatusEnabled		 = false;

		private System.Exception	mPendingException	= null;

		/// <summary>
		/// Starts unsignalled and is set by Execute but never reset, so every wait after completion
		/// returns at once.
		/// </summary>
		System.Threading.ManualResetEvent mWaitHandle = new System.Threading.ManualResetEvent(false);

		private Delegate mMethodToBeInvoked = null;
		private object[] mParameters = null;

		public STAsyncResult( AsyncResultHandler handler)
		{
			mEventHandler = handler;
			if(mEventHandler!= null)
			{
				// Linking back lets AsyncResultHandler.Cancel and AbortionAllowed reach this
				// instance.
				mEventHandler.Result = this;
			}
		}
		public STAsyncResult( AsyncResultHandler handler, Delegate del, object [] parameters):this(handler)
		{
			mMethodToBeInvoked = del;
			mParameters = parameters;

		}
		public static STAsyncResult FromInterface( ISTAsyncResult impl)
		{
			STAsyncResult impl2 = null;
			// Throws for null as well as for any other ISTAsyncResult implementation, so the
			// returned value is never null.
			if (impl != null && typeof(STAsyncResult).IsAssignableFrom(impl.GetType()))
			{
				impl2 = (STAsyncResult) impl;
			}
			else
			{
				throw new System.ApplicationException("Invalid ISTAsyncResult provided");
			}

			return impl2;
		}

		public ManualResetEvent ResetEvent
		{
			get {return mWaitHandle;}
		}

		public object[] OutParameters
		{
			// This is the same array handed to the constructor. DynamicInvoke writes ref and out
			// arguments back into it, so after completion it holds their final values.
			get {return mParameters;}
		}

		public Exception PendingException
		{
			get {return mPendingException;}
		}

		public string Status
		{
			get {return mstrStatus;}
		}

		public int ProgressMax
		{
			get {return miProgressMax;}
		}

		public int ProgressPosition
		{
			get {return miProgressPosition;}
		}

		public string ProgressUnit
		{
			get {return mstrProgressUnit;}
		}

		public object Result
		{
			get {return mResult;}
		}

		public void Cancel(object userState)
		{
			if (Aborter != null)
			{
				Aborter.OnProgressCancel(userState);
			}
		}

		#region IAsyncResult implementation

		public bool CompletedSynchronously
		{
			get {return mbCompletedSync;}
		}

		public object AsyncState
		{
			// Always null; the caller's state is kept on AsyncResultHandler.AsyncState.
			get {return null;}
		}

		public WaitHandle AsyncWaitHandle
		{
			get {return mWaitHandle;}
		}

		public bool IsCompleted
		{
			get {return mbCompleted;}
		}

		#endregion

		#region IProgressAborter Member

		public void OnProgressCancel(object userState)
		{
			Cancel (userState);
		}

		#endregion

		public bool AllowAbortion
		{
			get
			{
				// False when no aborter is set; otherwise both the aborter and this object's own
				// flag must allow abortion.
				bool bResult = false;
				if ( Aborter != null )
				{
					if (bResult = Aborter.AllowAbortion)
					{
						bResult = mbAllowAbortion;
					}
				}
				return bResult;
			}
			set
			{
				mbAllowAbortion = value;
			}
		}
		public bool StatusNotificationEnabled
		{
			get
			{
				return mbStatusEnabled;
			}
			set
			{
				mbStatusEnabled = value;
			}
		}

		/// <summary>
		/// Marks completion and then raises the handler's completion callback on the thread that
		/// ran the delegate.
		/// </summary>
		private void Complete( bool CompletedSync, System.Object oResult)
		{
			mbCompleted = true;
			mbCompletedSync = CompletedSync;
			if ( mEventHandler != null)
			{
				mEventHandler.OnAsyncCompletion( mEventHandler);
			}
		}



		public void ChangeStatus(string strStatus)
		{
			mstrStatus = strStatus;
			if ( mEventHandler != null)
			{
				mEventHandler.OnAsyncStatusChanged(mEventHandler);
			}
		}

		public void ChangeProgress(int iPosition, int iMaxPosition, string strUnit)
		{
			miProgressPosition	= iPosition;
			miProgressMax		= iMaxPosition;
			mstrProgressUnit	= strUnit;

			if ( mEventHandler != null)
			{
				mEventHandler.OnAsyncProgressChanged(mEventHandler);
			}
		}

		private object Execute()
		{
			object oResult = null;
			
			try
			{
				if ( mMethodToBeInvoked != null )
				{
					// mResult and the return value stay null when no delegate was given, and also
					// when the delegate throws.
					mResult = oResult = mMethodToBeInvoked.DynamicInvoke(mParameters);
				}
			}
			catch (System.Exception ex)
			{
				// DynamicInvoke wraps the target's exception in TargetInvocationException, so the
				// inner one is kept when present.
				mPendingException = ex.InnerException ?? ex;
			}

			// The handle is set before Complete runs, so a thread waiting in Conclude can resume
			// before IsCompleted turns true and before the completion callback has run.
			if ( ResetEvent != null)
			{
				ResetEvent.Set();
			}

			Complete( false, oResult);

			return oResult;
		}

		private void ExecutionThread()
		{
			Execute();
		}

		/// <summary>
		/// With bThreaded, the delegate runs on a new thread and null is returned at once; the
		/// value is read from Result once the wait handle is set. Without it, the delegate runs
		/// here and its return value is returned, with any exception held for Conclude rather than
		/// thrown.
		/// </summary>
		public object Execute(bool bThreaded)
		{
			if (bThreaded)
			{
				System.Threading.ThreadStart oTS = new ThreadStart(ExecutionThread);

				Thread oThread  = new Thread(oTS);

				oThread.Start();
			}
			else
			{
				return Execute();
			}
			return null;
		}


		public void Conclude()
		{
			// Blocks without a timeout until Execute has finished. Rethrowing keeps the original
			// exception object but resets its stack trace to this line.
			AsyncWaitHandle.WaitOne();

			if (PendingException != null)
			{
				throw PendingException;
			}
		}


		#region IProgressHandler Member

		void ObroTo.ProgressAndStatus.IProgressHandler.OnStatusChanged(string strStatus)
		{
			this.ChangeStatus(strStatus);
		}

		void ObroTo.ProgressAndStatus.IProgressHandler.OnProgressChanged(uint uiProgress, uint uiUpperBound, string strUnit)
		{
			// In an unchecked context a value above int.MaxValue wraps; for example, 3000000000
			// becomes -1294967296.
			this.ChangeProgress( (int) uiProgress, (int) uiUpperBound, strUnit);
		}

		#endregion

		#region ICompletionHandler Member

		void ObroTo.ProgressAndStatus.ICompletionHandler.OnCompleted( System.Object userState)
		{
		}

		#endregion

		#region IProgressHandler Member


		void ObroTo.ProgressAndStatus.IProgressHandler.SetAbortHandler(ObroTo.ProgressAndStatus.IProgressAborter iHandler, object userState)
		{
			// userState is not kept; Cancel later passes its own userState to this aborter.
			this.Aborter = iHandler;
		}

		#endregion

	}
}
