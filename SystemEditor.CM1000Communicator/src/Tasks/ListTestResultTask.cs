/*
 * Fetches the device's directory of stored test results and turns it into a list of TestResultInfo
 * entries. After the request, ReceivedData moves through three steps. WaitDataLength reads a
 * "size,checksum@" header, WaitData collects the listing, and WaitEnd expects a trailing "#",
 * checks the checksum and parses the lines. The steps share the text gathered in _dataBuffer and
 * report through FireTaskInProgress with ListTestResultArgs. A declared size of 0 finishes at once
 * with an empty list.
 */
using System;
using System.Collections.Generic;

namespace SystemEditor.CM1000Communicator.Tasks
{
    /// <summary>
    /// The list is created along with the args and is filled only on the final Success report.
    /// </summary>
    public class ListTestResultArgs : TaskResultArgs
    {
        public ListTestResultArgs(TaskFinishState state)
            : base(state)
        {
        }

        private List<TestResultInfo> _testResultInfoList = new List<TestResultInfo>();
        public List<TestResultInfo> TestResultInfoList
        {
            get { return _testResultInfoList; }
        }
    }

    public class ListTestResultTask : Task
    {
        private const string COMMAND_STRING = "!sesendresultsdirectory";

        private enum TaskSteps
        {
            Idle,
            WaitDataLength,
            WaitData,
            WaitEnd,
        }

        private TaskSteps _currentStep;
        private string _dataBuffer = String.Empty;
        //读命令的信息长度
        private int _dataSize = -1;
        /// <summary>
        /// Position just after the "@" that ends the header; text from there on is kept as the
        /// start of the listing.
        /// </summary>
        private int _offset;
        //是校验和
        private UInt32 _checkSum;

        protected override void ResetState()
        {
            _currentStep = TaskSteps.Idle;
        }

        protected override string BuildStartCommand()
        {
            _dataSize = -1;
            _dataBuffer = String.Empty;
            _currentStep = TaskSteps.WaitDataLength;
            // The request carries no arguments: just the command name and a carriage return.
            return String.Format("{0}{1}", COMMAND_STRING, "\r");
        }

        protected override void ReceivedData(byte[] buffer)
        {
            if (buffer != null)
            {
                _dataBuffer += _dataCommunicator.Encoding.GetString(buffer);
            }

            switch (_currentStep)
            {
                //wait for "size,checksum" terminated by @
                case TaskSteps.WaitDataLength:
                    // The header may arrive in the same read as the first listing characters, so
                    // the code searches for the "@" instead of requiring it at the end.
                    int index = _dataBuffer.IndexOf("@");
                    if (index != -1)
                    {
                        //get the bit prior to @
                        //first part is data size, second part is checksum
                        string[] strs = _dataBuffer.Substring(0, index).Split(',');
                        if (strs.Length != 2)
                        {
                            FireTaskInProgress(TaskFinishState.Error);
                            break;
                        }

                        // TryParse leaves 0 on failure, so an unreadable size is handled like an
                        // empty directory by the branch below.
                        Int32.TryParse(strs[0], out _dataSize);
                        if (_dataSize < 0)
                        {
                            FireTaskInProgress(TaskFinishState.Error);
                            break;
                        }

                        if (_dataSize == 0)
                        {
                            // Size 0: the task acknowledges, reports Success with an empty list
                            // and stays in this step; no checksum is read.
                            _dataCommunicator.Send("@");

                            ListTestResultArgs args = new ListTestResultArgs(TaskFinishState.Success);
                            FireTaskInProgress(args);
                            break;
                        }

                        // Example: "96,7021@ab" gives _dataSize 96, _checkSum 7021 and _offset 8,
                        // and leaves "ab" in the buffer as the first listing characters.
                        UInt32.TryParse(strs[1], out _checkSum);
                        _offset = index + 1;
                        _dataBuffer = _dataBuffer.Substring(_offset);

                        _currentStep = TaskSteps.WaitData;
                    }

                    // Sent on every call in this step, whether the header is still incomplete or
                    // has just been parsed.
                    _dataCommunicator.Send("@");
                    break;

                case TaskSteps.WaitData:

                    // external is never set to false here, so every call in this step acknowledges
                    // the device.
                    bool external = true;
                    ListTestResultArgs argsProgress = new ListTestResultArgs(TaskFinishState.InProgress);
                    // Reaching the declared size reports 1.0 and moves to WaitEnd; otherwise, for
                    // example, 48 of 96 characters reports 0.5.
                    if (_dataBuffer.Length >= _dataSize)
                    {
                        argsProgress.FinishedPercent = 1.0;
                        _currentStep = TaskSteps.WaitEnd;
                    }
                    else
                    {
                        argsProgress.FinishedPercent = (_dataBuffer.Length * 1.0) / _dataSize;
                    }

                    FireTaskInProgress(argsProgress);

                    if (external)
                    {
                        _dataCommunicator.Send("@");
                    }

                    break;
                case TaskSteps.WaitEnd:

                    // The final read must end with "#"; without it the listing is rejected and the
                    // buffer is kept.
                    if (!_dataBuffer.EndsWith("#"))
                    {
                        FireTaskInProgress(TaskFinishState.Error);
                        break;
                    }

                    // TrimEnd removes every trailing "#", and then only the declared number of
                    // characters is kept, checksummed and parsed.
                    string dataBuffer = _dataBuffer.TrimEnd('#').Substring(0, _dataSize);
                    var dataBytes = _dataCommunicator.Encoding.GetBytes(dataBuffer);
                    UInt32 checkSum = GetCheckSum(dataBytes);
                    if (checkSum != _checkSum)
                    {
                        FireTaskInProgress(TaskFinishState.CheckSumError);
                        break;
                    }

                    ListTestResultArgs argsFinished = new ListTestResultArgs(TaskFinishState.Success);
                    argsFinished.FinishedPercent = 1.0;

                    // Entries are separated by carriage returns. Each entry must have exactly four
                    // comma-separated fields (serial number, name, date and time), and any other
                    // line, such as an empty one after a final carriage return, is skipped.
                    var lines = dataBuffer.Split('\r');
                    foreach (var item in lines)
                    {

                        var strsItem = item.Split(',');
                        if (strsItem.Length == 4)
                        {
                            string serialNumber = strsItem[0];
                            string name = strsItem[1];
                            string date = strsItem[2];
                            string time = strsItem[3];
                            DateTime dt;
                            DateTime tm;
                            // A date or time that fails to parse leaves DateTime.MinValue, so the
                            // entry is still added, with year 1, January 1 or midnight in that
                            // part.
                            DateTime.TryParse(date, out dt);
                            DateTime.TryParse(time, out tm);

                            // The calendar part comes from the date field and the clock part from
                            // the time field; seconds are the finest unit kept.
                            DateTime dateTime = new DateTime(dt.Year, dt.Month, dt.Day, tm.Hour, tm.Minute, tm.Second);
                            TestResultInfo info = new TestResultInfo(serialNumber, name, dateTime);
                            argsFinished.TestResultInfoList.Add(info);
                        }


                    }

                    // Cleared only on success; after an error or a checksum mismatch the buffer
                    // and the step remain.
                    _dataBuffer = String.Empty;
                    FireTaskInProgress(argsFinished);
                    break;

                default:
                    FireTaskInProgress(TaskFinishState.Error);
                    break;
            }

        }


    }

}
