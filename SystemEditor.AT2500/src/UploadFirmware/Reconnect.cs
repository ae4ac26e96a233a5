/*
 * Waits for a connection to come back and reports progress on the thread that created the object.
 * ReconnectAnalyzer blocks its caller. It first only counts down 230 one-second ticks, then calls
 * ConnectAsync every 5 seconds for up to 24 attempts. It stops early once the cancel flag is set
 * or the StatusChanged handler sees Connected. One ReconnectStatus object is shared by these
 * loops, the status handler and listeners, and every change is pushed through
 * ReconnectStatusChanged. While the method runs, the owner form's ConnectCompleted handler is
 * detached and is reattached at the end.
 */
using System;
using SystemEditor.AT2500Comm.GUI;
using System.Windows.Forms;
using System.Threading;
using SystemEditor.AT2500Comm;
using SystemEditor;

namespace UploadFirmware
{
    /// <summary>
    /// State shared between the loops, the status handler and listeners; cancel is only read in
    /// this class and must be set from outside to stop early.
    /// </summary>
    internal class ReconnectStatus
    {
        public bool cancel;
        public int timeCount;
        public bool isTimeout;
        public bool isConnectSuccess;
        public int retryCount;

        public ReconnectStatus()
        {
            cancel = false;
            timeCount = 0;
            isConnectSuccess = false;
            isTimeout = false;
            retryCount = 0;
        }
    }

    class Reconnect
    {
        public delegate void ReconnectEventHandler(ReconnectStatus status);
        public event ReconnectEventHandler ReconnectStatusChanged;

        public ReconnectStatus status = new ReconnectStatus();
        private Control m_UIThreadControl;

        public Reconnect()
        {
            // Creating the handle ties the control to the constructing thread, so Invoke later
            // marshals events back to that thread.
            m_UIThreadControl = new Control();
            m_UIThreadControl.CreateControl();
        }

        public void ReconnectAnalyzer(DrarorenFileSystem analyzer, ExplorerForm ower)
        {
            if (analyzer == null)
            {
                return;
            }

            analyzer.StatusChanged += new ServiceStatusHandler(RemoteFileSystem_StatusChanged);
            // The owner's ConnectCompleted handler is detached for the whole retry period and
            // reattached at the end, so it does not run for each attempt.
            analyzer.ConnectCompleted -= new EventHandler(ower.RemoteFileSystem_ConnectCompleted);

            int interval = 1000;
            int retry = 0;
            status.timeCount = 230;
            // 230 * 1000 / 1000 gives 230 one-second passes, during which timeCount counts down
            // from 230 to 0 for display.
            int nRetryCount = status.timeCount * 1000 / interval;

            for (; retry < nRetryCount; retry++)
            {
                if (status.cancel || status.isConnectSuccess)
                {
                    break;
                }
                OnReconnectChanged(status);

                Thread.Sleep(interval);
                status.timeCount -= interval / 1000;
            }

            interval = 5000;
            retry = 0;
            // 120000 / 5000 gives 24 connect attempts, 5 seconds apart, about two minutes in all.
            nRetryCount = 120000 / interval;

            while (retry < nRetryCount)
            {
                if (status.cancel || status.isConnectSuccess)
                {
                    break;
                }
                // retryCount is never reset, so a second call on the same instance keeps counting
                // from where the first stopped.
                status.retryCount++;
                retry++;
                OnReconnectChanged(status);

                try
                {
                    // ConnectAsync returns without waiting. Success shows up only later, when
                    // StatusChanged reports Connected and sets isConnectSuccess, which the next
                    // pass checks.
                    analyzer.ConnectAsync();
                }
                catch (System.Exception)
                {
                    // If starting the attempt throws, the connection is disconnected and the loop
                    // moves on to the next attempt.
                    analyzer.Disconnect();
                }

                Thread.Sleep(interval);
            }

            // retry reaches 24 only when no pass broke out early, which marks the wait as timed
            // out.
            if (retry == nRetryCount)
            {
                status.isTimeout = true;
            }

            OnReconnectChanged(status);
            analyzer.StatusChanged -= new ServiceStatusHandler(RemoteFileSystem_StatusChanged);
            analyzer.ConnectCompleted += new EventHandler(ower.RemoteFileSystem_ConnectCompleted);
        }

        private void RemoteFileSystem_StatusChanged(object sender, ServiceStatusArgs e)
        {
            if (e.Status == ServiceStatus.Connected)
            {
                // Runs on whatever thread raises StatusChanged; the flag it sets is what ends both
                // loops.
                status.isConnectSuccess = true;
                OnReconnectChanged(status);
            }
            else
            {
                status.isConnectSuccess = false;
            }
        }

        private void OnReconnectChanged(ReconnectStatus status)
        {
            if (ReconnectStatusChanged != null)
            {
                if (m_UIThreadControl.InvokeRequired)
                {
                    // Invoke is synchronous, so the waiting thread pauses until the handler has
                    // finished with the status.
                    m_UIThreadControl.Invoke(ReconnectStatusChanged, new object[] { status });
                }
                else
                {
                    ReconnectStatusChanged(status);
                }
            }
        }
    }
}
