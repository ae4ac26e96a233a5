/*
 * Downloads one named test-result file from the device as a small state machine driven by
 * ReceivedData. BuildStartCommand builds the request and moves to WaitFileLength. The device then
 * sends a "size,checksum@" header, and the file text arrives in packages, with each complete
 * package acknowledged by "@". A later call checks the checksum and hands the bytes to listeners
 * in a DownloadTestResultArgs. All received text collects in _dataBuffer, which the steps share
 * and clear when they change, and every progress, error and result report goes out through
 * FireTaskInProgress.
 */
using System;

namespace SystemEditor.CM1000Communicator.Tasks
{
    public class DownloadTestResultTask : Task
    {
        private const string COMMAND_STRING = "!sesendresults";

        private enum TaskSteps
        {
            Idle,
            WaitFileLength,
            WaitFile,
            WaitEnd,
        }

        /// <summary>
        /// Current protocol step. ResetState puts it back to Idle, and Idle has no case of its own,
        /// so data arriving in that step is reported as an error by the default case.
        /// </summary>
        private TaskSteps _currentStep;
        private string _dataBuffer = string.Empty;
        /// <summary>
        /// Declared file length from the header; -1 means no header has been parsed yet, and
        /// BuildStartCommand restores that value before each download.
        /// </summary>
        private int _fileSize = -1;
        private string _fileName;
        private UInt32 _checkSum;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        protected override void ResetState()
        {
            _currentStep = TaskSteps.Idle;
        }

        protected override string BuildStartCommand()
        {
            // With no file name the command is empty and the step is left unchanged, so the task
            // never enters WaitFileLength.
            if (String.IsNullOrEmpty(_fileName))
            {
                return String.Empty;
            }

            _fileSize = -1;
            _dataBuffer = String.Empty;
            _currentStep = TaskSteps.WaitFileLength;
            // For a name such as "R001.dat" this yields "!sesendresults,R001.dat" followed by a
            // carriage return.
            return String.Format("{0},{1}{2}", COMMAND_STRING, _fileName, "\r");
        }

        protected override void ReceivedData(byte[] buffer)
        {
            if (buffer != null)
            {
                // Each chunk is decoded with the communicator's encoding and appended, so a header
                // or package split across several reads is put back together here.
                _dataBuffer += _dataCommunicator.Encoding.GetString(buffer);
            }

            switch( _currentStep )
            {
                case TaskSteps.WaitFileLength:

                    // A size already above zero means a header was parsed earlier in this step,
                    // which is treated as a protocol error.
                    if (_fileSize > 0)
                    {
                        FireTaskInProgress(TaskFinishState.Error);
                        break;
                    }

                    if (_dataBuffer.EndsWith("@"))
                    {
                        // Example header: "2048,51234@" gives _fileSize 2048 and _checkSum 51234
                        // and moves the task on to WaitFile.
                        string[] strs = _dataBuffer.TrimEnd('@').Split(',');
                        if (strs.Length != 2)
                        {
                            FireTaskInProgress(TaskFinishState.Error);
                            break;
                        }

                        // TryParse leaves 0 on failure, so only an explicit negative size reaches
                        // the error below.
                        Int32.TryParse(strs[0], out _fileSize);
                        _dataBuffer = String.Empty;
                        if (_fileSize < 0)
                        {
                            FireTaskInProgress(TaskFinishState.Error);
                            break;
                        }

                        UInt32.TryParse(strs[1], out _checkSum);

                        _currentStep = TaskSteps.WaitFile;
                    }
                    else if ((_dataBuffer.Length % _packageSize) != 0)
                    {
                        // The header is not complete and the text so far is not a whole number of
                        // packages, so the task waits for more data without acknowledging.
                        break;
                    }
                    
                    // Reached after a complete header, or when the text so far fills whole
                    // packages without a header end; either way listeners get 0 and the device
                    // receives "@".
                    DownloadTestResultArgs argsBegin = new DownloadTestResultArgs(TaskFinishState.InProgress);
                    argsBegin.FileSize = _fileSize;
                    argsBegin.FileName = _fileName;
                    argsBegin.FinishedPercent = 0.0;

                    FireTaskInProgress(argsBegin);
                    _dataCommunicator.Send("@");
                    break;
                case TaskSteps.WaitFile:

                    // Acknowledges only at package boundaries or on completion. With a package
                    // size of 256, 300 buffered characters get no "@" and 512 do.
                    bool external = true;
                    // Once the declared size is reached the step becomes WaitEnd, but the checksum
                    // is checked only on the next ReceivedData call.
                    if (_dataBuffer.Length >= _fileSize)
                    {
                        _currentStep = TaskSteps.WaitEnd;
                    }
                    else if ((_dataBuffer.Length % _packageSize) != 0)
                    {
                        external = false;
                    }

                    DownloadTestResultArgs argsProgress = new DownloadTestResultArgs(TaskFinishState.InProgress);
                    argsProgress.FileSize = _fileSize;
                    argsProgress.FileName = _fileName;
                    // A fraction, not a percent: 512 of 2048 characters gives 0.25.
                    argsProgress.FinishedPercent = (_dataBuffer.Length * 1.0) / _fileSize;

                    FireTaskInProgress(argsProgress);

                    if (external)
                    {
                        _dataCommunicator.Send("@");
                    }

                    break;
                case TaskSteps.WaitEnd:
                    
                    // Only the first _fileSize characters are checked and returned; anything
                    // received beyond the declared size is dropped.
                    byte[] dataBuffer = _dataCommunicator.Encoding.GetBytes(_dataBuffer.Substring(0, _fileSize));
                    // Bytes that do not add up to the header's checksum are reported as
                    // CheckSumError, as the listing does.
                    if (GetCheckSum(dataBuffer) != _checkSum)
                    {
                        FireTaskInProgress(TaskFinishState.CheckSumError);
                        break;
                    }
                    // The device is acknowledged only after the checksum matches; a CheckSumError
                    // sends no "@".
                    _dataCommunicator.Send("@");
                    DownloadTestResultArgs argsEnd = new DownloadTestResultArgs(TaskFinishState.Success);
                    argsEnd.FileSize = _fileSize;
                    argsEnd.FileName = _fileName;
                    argsEnd.FileBuffer = dataBuffer;
                    argsEnd.FinishedPercent = 1.0;

                    FireTaskInProgress(argsEnd);
                    // Cleared only on success, so after a checksum error both the buffer and the
                    // step stay as they were.
                    _dataBuffer = String.Empty;
                    break;

                default:
                    FireTaskInProgress(TaskFinishState.Error);
                    break;
            }
        }
    }

    /// <summary>
    /// Report payload for downloads. The task fills FileName and FileSize on each progress and
    /// success report it builds, but sets FileBuffer only on the Success report.
    /// </summary>
    public class DownloadTestResultArgs : TaskResultArgs
    {
        public DownloadTestResultArgs(TaskFinishState state)
            : base(state)
        {
        }

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        
        private byte[] _fileBuffer;

        public byte[] FileBuffer
        {
            get { return _fileBuffer; }
            set { _fileBuffer = value; }
        }

        private int _fileSize;

        public int FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }
    }
}
