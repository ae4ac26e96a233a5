/*
 * Serves as the base for an upload or download session. It owns a progress dialog, configures and
 * opens the serial port from settings, starts one task through the TaskManager, and forwards the
 * task's progress to the subclass on the UI thread. A session ends in Finished, reached when the
 * dialog closes, when OnCompleted runs or when ImmediateClose is called. Finished detaches from
 * the TaskManager, aborts a task that is still running and raises TransferFinished.
 * _immediateClose marks a session closed without transfer; the owner reads it through IsClosed,
 * and it lets the dialog close without consulting CloseDialog.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// 传输管理器。
    /// </summary>
    public abstract class TransferManager
    {
        /// <summary>
        /// Non-null only between a successful start and the point where the task reports a finish
        /// state or Finished runs.
        /// </summary>
        private TaskManager _taskManager;
        //用来标识是否不用做数据传输，直接关闭
        private bool _immediateClose;
        private ProgressDialog _progressDialog;
        private TransferFinishedHandler _transferFinished;
        protected ISettings _settings;//配置管理对象

        /// <summary>
        /// Returns the task to run, or null to stop BeginTask before the port is touched.
        /// </summary>
        protected abstract Task PrepareBeginTask();

        #region 事件定义
        /// <summary>
        /// 任务完成触发
        /// </summary>
        public event TransferFinishedHandler TransferFinished
        {
            add { _transferFinished += value; }
            remove { _transferFinished -= value; }
        }
        #endregion
        
        /// <summary>
        /// 进度条的进度信息
        /// </summary>
        protected ProgressDialog.ProgressInfo Progress
        {
            get
            {
                // The ProgressInfo belongs to the dialog, so it is only usable after the
                // constructor has created _progressDialog.
                return _progressDialog.Progress;
            }
        }

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="settings">配置文件IF</param>
        public TransferManager(ISettings settings)
        {
            _settings = settings;
            _progressDialog = new ProgressDialog();
            _progressDialog.DialogClosing += new FormClosingEventHandler(Dialog_Closing);
            _progressDialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
            // The dialog's owner is the main window, which may be null.
            Progress.Owner = Extension.Framework.GetMainWnd();
        }

        /// <summary>
        /// dialog关闭后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the dialog by any route ends the session, so if the dialog is closed after
            // OnCompleted, Finished runs again and TransferFinished is raised again.
            Finished();
        }

        /// <summary>
        /// dialog关闭前触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dialog_Closing(object sender, FormClosingEventArgs e)
        {
            // With _immediateClose set, the close goes through without asking. Otherwise
            // CloseDialog decides, and the base version always allows it. A refused close keeps
            // the dialog open with a Canceling title and the cancel option disabled.
            if (!_immediateClose)
            {
                e.Cancel = !CloseDialog();
                if (e.Cancel)
                {
                    Progress.Title = Properties.Resources.Canceling;
                    Progress.Cancelable = false;
                }
            }
        }

        /// <summary>
        /// 关闭dialog时
        /// </summary>
        /// <returns></returns>
        protected virtual bool CloseDialog()
        {
            return true;
        }

        /// <summary>
        /// 是否为立即关闭传输
        /// </summary>
        public bool IsClosed
        {
            get
            {
                return _immediateClose;
            }
        }

        /// <summary>
        /// 任务开始失败
        /// </summary>
        protected bool TaskBeginError
        {
            // Any assigned value sets the flag to true; it cannot be cleared through this
            // property.
            set { _immediateClose = true; }
        }

        /// <summary>
        /// 初始化串口
        /// </summary>
        /// <param name="dataCommunicator"></param>
        /// <returns></returns>
        private bool InitSerialPort(SerialDataCommunicator dataCommunicator)
        {
            // Each setting is applied only when present and, for numbers, parseable; otherwise the
            // communicator keeps its current value, initially its defaults.
            string value = _settings.GetSetting("CM1000Com.SerialPort");
            if (!string.IsNullOrEmpty(value))
            {
                dataCommunicator.PortName = value;
            }
            int baudRate;
            if (int.TryParse(_settings.GetSetting("CM1000Com.BaudRate"), out baudRate))
            {
                dataCommunicator.BaudRate = baudRate;
            }
            int dataBits;
            if (int.TryParse(_settings.GetSetting("CM1000Com.DataBits"), out dataBits))
            {
                dataCommunicator.DataBits = dataBits;
            }
            string parity = _settings.GetSetting("CM1000Com.Parity");
            // The parity and stop-bit strings must match the enum member names exactly, so "even"
            // or a missing setting leaves the value unchanged.
            switch (parity)
            {
                case "Even":
                    {
                        dataCommunicator.Parity = Parity.Even;
                        break;
                    }
                case "Mark":
                    {
                        dataCommunicator.Parity = Parity.Mark;
                        break;
                    }
                case "None":
                    {
                        dataCommunicator.Parity = Parity.None;
                        break;
                    }
                case "Odd":
                    {
                        dataCommunicator.Parity = Parity.Odd;
                        break;
                    }
                case "Space":
                    {
                        dataCommunicator.Parity = Parity.Space;
                        break;
                    }
            }
            string stopBits = _settings.GetSetting("CM1000Com.StopBits");
            switch (stopBits)
            {
                case "None":
                    {
                        dataCommunicator.StopBits = StopBits.None;
                        break;
                    }
                case "One":
                    {
                        dataCommunicator.StopBits = StopBits.One;
                        break;
                    }
                case "OnePointFive":
                    {
                        dataCommunicator.StopBits = StopBits.OnePointFive;
                        break;
                    }
                case "Two":
                    {
                        dataCommunicator.StopBits = StopBits.Two;
                        break;
                    }
            }
            // Connect is called only when not already connected, so an open port keeps its earlier
            // settings even if the lines above changed them.
            if (!dataCommunicator.isConnected)
            {
                return dataCommunicator.Connect();
            }
            return true;
        }
        
        /// <summary>
        /// ShowWindow委托
        /// </summary>
        private delegate void ShowWindowHandler();

        /// <summary>
        /// 显示Dialog
        /// </summary>
        protected virtual void ShowWindow()
        {
            // From a worker thread the call is queued with BeginInvoke and returns without
            // waiting; the queued call then finds InvokeRequired false and shows the dialog.
            System.Windows.Forms.Form win = Extension.Framework.GetMainWnd();
            if (win != null && win.InvokeRequired)
            {
                ShowWindowHandler showWindow = new ShowWindowHandler(ShowWindow);
                win.BeginInvoke(showWindow);
                return;
            }
            _progressDialog.ShowCopying();
        }

        /// <summary>
        /// 开始通讯
        /// </summary>
        /// <param name="taskManager">task管理器</param>
        /// <param name="dataCommunicator">设备通讯者</param>
        /// <returns>开始成功返回true</returns>
        protected bool BeginTask(TaskManager taskManager,
            SerialDataCommunicator dataCommunicator)
        {
            Task task = PrepareBeginTask();
            if (task == null)
            {
                return false;
            }
            if (!InitSerialPort(dataCommunicator))
            {
                // Any Connect failure leads to this message, not only a busy port.
                string error = string.Format( Properties.Resources.SerialPortInUse, dataCommunicator.PortName );
                MessageBox.Show(error, Properties.Resources.CM1000Communicator, MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }
            _taskManager = taskManager;
            // The manager subscribes before starting the task so that an early progress report is
            // not missed.
            _taskManager.TaskInProgress += new TaskInProgressHandler(TaskInProgress);
            TaskBeginState state = _taskManager.BeginTask(task);
            if (state == TaskBeginState.Success)
            {
                ShowWindow();
            }
            else
            {
                // Failure states other than AnotherTaskInProgress show no message here.
                _taskManager.TaskInProgress -= new TaskInProgressHandler(TaskInProgress);
                _taskManager = null;
                if (state == TaskBeginState.AnotherTaskInProgress)
                {
                    MessageBox.Show(Properties.Resources.AnotherTaskInProgress,
                        Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Returns true whenever a task existed and the port opened, even if the TaskManager
            // refused the task; false only for a null task or a port failure.
            return true;
        }

        /// <summary>
        /// 触发任务完成
        /// </summary>
        /// <param name="success">成功标志</param>
        /// <param name="message">错误信息</param>
        protected void OnCompleted(bool success, string message)
        {
            System.Windows.Forms.Form win = Extension.Framework.GetMainWnd();
            if (win != null && win.InvokeRequired)
            {
                OnCompletedHandler onCompleted = new OnCompletedHandler(OnCompleted);
                // Invoke is synchronous, unlike ShowWindow's BeginInvoke, so a worker-thread
                // caller waits until the dialog is updated and Finished has run.
                win.Invoke(onCompleted, new object[] { success, message });
                return;
            }
            _progressDialog.ShowCompleted(success, message);
            Finished();
        }
        
        private void Finished()
        {
            if (_taskManager!=null)
            {
                _taskManager.TaskInProgress -= new TaskInProgressHandler(TaskInProgress);
                // A task still running is aborted; because this manager unsubscribed just before,
                // it receives no further reports from the TaskManager.
                if (_taskManager.IsTaskInProgress)
                {
                    _taskManager.AbortTask();
                }
                _taskManager = null;
            }
            if (_transferFinished != null)
            {
                _transferFinished();
            }
        }
        
        /// <summary>
        /// 立即关闭传输
        /// </summary>
        protected void ImmediateClose()
        {
            // The flag is set before Close so that the DialogClosing handler, if raised, lets the
            // close through without calling CloseDialog.
            _immediateClose = true;
            _progressDialog.Close();
            Finished();
        }

        private delegate void OnCompletedHandler(bool success, string message);

        /// <summary>
        /// 任务状态
        /// </summary>
        /// <param name="sender">task</param>
        /// <param name="args">任务传递的参数</param>
        private void TaskInProgress(object sender, TaskResultArgs args)
        {
            System.Windows.Forms.Form win = Extension.Framework.GetMainWnd();
            if (win!=null&&win.InvokeRequired)
            {
                TaskInProgressHandler taskInProgress = new TaskInProgressHandler(TaskInProgress);
                // BeginInvoke is asynchronous, so the calling thread (the link's timer or serial
                // thread) is not blocked by UI work.
                win.BeginInvoke(taskInProgress, new object[] {sender, args});
                return;
            }
            // On a finish state the manager unsubscribes and drops _taskManager, so a later
            // Finished neither detaches again nor aborts the ended task.
            if (args.State != TaskFinishState.InProgress && _taskManager != null)
            {
                _taskManager.TaskInProgress -= new TaskInProgressHandler(TaskInProgress);
                _taskManager = null;
            }
            // Every report, including the final one, reaches the subclass on the UI thread
            // whenever a main window exists.
            OnTaskInProgress(sender, args);
        }

        protected abstract void OnTaskInProgress(object sender, TaskResultArgs args);
    }
}
