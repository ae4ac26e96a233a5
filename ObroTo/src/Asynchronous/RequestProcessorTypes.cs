/*
 * Shared enums and delegate signatures for the request processor pool: request priority, the
 * outcome of queuing a request, and callbacks that receive the processor or pool that changed.
 */
using System.Timers;
using ObroTo;
using ObroTo.ProgressAndStatus;


namespace ObroTo.Asynchronous
{
	/// <summary>
	/// Summary description for ASyncRequestProcessorPool.
	/// </summary>
	public enum RequestPriorityTypes {Normal, HighPriority};
	public enum QueueRequestResult {Unknown, PipelineFull, PoolClosed, Success};

	public delegate void ProcessorStatusChangeHandler(AsyncRequestProcessor sender);
	public delegate void ProcessorPoolStatusChangeHandler(AsyncRequestProcessorPool sender);
	public delegate void ProcessorPoolProcessorCountChangedHandler(AsyncRequestProcessorPool sender);
}
