/*
 * Wraps an AutoResetEvent, created unsignaled, so a thread can block until Set is called or until
 * a one-shot timer runs OnTimeOut.
 */
using System.Threading;

namespace ObroTo
{
	/// <summary>
	/// Description résumée de AvWaitEvent.
	/// </summary>
	public class AvWaitEvent
	{
		/// <summary>
		/// Auto-reset: each Set releases at most one waiter, and then the event resets itself.
		/// </summary>
		protected AutoResetEvent mEvent = new AutoResetEvent(false);

		public AvWaitEvent()
		{}

		public bool WaitOne()
		{
			return mEvent.WaitOne();
		}

		public bool WaitOne(int timeout)
		{
			return WaitOne(timeout, false);
		}

		public bool WaitOne(int millisecondsTimeout, bool exitContext)
		{
			bool b = false;
			b =  mEvent.WaitOne(millisecondsTimeout, exitContext);
			return b;
		}

		protected bool m_bTimeOutOccured;

		/// <summary>
		/// The first call starts a timer that fires once after timeout milliseconds (a period of -1
		/// disables repeats); any later call signals the timeout at once instead of rescheduling.
		/// </summary>
		protected void StartTimeoutCheck(int timeout)
		{
			if (m_Timer == null)
			{
				m_Timer = new Timer(new TimerCallback(OnTimeOut), this, timeout, -1);
			}
			else OnTimeOut(this);
		}

		protected Timer m_Timer;

		public void OnTimeOut(object state)
		{
			// The flag is set before the signal so that a woken waiter can tell a timeout from a
			// plain Set.
			m_bTimeOutOccured = true;
			mEvent.Set();
		}

		public void Set()
		{
			mEvent.Set();
		}
	}
}
