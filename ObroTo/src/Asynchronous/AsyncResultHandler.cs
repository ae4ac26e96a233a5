/*
 * Sits between an STAsyncResult and the caller. The result object registers itself here through
 * Result. Its completion, status and progress callbacks arrive at the virtual On... methods, which
 * pass this handler on to the completion and status handlers given at construction. Cancel and
 * AbortionAllowed go the other way and forward to the linked result. AsyncState and Tag carry
 * caller data that the result never reads.
 */
using System;

using ObroTo.ProgressAndStatus;

namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Only miResult and mbAllowAbortion survive serialization; the handlers, AsyncState and Tag
	/// are marked NonSerialized and come back null.
	/// </summary>
	[ Serializable()]

	public class AsyncResultHandler : MarshalByRefObject, IAsyncResultEventHandler, IAsyncResultStatusEventHandler
	{

		[ NonSerialized()]
		private IAsyncResultEventHandler   mCompletionHandler;
		[ NonSerialized()]
		private IAsyncResultStatusEventHandler mStatusHandler;
		[ NonSerialized()]
		private object mAsyncState;
		[ NonSerialized()]
		private object mTag;
		/// <summary>
		/// Set by the STAsyncResult constructor and null until then; while it is null, Cancel does
		/// nothing and AbortionAllowed reads false.
		/// </summary>
		private ISTAsyncResult miResult;

		private bool   mbAllowAbortion;

		public AsyncResultHandler()
		{
		}

		public AsyncResultHandler(object oAsyncState):this()
		{
			mAsyncState = oAsyncState;
		}

		public AsyncResultHandler(IAsyncResultEventHandler completionHandler, object oAsyncState):this(oAsyncState)
		{
			mCompletionHandler = completionHandler;
		}
		
		public AsyncResultHandler(IAsyncResultEventHandler completionHandler, IAsyncResultStatusEventHandler statusHandler, object oAsyncState): this(completionHandler, oAsyncState)
		{
			mStatusHandler = statusHandler;
		}

		public void SetAbortHandler( ObroTo.ProgressAndStatus.IProgressAborter iAborter)
		{
		}

		public object AsyncState
		{
			get { return mAsyncState;}
			set { mAsyncState =value;}
		}

		private IAsyncResultEventHandler CompletionHandler
		{
			get 
			{
				return this.mCompletionHandler;
			}
			set 
			{
				this.mCompletionHandler = value;
			}
		}

		private IAsyncResultStatusEventHandler StatusHandler
		{
			get 
			{
				return this.mStatusHandler;
			}
			set 
			{
				this.mStatusHandler = value;
				// Keeps the result's StatusNotificationEnabled in step with whether a status
				// handler is present; the constructors write mStatusHandler directly and do not go
				// through this setter.
				if ( miResult != null )
				{
					miResult.StatusNotificationEnabled = ! (mStatusHandler == null);
				}
			}
		}

		public bool AbortionAllowed
		{
			get
			{
				bool bResult = false;
				if ( miResult != null )
				{
					// True only when a result is linked, the result itself allows abortion (which
					// needs its aborter), and this handler's own flag is set; the assignment
					// inside the if carries the result's answer into bResult.
					if (bResult = miResult.AllowAbortion)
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

		public object Tag
		{
			get {return mTag;}
			set
			{
				mTag= value;
			}
		}

		public ISTAsyncResult Result
		{
			get {return miResult;}
			set
			{
				miResult = value;
			}
		}

		public void Cancel(object asyncState)
		{
			if ( miResult != null)
			{
				miResult.Cancel(asyncState);
			}
		}

		#region IAsyncResultEventHandler Member

		public virtual void OnAsyncCompletion(AsyncResultHandler handler)
		{
			if (mCompletionHandler != null)
			{
				// The handler argument is not passed on; this instance is, so receivers see this
				// handler's AsyncState and Tag.
				mCompletionHandler.OnAsyncCompletion(this);
			}
		}

		#endregion

		#region IAsyncResultStatusEventHandler Member

		public virtual void OnAsyncStatusChanged(AsyncResultHandler handler)
		{
			if ( mStatusHandler != null)
			{
				mStatusHandler.OnAsyncStatusChanged(this);
			}
		}

		public virtual void OnAsyncProgressChanged(AsyncResultHandler handler)
		{
			if ( mStatusHandler != null)
			{
				mStatusHandler.OnAsyncProgressChanged(this);
			}
		}
	
		#endregion

	}
}
