/*
 * Drives the export of a system file from the local disk to the device. The constructor sets up
 * the progress window and starts a task straight away. PrepareBeginTask asks the user for a file,
 * checks its first four bytes and wraps the cached bytes in an UploadSystemFileTask. Until the
 * first progress report a connect dialog is shown; that report closes it and shows the progress
 * window. An error during the connect phase becomes a connection failure the user may retry, and
 * completion or failure is reported through the base OnCompleted.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SystemEditor.Controls;
using SystemEditor.CM1000Communicator.Properties;
using SystemEditor.CM1000Communicator.Tasks;

namespace SystemEditor.CM1000Communicator
{
    public class UploadManager : TransferManager
    {
        private TaskManager _taskManager;
        private SerialDataCommunicator _dataCommunicator;
        private ConnectDevice _connectDialog;

        private byte[] _buffer;
        private string _fileName;

        public UploadManager(TaskManager taskManager, SerialDataCommunicator dataCommunicator, ISettings settings)
            : base(settings)
        {
            Progress.Title = Resources.Exporting;
            Progress.Cancelable = false;
            _taskManager = taskManager;
            _dataCommunicator = dataCommunicator;
            // A false result only sets TaskBeginError; the constructor does not throw.
            bool result = BeginTask(taskManager, dataCommunicator);
            if (!result)
            {
                TaskBeginError = true;
            }
        }

        protected override void ShowWindow()
        {
            // The connect dialog is created lazily and reused until a progress report or a failure
            // clears it.
            if (_connectDialog == null)
            {
                _connectDialog = new ConnectDevice();
            }
            _connectDialog.Show(Progress.Owner);
        }

        protected override Task PrepareBeginTask()
        {
            // Both values are cached, so once they are set, later calls skip the file dialog and
            // build the task from the same file.
            if (_fileName == null
                || _buffer == null)
            {
                // 打开一个对话框，选择导出的文件。
                ExportToDeviceDialog dialog = new ExportToDeviceDialog();
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the file dialog closes the manager and returns no task.
                    ImmediateClose();
                    return null;
                }

                // 选择的文件。
                string file = dialog.FileName;
                _fileName = Path.GetFileName(file);

                // 缓存文件。
                // 并判断文件是否正确。
                try
                {
                    _buffer = File.ReadAllBytes(file);
                    // The file must be at least four bytes long and start with exactly the four
                    // bytes checked here; anything else is rejected with FileError.
                    if (_buffer == null
                        || _buffer.Length < 4
                        || _buffer[0] != 0x00
                        || _buffer[1] != 0x16
                        || _buffer[2] != 0x01
                        || _buffer[3] != 0x00)
                    {
                        MessageBox.Show(Resources.FileError, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                }
                catch (Exception)
                {
                    // Any exception while reading, such as a missing or locked file, is shown as
                    // OpenFileError and no task is returned.
                    MessageBox.Show(Resources.OpenFileError, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            // 开始任务。
            UploadSystemFileTask task = new UploadSystemFileTask();
            task.FileName = _fileName;
            task.DataBuffer = _buffer;
            Progress.Text = _fileName;

            return task;
        }

        protected override void OnTaskInProgress(object sender, TaskResultArgs args)
        {

            switch (args.State)
            {
                case TaskFinishState.Success:
                    // Success reports carrying any other args type are ignored.
                    if (args is UploadSystemFileArgs)
                    {
                        Progress.Title = Resources.Completed;
                        base.OnCompleted(true, Resources.ExportSuccessfully);

                    }
                    break;
                case TaskFinishState.InProgress:
                    // 进度，关闭对话框。设置进度。
                    Progress.Percent = args.FinishedPercent;
                    // Only the first progress report finds the dialog still open. That report
                    // closes it and shows the base progress window in its place, so later reports
                    // just update the percent.
                    if (_connectDialog != null)
                    {
                        _connectDialog.InvokeClose();
                        _connectDialog = null;
                        base.ShowWindow();
                    }
                    break;
                default:
                    // 出错。关闭对话框。
                    if (_connectDialog != null)
                    {
                        // An error while the connect dialog is still open, that is, before any
                        // progress report, is handled as a failed connection rather than a failed
                        // export.
                        ConnectFailed();
                    }
                    else
                    {
                        Progress.Title = Resources.Error;
                        base.OnCompleted(false, Resources.ExportFailed);
                    }
                    break;
            }
        }

        private void ConnectFailed()
        {
            if (_connectDialog != null)
            {
                _connectDialog.InvokeClose();
                _connectDialog = null;
            }
            
            // Yes starts the task again with the same task manager and communicator; No closes the
            // manager.
            MsgBoxResult ret = MsgBox.Show(Extension.Framework.GetMainWnd(), Resources.ConnectFailed, Resources.CM1000Communicator, MsgBoxButtons.YesNo, MsgBoxIcon.Hand);
            if (ret == MsgBoxResult.Yes)
            {
                BeginTask(_taskManager, _dataCommunicator);
            }
            else
            {
                ImmediateClose();
            }

        }
    }
}
