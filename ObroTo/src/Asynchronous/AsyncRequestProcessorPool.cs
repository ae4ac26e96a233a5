/*
 * Manages a pool of request processors that grows and shrinks, where every processor it creates is
 * handed the same pending-request list. Callers queue work through QueueNewRequest, which rejects
 * the request when the queue is full or the pool is shutting down. It then calls
 * AdjustProcessorCount to start processors in proportion to the backlog and notifies the existing
 * ones. Processors report back through OnProcessorStatusChanged, which removes stopped processors
 * and finishes a pending close. The state moves from Running to Closing to Closed, and Closed is
 * reached only once no processors remain.
 */
using System;
using System.Collections;

namespace ObroTo.Asynchronous
{
	public class AsyncRequestProcessorPool : IDisposable
	{
		public enum ProcessorPoolState
		{
			Running,
			Closing,
			Closed,
		}

		/// <summary>
		/// Defaults allow 15 queued requests and one processor. AdjustProcessorCount adds up to
		/// pending/3 processors per pass.
		/// </summary>
		private int miMaxQueueLength = 15;
		private int miMaxProcessorCount = 1;
		private int miPendingRequestBeforeNewProcessor = 3;
		private ProcessorPoolState mState;
		private ArrayList mRequestProcessorList = new ArrayList();
		private ArrayList mPendingRequests = new ArrayList();
		/// <summary>
		/// Optional factory. When it is null, AdjustProcessorCount builds plain
		/// AsyncRequestProcessor instances and removals are not reported to anyone.
		/// </summary>
		private IAsyncRequestProcessorPoolUser miProcessorCreator;

		public event ProcessorPoolStatusChangeHandler StatusChanged;
		public event ProcessorPoolProcessorCountChangedHandler ProcessorCountChanged;

		#region Constructors
		public AsyncRequestProcessorPool( IAsyncRequestProcessorPoolUser creator )
			: this()
		{
			miProcessorCreator = creator;
		}

		public AsyncRequestProcessorPool()
		{
		}
		#endregion

		#region Properties
		public ProcessorPoolState State
		{
			get{ return mState; }
		}

		public int MaximumQueueLength
		{
			get{ return miMaxQueueLength; }
			set{ miMaxQueueLength = value; }
		}

		public int MaximumAllowedProcessors
		{
			get{ return miMaxProcessorCount; }
			// Rerunning AdjustProcessorCount here lets a new limit take effect at once, either by
			// adding processors or by asking the surplus ones to stop.
			set
			{
				miMaxProcessorCount = value;
				AdjustProcessorCount();
			}
		}

		public int PendingRequestsForNewProcessor
		{
			get{ return miPendingRequestBeforeNewProcessor; }
			set
			{
				miPendingRequestBeforeNewProcessor = value;
				AdjustProcessorCount();
			}
		}

		public int PendingOperationCount
		{
			get{ return mPendingRequests.Count; }
		}

		public int ProcessorCount
		{
			get{ return mRequestProcessorList.Count; }
		}
		#endregion

		/// <summary>
		/// Handler attached to every processor that AdjustProcessorCount creates. The stopped
		/// processor is swept out first, so the Closing check below sees the reduced count.
		/// </summary>
		private void OnProcessorStatusChanged( AsyncRequestProcessor processor )
		{
			if( processor.State == RequestProcessorStates.Stopped )
			{
				GarbageCollectProcessors();
			}

			if( this.State == ProcessorPoolState.Closing
				&& mRequestProcessorList.Count == 0 )
			{
				ChangeStatus( ProcessorPoolState.Closed );
			}
		}

		private void ChangeStatus( ProcessorPoolState newState )
		{
			if( newState != mState )
			{
				LanneTro.WriteLine( string.Format( "AsyncRequestProcessorPool:StateChanged ({0})",newState.ToString() ) );

				mState = newState;
				if( StatusChanged != null ) StatusChanged( this );
			}
		}
		
		public void Close()
		{
			// Closing is set before anything else, so AdjustProcessorCount stops adding processors
			// and QueueNewRequest returns PoolClosed.
			ChangeStatus( ProcessorPoolState.Closing );

			lock( mRequestProcessorList )
			{
				foreach( AsyncRequestProcessor processor in mRequestProcessorList )
				{
					processor.RequestStop();
				}
			}

			// Requests still queued are dropped without being run. Processors that are still
			// active leave the list as they report Stopped.
			mPendingRequests.Clear();

			// With no processors left to report back, nothing else would complete the close, so
			// Closed is set here.
			if( mRequestProcessorList.Count == 0 )
			{
				ChangeStatus( ProcessorPoolState.Closed );
			}
		}

