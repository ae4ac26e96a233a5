/*
 * Serves as the base for one exchange with the device. BeginTask records the link, picks the
 * packet size and subscribes to the link's data and timeout events. It then clears stale input and
 * sends the subclass's start command. While _inProgress is true, received buffers go to
 * ReceivedData, and a link timeout is reported as the TimeOut state. Passing any state other than
 * InProgress to FireTaskInProgress clears _inProgress and calls ResetState before notifying
 * listeners. EndTask is what removes the link subscriptions; finishing through FireTaskInProgress
 * alone leaves them attached.
 */
using System;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// 任务（上传或下载或命令）
    /// </summary>
    public abstract class Task
    {
        #region 构造函数
        public Task()
        {
        }
        #endregion

        #region 变量声明区

        /// <summary>
        /// Carriage return, available to subclasses when building commands.
        /// </summary>
        protected const string COMMAND_END_FLAG = "\r";
        
        /// <summary>
        /// task任务状态方法
        /// </summary>
        private TaskInProgressHandler _taskInProgress;
        
        /// <summary>
        /// 连接方式
        /// </summary>
        protected DataCommunicator _dataCommunicator;
        
        /// <summary>
        /// 是否正在执行任务
        /// </summary>
        private bool _inProgress = false;
        
        /// <summary>
        /// 互通的数据包的大小
        /// </summary>
        protected int _packageSize = int.MaxValue;

        #endregion

        /// <summary>
        /// 任务状态
        /// </summary>
        public event TaskInProgressHandler TaskInProgress
        {
            add{ _taskInProgress += value;}
            remove{_taskInProgress -= value;}
        }

        #region 数据包处理

        /// <summary>
        /// 当有数据收到时，本方法将被执行
        /// </summary>
        /// <param name="buffer">数据</param>
        protected abstract void ReceivedData(byte[] buffer);

        /// <summary>
        /// 数据通讯收到数据
        /// </summary>
        /// <param name="sender">被调对象</param>
        /// <param name="args">数据参数</param>
        private void DataCommunicator_DataReceived(object sender, DataArgs args)
        {
            // Data arriving after a finish state, or after EndTask cleared the link, is dropped.
            if (_inProgress&&_dataCommunicator!=null)
            {
                // ReceivedData gets the whole array; args.Count is not passed on.
                ReceivedData(args.Buffer);
            }
        }

        /// <summary>
        /// 数据通讯报告超时
        /// </summary>
        /// <param name="sender">被调对象</param>
        private void DataCommunicator_TimeOutError(object sender)
        {
            // TimeOut is a finish state, so this also clears _inProgress and calls ResetState, but
            // it does not unsubscribe from the link.
            FireTaskInProgress(TaskFinishState.TimeOut);
        }

        #endregion

        #region 执行

        /// <summary>
        /// 开始任务
        /// </summary>
        internal TaskBeginState BeginTask(DataCommunicator dataCommunicator)
        {
            // The link is stored even when the method returns DisConnected.
            _dataCommunicator = dataCommunicator;
            if (!dataCommunicator.isConnected)
            {
                return TaskBeginState.DisConnected;//通讯connection没成功，需要重新connection
            }
            //上下载时串口最大数为512，USB 为int.MaxValue
            if (dataCommunicator is SerialDataCommunicator)
            {
                // A serial link bounds packets by its PackageSize, which is 512 by default.
                this._packageSize = (dataCommunicator as SerialDataCommunicator).PackageSize;
            }
            else
            {
                this._packageSize = int.MaxValue;
            }
            string command = BuildStartCommand();
            // A null or empty command returns CommandNull before any subscription or send, leaving
            // the link untouched.
            if (string.IsNullOrEmpty(command))
            {
                return TaskBeginState.CommandNull;
            }
            // The flag is set before subscribing and sending, so a reply that arrives right after
            // Send is accepted.
            _inProgress = true;
            dataCommunicator.TimeOutError += new TimeOutErrorHandler(DataCommunicator_TimeOutError);
            dataCommunicator.DataReceived += new DataReceivedHandler(DataCommunicator_DataReceived);
            //清空上次传输时留下的数据
            dataCommunicator.ClearBuffer();
            // Send also starts the timeout countdown for the reply.
            dataCommunicator.Send(command);
            return TaskBeginState.Success;
        }

        /// <summary>
        /// 构建开始指令
        /// </summary>
        /// <returns>开始指令</returns>
        protected abstract string BuildStartCommand();

        //结束任务
        internal void EndTask()
        {
            if (_dataCommunicator != null)
            {
                // Removing with new delegate instances works because delegates compare equal by
                // target and method.
                _dataCommunicator.TimeOutError -= new TimeOutErrorHandler(DataCommunicator_TimeOutError);
                _dataCommunicator.DataReceived -= new DataReceivedHandler(DataCommunicator_DataReceived);
                _dataCommunicator = null;
            }
        }

        //强制结束任务
        internal virtual void AbortTask()
        {
            // The Aborted notification is raised while the link is still attached, and only then
            // is the link detached.
            FireTaskInProgress(TaskFinishState.Aborted);
            EndTask();
        }

        //设置成员变量并出发任务状态
        internal void FireTaskInProgress(TaskFinishState state)
        {
            TaskResultArgs args = new TaskResultArgs(state);
            FireTaskInProgress(args);
        }
        internal void FireTaskInProgress(TaskResultArgs args)
        {
            // With no listener nothing changes: _inProgress stays set and ResetState is not
            // called, even for a finish state.
            if (_taskInProgress != null)
            {
                if (args.State != TaskFinishState.InProgress)
                {
                    _inProgress = false;
                    ResetState();
                }
                _taskInProgress(this, args);
            }
        }
        /// <summary>
        /// 重置状态
        /// </summary>
        protected abstract void ResetState();
        #endregion

        /// <summary>
        /// 计算检验位
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        protected static UInt32 GetCheckSum(byte[] data)
        {
            // Sums every byte into 32 bits and keeps the low 16: 300 bytes of 0xFF sum to 76500,
            // which is 0x12AD4, and the mask leaves 0x2AD4, which is 10964.
            UInt32 checkSum = 0;
            int count = data.Length;
            for (long i = 0; i < count; i++)
            {
                checkSum += data[i];
            }
            checkSum &= 0xFFFF;

            return checkSum;
        }
    }
}
