/*
 * Acts as the front object for one serial link, one TaskManager built around that link, and at
 * most one active transfer. It starts a download or upload manager on request and warns instead of
 * starting while another transfer is active. When the transfer reports it has finished, it
 * disconnects the port and clears the slot. The constructor creates the serial communicator with a
 * 10-second timeout and hands it to the TaskManager, so both kinds of transfer share the same port
 * object. _current is set when a manager is created and cleared either at once, if that manager
 * reports IsClosed, or later in TransferFinished.
 */
namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// 通讯器，包含了主要的功能，为对象的门户
    /// </summary>
    public class Communicator
    {
        private TaskManager _taskManager;
        /// <summary>
        /// The transfer in progress, or null when idle; while it is non-null, both ImportFromDevice
        /// and ExportToDevice show a warning and return without starting anything.
        /// </summary>
        private TransferManager _current;
        private SerialDataCommunicator _dataCommunicator; //用于通讯
        private ISettings _settings;   //配置管理对象

        public Communicator(ISettings settings)
        {
            _settings = settings;
            // 初始化串口设置
            _dataCommunicator = new SerialDataCommunicator();
            
            //设置timeout为10秒
            _dataCommunicator.TimeOut = 10000;
            _taskManager = new TaskManager(_dataCommunicator);
       
        }

        /// <summary>
        /// 关闭连接
        /// </summary>
        public void Close()
        {
            if (_dataCommunicator.isConnected)
            {
                _dataCommunicator.DisConnect();
            }
        }

        /// <summary>
        /// 从CM1000上下载数据
        /// </summary>
        public void ImportFromDevice()
        {
            if (_current != null)
            {
                System.Windows.Forms.MessageBox.Show(Extension.Framework.GetMainWnd(),
                    Properties.Resources.AnotherTaskInProgress, Properties.Resources.CM1000Communicator,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // IsClosed is checked straight after construction; when it is true the manager is
            // dropped before the handler is attached, so the communicator is idle again for the
            // next request.
            _current = new DownloadManager(_taskManager, _dataCommunicator, _settings);
            //用户可能点了取消
            if (_current.IsClosed) { _current = null; return; }
            //任务完成时触发
            _current.TransferFinished += new TransferFinishedHandler(TransferFinished);
        }

        /// <summary>
        /// 上传数据到CM1000
        /// </summary>
        public void ExportToDevice()
        {
            if (_current != null)
            {
                System.Windows.Forms.MessageBox.Show(Extension.Framework.GetMainWnd(),
                    Properties.Resources.AnotherTaskInProgress, Properties.Resources.CM1000Communicator,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return;
            }

            // Same pattern as the import path: a manager that closed itself during construction is
            // discarded before subscribing.
            _current = new UploadManager(_taskManager, _dataCommunicator, _settings);
            //用户可能点了取消
            if (_current.IsClosed) { _current = null; return; }            
            //Task里任务完成时触发
            _current.TransferFinished += new TransferFinishedHandler(TransferFinished);
        }

        /// <summary>
        /// 任务完成，释放资源
        /// </summary>
        private void TransferFinished()
        {
            //断开连接
            this.Close();
            // Close runs first and only disconnects when the link reports connected, so repeated
            // finish notifications do nothing harmful here; the null check covers a second
            // notification after the slot was already cleared.
            if (_current != null)
            {
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method, so the old manager keeps no reference back to this object.
                _current.TransferFinished -= new TransferFinishedHandler(TransferFinished);
                _current = null;
            }
        }
    }
}
