using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// The HTTP side of a transaction with the server: each Begin* call runs TransactionProc on a
	/// worker thread (or on the queued executor) and reports start and end through the events,
	/// on the thread that created the transaction when that thread runs a message loop.
	/// </summary>
	public abstract class Transaction
	{
		public event AsyncEventHandler SearchStarted;
		public event AsyncEventHandler SearchCompleted;
		public event AsyncEventHandler DownloadCompleted;
		public event AsyncEventHandler UploadCompleted;

		private string _UserAgent;
		private QueuedExecutor _Executor;
		private Control _UiCtrl;

		protected Transaction()
		{
			if (Application.MessageLoop)
			{
				_UiCtrl = new Control();
				_UiCtrl.CreateControl();
			}
		}

		public string UserAgent
		{
			get { return _UserAgent; }
			set { _UserAgent = value; }
		}

		protected void StartupQueuedExecutor()
		{
			if (_Executor == null)
			{
				_Executor = new QueuedExecutor();
				_Executor.Start();
			}
		}

		internal abstract void TransactionProc(AsyncInvoker invoker, object[] args);

		internal InvokeHandle BeginSearch(ResponseCallback callback, string url, HttpFormData data, object state, bool queued)
		{
			return Begin(callback, url, data, state, queued, () => SearchStarted, () => SearchCompleted);
		}

		internal InvokeHandle BeginDownload(string url, HttpFormData data, string filename, object state, bool queued)
		{
			ResponseCallback save = delegate(AsyncInvoker invoker, ServerResponse response)
			{
				Stream input = response.GetResponseStream();
				Stream output = FileIo.Open(filename, FileMode.Create, FileAccess.Write);
				try
				{
					TransferStatus status = new TransferStatus(response.ContentLength, 0);
					byte[] buffer = new byte[4096];
					int count;
					while ((count = NetIo.Read(input, buffer)) > 0)
					{
						if (invoker.Canceling)
							throw new AbortedException("The operation is aborted.");
						FileIo.Write(output, buffer, count);
						status.Finished += count;
						invoker.Progress = status;
					}
				}
				finally
				{
					FileIo.Close(output);
					input.Close();
				}
				invoker.Result = filename;
			};
			return Begin(save, url, data, state, queued, null, () => DownloadCompleted);
		}

		internal InvokeHandle BeginUpload(ResponseCallback callback, string url, HttpFormData data, object state, bool queued)
		{
			return Begin(callback, url, data, state, queued, null, () => UploadCompleted);
		}

		private InvokeHandle Begin(ResponseCallback callback, string url, HttpFormData data, object state, bool queued,
			Func<AsyncEventHandler> started, Func<AsyncEventHandler> completed)
		{
			AsyncMethod method = new AsyncMethod(TransactionProc);
			AsyncInvoker invoker = (queued && _Executor != null)
				? new QueuedInvoker(_UiCtrl, method, state, _Executor)
				: new AsyncInvoker(_UiCtrl, method, state);
			invoker.Started = Raise(started);
			invoker.Finished = Raise(completed);
			invoker.Start(new object[] { callback, url, data });
			return invoker;
		}

		// The handlers are looked up when the call starts or ends, so later subscribers count.
		private EventHandler Raise(Func<AsyncEventHandler> handlers)
		{
			if (handlers == null)
				return null;
			return delegate(object sender, EventArgs e)
			{
				AsyncEventHandler handler = handlers();
				if (handler != null)
					handler(this, new AsyncEventArgs((InvokeHandle)sender));
			};
		}

		public object EndSearch(InvokeHandle handle)
		{
			if (handle.Error != null)
				throw handle.Error;
			return ((AsyncInvoker)handle).Result;
		}

		// NOTE: This method run in a working thread.
		internal ServerResponse GetServerResponse(string url, HttpFormData data, AsyncInvoker invoker)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "POST";
				request.ContentType = data.ContentType;
				request.ContentLength = data.ContentLength;
				if (_UserAgent != null)
					request.UserAgent = _UserAgent;
				using (Stream output = request.GetRequestStream())
					data.WriteTo(output, invoker);
				return new ServerResponse(request.GetResponse());
			}
			catch (WebException e)
			{
				if (e.Status == WebExceptionStatus.Timeout)
					throw new TimeoutException(e.Message, e);
				if (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.NameResolutionFailure)
					throw new ConnectException(e.Message, e);
				throw new TransportException(e.Message, e);
			}
			catch (Exception e) when (e is InvalidCastException || e is UriFormatException || e is NotSupportedException)
			{
				// An empty, non-HTTP or scheme-less server address gives no HTTP request: no server to reach.
				throw new ConnectException(e.Message, e);
			}
		}
	}

	/// <summary>
	/// One asynchronous call: runs its method on a worker thread, keeps its result or error,
	/// and reports start and end through the control it was given.
	/// </summary>
	internal class AsyncInvoker : InvokeHandle
	{
		private Control _UiCtrl;
		private AsyncMethod _Method;
		private object _State;
		private object[] _Arguments;
		private volatile bool _Completed;
		private volatile bool _Canceling;
		private Exception _Error;
		private TransferStatus _Progress;

		internal EventHandler Started;
		internal EventHandler Finished;

		public object Result;
		public object Tag;

		public AsyncInvoker(Control uiCtrl, AsyncMethod method, object state)
		{
			_UiCtrl = uiCtrl;
			_Method = method;
			_State = state;
		}

		public TransferStatus Progress
		{
			get { lock (this) return _Progress; }
			set { lock (this) _Progress = value.Clone(); }
		}

		public bool Completed { get { return _Completed; } }
		public bool Canceling { get { return _Canceling; } }
		public Exception Error { get { return _Error; } }
		public object UserState { get { return _State; } }

		/// <summary>
		/// Ends the call at once with an abort; the worker's late answer is dropped.
		/// </summary>
		public void Cancel()
		{
			lock (this)
			{
				_Canceling = true;
				if (_Completed)
					return;
				_Error = new AbortedException("The operation is aborted.");
				_Completed = true;
			}
			Post(Finished);
		}

		internal void Start(object[] arguments)
		{
			_Arguments = arguments;
			Post(Started);
			Invoke(new WaitCallback(Run));
		}

		protected virtual void Invoke(WaitCallback task)
		{
			ThreadPool.QueueUserWorkItem(task);
		}

		private void Run(object unused)
		{
			Exception error = null;
			try
			{
				if (_Canceling)
					throw new AbortedException("The operation is aborted.");
				_Method(this, _Arguments);
			}
			catch (Exception e)
			{
				error = e;
			}
			lock (this)
			{
				// A cancelled call has ended already.
				if (_Completed)
					return;
				_Error = error;
				_Completed = true;
			}
			Post(Finished);
		}

		private void Post(EventHandler handler)
		{
			if (handler == null)
				return;
			if (_UiCtrl != null && _UiCtrl.IsHandleCreated)
				_UiCtrl.BeginInvoke(handler, this, EventArgs.Empty);
			else
				handler(this, EventArgs.Empty);
		}
	}
}
