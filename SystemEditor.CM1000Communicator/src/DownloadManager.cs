/*
 * Imports test results from a device over a serial link into the workspace's Test Results folder,
 * as a two-step state machine driven by task callbacks. The constructor starts the listing step
 * while a connect dialog is shown. When the list arrives, a dialog lets the user pick files and a
 * target folder. Each chosen file is then downloaded by its own task: every successful callback
 * saves the file, advances _fileIndex and starts the next task until all are done.
 * PrepareBeginTask builds the task for the current step, and OnTaskInProgress routes results,
 * progress and failures back through the same shared fields.
 */
namespace SystemEditor.CM1000Communicator
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using SystemEditor.FileService;
    using SystemEditor.Controls;
    using SystemEditor.CM1000Communicator.Tasks;
    using SystemEditor.CM1000Communicator.Properties;

    public class DownloadManager : TransferManager
    {
        /// <summary>
        /// Kept together with _dataCommunicator so later steps and retries can start further tasks
        /// with the same pair the constructor used.
        /// </summary>
        private TaskManager _taskManager;
        private SerialDataCommunicator _dataCommunicator;

        /// <summary>
        /// Names picked in the import dialog, in download order; _fileCount holds its length, fixed
        /// when downloading starts.
        /// </summary>
        private List<string> _downloadFileList;
        private string _folderName;
        private string _importRootFolder;
        /// <summary>
        /// Zero-based position of the file being downloaded; it is raised after each successful
        /// download, so during a transfer it also counts the files already finished.
        /// </summary>
        private int _fileIndex;
        private int _fileCount;

        /// <summary>
        /// Set by CloseDialog and checked only when a download succeeds, so a close request takes
        /// effect between files rather than mid-transfer.
        /// </summary>
        private bool _onClosing;
        /// <summary>
        /// Set when any file fails to save; the remaining files are still downloaded and the error
        /// is reported only after the last one.
        /// </summary>
        private bool _saveFailed;
        /// <summary>
        /// Shown while listing; created lazily by ShowWindow and set back to null once the listing
        /// succeeds or the connection fails.
        /// </summary>
        private ConnectDevice _connectDialog;

        /// <summary>
        /// Idle is never assigned here; the manager starts in ListingTestResult and moves to
        /// DownloadingTestResult only after the user confirms the import dialog.
        /// </summary>
        private enum Steps
        {
            Idle,
            ListingTestResult,
            DownloadingTestResult,
        }
        private Steps _currentStep;

        public DownloadManager( TaskManager taskManager, SerialDataCommunicator dataCommunicator, ISettings settings )
            : base( settings )
        {
            InitImportFolder();

            Progress.Title = Resources.Importing;
            _currentStep = Steps.ListingTestResult;
            _taskManager = taskManager;
            _dataCommunicator = dataCommunicator;
            // Only the first start's result is checked here; a false return is recorded in
            // TaskBeginError.
            if ( ! BeginTask( taskManager, dataCommunicator ) )
            {
                TaskBeginError = true;
            }
        }

        private void InitImportFolder()
        {
            // Workspace setting joined with "Test Results"; used as the parent when proposing a
            // new folder name for the import.
            _importRootFolder = Extension.Framework.GetSetting( "WorkspacePath" );
            _importRootFolder = System.IO.Path.Combine( _importRootFolder, "Test Results" );
        }

        protected override void ShowWindow()
        {
            // During listing the connect dialog replaces the base progress window, and the same
            // dialog instance is reused if ShowWindow runs again before it is closed.
            if ( _currentStep == Steps.ListingTestResult )
            {
                if ( _connectDialog == null )
                {
                    _connectDialog = new ConnectDevice();
                }
                _connectDialog.Show( Progress.Owner );
            }
            else
            {
                base.ShowWindow();
            }
        }

        protected override Task PrepareBeginTask()
        {
            Task task = null;
            switch ( _currentStep )
            {
            case Steps.ListingTestResult:
                task = new ListTestResultTask();
                break;
            case Steps.DownloadingTestResult:
                Progress.Cancelable = true;
                task = new DownloadTestResultTask();
                DownloadTestResultTask downloadTask = task as DownloadTestResultTask;
                // An index outside the list yields a null task instead of an exception. The text
                // shows the converted name and a 1-based position: index 0 of 3 files reads as 1
                // of 3.
                if ( _fileIndex < _downloadFileList.Count && _fileIndex >= 0 )
                {
                    downloadTask.FileName = _downloadFileList[_fileIndex];
                    Progress.Text = String.Format( Resources.ImportingInfo, ConvertFileName( downloadTask.FileName ), _fileIndex + 1, _fileCount );
                }
                else
                {
                    return null;
                }
                break;
            }
            return task;
        }

        /// <summary>
        /// Single callback for both tasks: Success is told apart by the args type, InProgress only
        /// updates download progress, and every other state counts as a failure of the current
        /// step.
        /// </summary>
        protected override void OnTaskInProgress( object sender, TaskResultArgs args )
        {
            if ( args.State == TaskFinishState.Success )
            {
                if ( args is ListTestResultArgs )
                {
                    if ( _connectDialog != null )
                    {
                        _connectDialog.InvokeClose();
                        _connectDialog = null;
                    }

                    ListTestResultArgs listArgs = args as ListTestResultArgs;
                    List<TestResultInfo> testResultInfoList = listArgs.TestResultInfoList;
                    // A missing or empty list ends the import as a success with the no-result
                    // message, without showing the picker.
                    if ( testResultInfoList == null || testResultInfoList.Count == 0 )
                    {
                        Progress.Title = Resources.Completed;
                        OnCompleted( true, Resources.NoTestResult );
                        return;
                    }

                    ImportFromDevieceDialog dialog =
                        new ImportFromDevieceDialog( testResultInfoList );
                    dialog.DefaultFolderName = LocalFileSystem.GetNewFolderName( _importRootFolder, Resources.NewImportFolder );
                    DialogResult ret = dialog.ShowDialog();
                    // Any result other than OK closes at once; nothing has been downloaded yet.
                    if ( ret != DialogResult.OK )
                    {
                        ImmediateClose();
                    }
                    else
                    {
                        _folderName = dialog.FolderName;
                        _downloadFileList = dialog.DownloadFileList;
                        if ( _downloadFileList != null && _downloadFileList.Count > 0 )
                        {
                            Progress.Percent = 0;
                            _fileIndex = 0;
                            _saveFailed = false;
                            _fileCount = _downloadFileList.Count;
                            // The step is changed first because PrepareBeginTask switches on it to
                            // build a download task for index 0.
                            _currentStep = Steps.DownloadingTestResult;
                            BeginTask( _taskManager, _dataCommunicator );
                        }
                        else
                        {
                            Progress.Title = Resources.Completed;
                            OnCompleted( true, Resources.NoTestResult );
                        }
                    }
                    return;
                }
                else if ( args is DownloadTestResultArgs )
                {
                    // A pending close request stops here, before this file is saved or the next
                    // one is started.
                    if ( _onClosing )
                    {
                        ImmediateClose();
                        return;
                    }

                    DownloadTestResultArgs downloadArgs = args as DownloadTestResultArgs;
                    // Advancing before saving keeps the progress formula right: with 4 files,
                    // after the second download _fileIndex is 2, so the next file's progress
                    // starts at 2/4.
                    _fileIndex++;
                    SaveDownloadedTestResult( downloadArgs.FileName, downloadArgs.FileBuffer, downloadArgs.FileSize );

                    // More files remain, so the next task is started; the save outcome is only
                    // reported after the last file.
                    if ( _fileIndex < _fileCount )
                    {
                        BeginTask( _taskManager, _dataCommunicator );
                        return;
                    }
                    else if ( _saveFailed )
                    {
                        Progress.Title = Resources.Error;
                        OnCompleted( false, Resources.ImportError );
                    }
                    else
                    {
                        Progress.Title = Resources.Completed;
                        OnCompleted( true, Resources.ImportCompleted );
                    }
                    return;
                }
            }
            else if ( args.State == TaskFinishState.InProgress )
            {
                if ( args is DownloadTestResultArgs )
                {
                    // FinishedPercent is the fraction of the current file, as Progress.Percent
                    // takes it; with 4 files, index 1 and 0.5 this gives (1 + 0.5) / 4 = 0.375.
                    Progress.Percent = ( _fileIndex + args.FinishedPercent ) / _fileCount;
                    return;
                }
            }
            else
            {
                // Failures while listing go to ConnectFailed, which offers a retry. Failures while
                // downloading end the whole import with a message chosen by the state, and any
                // other step falls back to the generic import error.
                string info = String.Empty;
                switch ( _currentStep )
                {
                case Steps.ListingTestResult:
                    ConnectFailed();
                    return;
                case Steps.DownloadingTestResult:
                    if ( args.State == TaskFinishState.TimeOut )
                    {
                        info = Resources.ImportTimeOut;
                    }
                    else if ( args.State == TaskFinishState.CheckSumError )
                    {
                        info = Resources.ImportCheckSumError;
                    }
                    else
                    {
                        info = Resources.ImportError;
                    }
                    break;
                default:
                    info = Resources.ImportError;
                    break;
                }
                Progress.Title = Resources.Error;
                OnCompleted( false, info );
            }
        }

        /// <summary>
        /// Closes the connect dialog and asks the user to retry or cancel; Retry starts another
        /// task while _currentStep is still ListingTestResult, so the listing is repeated.
        /// </summary>
        private void ConnectFailed()
        {
            if ( _connectDialog != null )
            {
                _connectDialog.InvokeClose();
                _connectDialog = null;
            }

            MsgBoxResult result = MsgBox.Show( Extension.Framework.GetMainWnd(),
                Resources.ConnectFailed, Resources.CM1000Communicator,
                MsgBoxButtons.RetryCancel, MsgBoxIcon.Error, 1, 510 );
            if ( result == MsgBoxResult.Retry )
            {
                BeginTask( _taskManager, _dataCommunicator );
            }
            else
            {
                ImmediateClose();
            }
        }
        #region CloseDialog

        /// <summary>
        /// Does not close directly: it records the request and returns false, leaving the download
        /// callback to call ImmediateClose after the current file finishes.
        /// </summary>
        protected override bool CloseDialog()
        {
            _onClosing = true;
            return false;
        }

        #endregion

        /// <summary>
        /// Replaces the third-from-last character with T, e.g. "DATA.RES" (length 8, prefix 5)
        /// becomes "DATA.TES". Names shorter than three characters make Substring throw.
        /// </summary>
        private string ConvertFileName( string name )
        {
            int prefix = name.Length - 3;
            return name.Substring( 0, prefix ) + "T" + name.Substring( prefix + 1 );
        }

        /// <summary>
        /// Both paths are made absolute and the folder gets exactly one trailing separator, so
        /// "C:\a" accepts "C:\a\b.txt" but not "C:\ab.txt". The match ignores case, and the folder
        /// itself is rejected because it is not longer than the prefix.
        /// </summary>
        private static bool IsPathUnderFolder( string folder, string path )
        {
            string fullFolder = System.IO.Path.GetFullPath( folder ).TrimEnd( System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar )
                + System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath( path );
            return fullPath.Length > fullFolder.Length
                && fullPath.StartsWith( fullFolder, StringComparison.OrdinalIgnoreCase );
        }

        private void SaveDownloadedTestResult( string fileName, byte[] buffer, int fileSize )
        {
            // Saved under the converted name, the same one the progress text shows.
            fileName = ConvertFileName( fileName );

            // Rebuilt from the setting the same way as InitImportFolder; an empty _folderName
            // saves straight into Test Results.
            string root = Extension.Framework.GetSetting( "WorkspacePath" );
            root = System.IO.Path.Combine( root, "Test Results" );

            string saveFolder = root;
            if ( ! string.IsNullOrEmpty( _folderName ) )
            {
                saveFolder = System.IO.Path.Combine( saveFolder, _folderName );
            }
            string filePath = System.IO.Path.Combine( saveFolder, fileName );

            try
            {
                // A downloaded name that resolves outside the save folder, for example one
                // containing "..", is not written.
                if ( ! IsPathUnderFolder( saveFolder, filePath ) )
                {
                    return;
                }
                if ( ! System.IO.Directory.Exists( saveFolder ) )
                {
                    System.IO.Directory.CreateDirectory( saveFolder );
                }
                // An existing file of the same name is replaced.
                if ( System.IO.File.Exists( filePath ) )
                {
                    System.IO.File.Delete( filePath );
                }
            }
            catch ( Exception )
            {
                // Any failure to prepare the folder skips this file; the import carries on and
                // ends with an error.
                _saveFailed = true;
                return;
            }

            // The writer is closed in finally even when decoding or writing fails.
            System.IO.TextWriter textWriter = null;
            try
            {
                textWriter = System.IO.File.CreateText( filePath );
                // The whole buffer is decoded with the serial communicator's encoding and written
                // as text.
                string testResult = _dataCommunicator.Encoding.GetString( buffer );
                textWriter.Write( testResult );
                // The framework is told about the file only after a successful write.
                Extension.Framework.OnFileChanged();
            }
            catch ( Exception )
            {
                _saveFailed = true;
            }
            finally
            {
                if ( textWriter != null )
                {
                    textWriter.Close();
                }
            }
        }
    }
}
