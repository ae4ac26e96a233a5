/*
 * Runs queued WaitCallback tasks one at a time, in FIFO order, on one thread created by Start. The
 * queue and close flag are shared under lock(this), and an AutoResetEvent wakes the thread when
 * work arrives or Close is called.
 */
using System;
using System.Collections;
using System.Threading;

namespace RalroRo.Dalbevik
{
	public class QueuedExecutor
	{
		Queue		_Tasks =  new Queue();
		AutoResetEvent _Event = new AutoResetEvent(false);

		bool	_Close;
		Thread	_Thread;

		public void QueueExecute(WaitCallback task)
		{
			lock(this)
			{
				_Tasks.Enqueue(task);
				if (!_Close)
				{
					_Event.Set();
				}
			}
		}

		public void Start()
		{
			if (_Thread == null)
			{
				_Thread = new Thread(new ThreadStart(ThreadProc));
				_Thread.Start();
			}
		}

		public void Close()
		{
			lock(this)
			{
				if (!_Close)
				{
					_Close = true;
					_Event.Set();
				}
			}
		}

		public void ThreadProc()
		{
			while(true)
			{
				WaitCallback task = null;
				lock(this)
				{
					// Close is checked before the queue, so tasks still queued at that point are
					// not run.
					if (_Close)
					{
						_Event.Close();
						break;
					}

					if (_Tasks.Count > 0)
					{
					    task = (WaitCallback) _Tasks.Dequeue();
					}
				}

				if (task != null)
				{
					task(null);
				}
				else
				{
					try
					{
						_Event.WaitOne(); // wait for new events
					}
					catch (Exception)
					{
						break;
					}
				}
			}
		}
	}
}