		private void GarbageCollectProcessors()
		{
			bool removedProcessors = false;

			int iC;
			AsyncRequestProcessor proc;
			lock( mRequestProcessorList )
			{
				// Walks backwards so that RemoveAt does not shift entries that have not been
				// checked yet.
				for( iC = mRequestProcessorList.Count - 1; iC >= 0; iC-- )
				{
					proc = (AsyncRequestProcessor)mRequestProcessorList[iC];
					if( proc.State == RequestProcessorStates.Stopped )
					{
						removedProcessors = true;
						mRequestProcessorList.RemoveAt( iC );

						if( miProcessorCreator != null ) miProcessorCreator.OnRemoveProcessor( proc );
					}
				}
			}

			// Raises a single ProcessorCountChanged per sweep, however many processors were
			// removed.
			if( removedProcessors == true )
			{
				if( ProcessorCountChanged != null ) ProcessorCountChanged( this );
			}
		}

		public QueueRequestResult QueueNewRequest( STAsyncResult request, RequestPriorityTypes priority )
		{
			QueueRequestResult ret = QueueRequestResult.Unknown;
			// The full-queue test comes first, so a full pool that is also closing reports
			// PipelineFull rather than PoolClosed.
			if( mPendingRequests.Count >= this.MaximumQueueLength )
			{
				ret = QueueRequestResult.PipelineFull;
				LanneTro.WriteLine( "Request processor pool overloaded.  Request was not queued." );
			}
			else if( mState == ProcessorPoolState.Closed 
				|| mState == ProcessorPoolState.Closing )
			{
				ret = QueueRequestResult.PoolClosed;
				LanneTro.WriteLine( "Request processor pool closed.  Request was not queued." );
			}
			else
			{
				lock( mPendingRequests )
				{
					
					switch( priority )
					{
						case RequestPriorityTypes.Normal:
							mPendingRequests.Add( request );
							break;

						case RequestPriorityTypes.HighPriority:
							// High-priority requests go to the front of the shared list.
							mPendingRequests.Insert( 0, request );
							break;
					}

					ret = QueueRequestResult.Success;
				}
			}

			if( ret == QueueRequestResult.Success )
			{
				// The pool grows before the notification loop, so new processors are included in
				// it. The loop stops at the first processor whose OnRequestAddition returns true.
				AdjustProcessorCount();

				lock( mRequestProcessorList )
				{
					foreach( IAsyncRequestProcessor proc in mRequestProcessorList )
					{
						if( proc.OnRequestAddition() )
						{
							break;
						}
					}
				}
			}

			return ret;
		}

		public QueueRequestResult QueueNewRequest( STAsyncResult request )
		{
			return this.QueueNewRequest( request, RequestPriorityTypes.Normal );
		}

		/// <summary>
		/// Sweeps out stopped processors, then grows the pool or shrinks it. Growth adds min(free
		/// slots, pending / PendingRequestsForNewProcessor) processors. For example, a limit of 4
		/// with 1 running, 7 pending and a divisor of 3 gives 3 free slots and a quotient of 2, so
		/// 2 are added. When the quotient is 0, one processor is added only if none exist, since
		/// count+1 == 1 holds only then.
		/// </summary>
		private void AdjustProcessorCount()
		{
			GarbageCollectProcessors();

			int iD = 0;
			int iM = 0;
			int iN = 0;
			bool bAdd = false;
			bool bGrown = false;

			lock( mRequestProcessorList )
			{
				if( State != ProcessorPoolState.Closing 
					&& State != ProcessorPoolState.Closed )
				{
					iM = MaximumAllowedProcessors - mRequestProcessorList.Count;
					if( iM > 0 )
					{
						if( ( iD = (mPendingRequests.Count / miPendingRequestBeforeNewProcessor) ) > 0
							|| ( iD = (mRequestProcessorList.Count+1) ) == 1 )
						{
							int iCnt = System.Math.Min( iM, iD );
							for( int i = 0; i < iCnt; i++ )
							{
								AsyncRequestProcessor proc = null;
								if( miProcessorCreator != null )
								{
									proc = miProcessorCreator.CreateNewProcessor( mPendingRequests );
								}
								else
								{
									proc = new AsyncRequestProcessor( mPendingRequests, true );
								}

								if( proc != null )
								{
									proc.ProcessorStatusChanged += new ProcessorStatusChangeHandler( OnProcessorStatusChanged );
									// The status handler is attached before this check, but only
									// AsyncRequestProcessor instances are kept in the list.
									if( typeof( AsyncRequestProcessor ).IsAssignableFrom( proc.GetType() ) )
									{
										mRequestProcessorList.Add( proc );
										bAdd = true;
									}
								}
							}
							// This is set even if no processor was actually created, which skips
							// the shrink step on this pass.
							bGrown = true;
						}
					}
				}
				
				// Surplus processors at the front of the list are only asked to stop. They leave
				// the list once they report Stopped.
				if( !bGrown && (iN = mRequestProcessorList.Count - MaximumAllowedProcessors ) > 0 )
				{
					for( int i = 0; i < iN; i++ )
					{
						((IAsyncRequestProcessor)mRequestProcessorList[i]).RequestStop();
					}
				}
			}

			if( bAdd )
			{
				if( ProcessorCountChanged != null ) ProcessorCountChanged( this );
			}
		}

		public void Dispose()
		{
			// Skips Close once shutdown has started, so repeated Dispose calls do nothing more.
			if( State != ProcessorPoolState.Closed && State != ProcessorPoolState.Closing )
				Close();
		}
	}
}
