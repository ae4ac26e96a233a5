/*
 * An AsyncInvoker that passes each task to a shared QueuedExecutor, so tasks run in order on its
 * thread.
 */
namespace RalroRo.Dalbevik
{
	internal class QueuedInvoker : AsyncInvoker
	{
		QueuedExecutor Executor;

		public QueuedInvoker(System.Windows.Forms.Control ctrl, AsyncMethod method, object state, QueuedExecutor executor) 
			: base(ctrl, method, state)
		{
			Executor = executor;
		}

		protected override void Invoke(System.Threading.WaitCallback task)
		{
			Executor.QueueExecute(task);
		}
	}
}
