/*
 * Sends a system file to the device in packages. BuildStartCommand announces the name, size,
 * checksum and date of the bytes set in DataBuffer. Each reply ending in "@" then asks for the
 * next package, which ReceivedData sends while advancing _upLoadedSize and reporting progress.
 * Once every byte has been sent, a reply ending in neither "@" nor "?#" counts as success, and any
 * other reply is an error. DataBuffer and FileName must be set before the command is built.
 */
using System;
using System.IO;

namespace SystemEditor.CM1000Communicator.Tasks
{
    public class UploadSystemFileTask : Task
    {
        private const string COMMAND_STRING = "!segetsystemfile";

        private byte[] _dataBuffer;
        private DateTime _date = DateTime.Today;
        private int _fileSize;
        /// <summary>
        /// Number of bytes already handed to the communicator; ResetState sets it back to 0.
        /// </summary>
        private int _upLoadedSize;
        private string _fileName;

        public byte[] DataBuffer
        {
            get { return _dataBuffer; }
            // Setting the data also sets _fileSize to its length, so the value must not be null.
            set
            {
                _dataBuffer = value;
                _fileSize = _dataBuffer.Length;
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        protected override void ResetState()
        {
            _upLoadedSize = 0;
        }

        protected override string BuildStartCommand()
        {
            // An empty command is returned when the name is missing or there is no data.
            if (String.IsNullOrEmpty(_fileName))
            {
                return String.Empty;
            }

            if (_fileSize <= 0)
            {
                return String.Empty;
            }

            UInt32 checkSum = GetCheckSum(_dataBuffer);
            string date = _date.ToString("yyyy-MM-dd");
            string fileName = _fileName;
            // 结果文件大小。
            // 结果文件校验和。
            // 结果文件创建日期。且文件名不超过16个字节。
            if (_fileName.Length > 16)
            {
                // Names longer than 16 characters are shortened but keep their extension.
                // "MeasurementSystemFile.sys" has the extension ".sys", so the base is cut to 12
                // characters, giving "MeasurementS.sys".
                string extName = Path.GetExtension(_fileName);
                fileName = Path.GetFileNameWithoutExtension(_fileName).Substring(0,16-extName.Length).Trim() + extName;
            }
            // The fields are comma-separated: command, name, size, checksum, then the date as
            // year-month-day, followed by a carriage return.
            return String.Format("{0},{1},{2},{3},{4}{5}", COMMAND_STRING, fileName, _fileSize, checkSum,date, "\r");
        }

        protected override void ReceivedData(byte[] buffer)
        {
            string str = _dataCommunicator.Encoding.GetString(buffer);
            UploadSystemFileArgs args;
            if (str.EndsWith("@"))
            {
                args = new UploadSystemFileArgs(TaskFinishState.InProgress);
                // Progress is worked out before the counter moves, so it reports the share that
                // had been sent before this package.
                args.FinishedPercent = _upLoadedSize * 1.0 / _fileSize;
                args.FileSize = _fileSize;
                args.FileName = _fileName;

                // With a package size of 256 and 1000 bytes, successive "@" replies send from
                // offsets 0, 256, 512 and 768 and report 0, 0.256, 0.512 and 0.768; the last step
                // sets the counter to 1000.
                if (_packageSize > 0)
                {
                    _dataCommunicator.Send(_dataBuffer, _upLoadedSize, _packageSize);

                    int toEnd = _fileSize - _upLoadedSize;
                    if (toEnd > _packageSize)
                    {
                        _upLoadedSize += _packageSize;
                    }
                    else
                    {
                        _upLoadedSize = _fileSize;
                    }
                }
                else
                {
                    // A package size of 0 or less sends the whole file at once.
                    _dataCommunicator.Send(_dataBuffer);
                    _upLoadedSize = _fileSize;
                }

                FireTaskInProgress(args);
                return;
            }
            else if (!str.EndsWith("?#") && _upLoadedSize == _fileSize)
            {
                // This success path clears the data, so DataBuffer must be set again before the
                // task can run another upload.
                _upLoadedSize = 0;
                _dataBuffer = null;
                args = new UploadSystemFileArgs(TaskFinishState.Success);
                args.FinishedPercent = 1.0;
                args.FileName = _fileName;
                args.FileSize = _fileSize;
                FireTaskInProgress(args);
                return;
            }

            // Reached on a "?#" reply, or on any reply without "@" that comes before all bytes
            // were sent.
            FireTaskInProgress(TaskFinishState.Error);
        }
    }

    public class UploadSystemFileArgs : TaskResultArgs
    {
        public UploadSystemFileArgs(TaskFinishState state)
            : base(state)
        {
        }

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        private int _fileSize;
        public int FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }
    }
}
