/*
 * Defines an abstract link that sends bytes, raises DataReceived when a subclass reports incoming
 * data, and raises TimeOutError when no send or delivery happens within TimeOut milliseconds.
 * Strings are converted with Encoding, ASCII by default, both for outgoing commands and for
 * incoming text. One timer is restarted around each send and on each delivery, so the timeout
 * measures silence since the last activity; a TimeOut of zero or less disables it. Subclasses
 * implement SendingData and ClearBuffer and call FireDataReceived. Connect and DisConnect here
 * only flip the connected flag.
 */
using System.Text;
using System.Timers;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// CM1000与task数据传送类型
    /// </summary>
    public abstract class DataCommunicator
    {
        #region 构造函数
        public DataCommunicator()
        {
            // Setting Enabled and then calling Stop leaves the timer idle; it only starts counting
            // when ResetTimer runs.
            _timer = new System.Timers.Timer();
            _timer.Enabled = true;
            _timer.Stop();
            _timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);

            _encoding = new ASCIIEncoding(); //默认编码为ASCII
        }
        #endregion

        #region 变量声明区
        /// <summary>
        /// 数据到来后，数据通讯可能调用的方法
        /// </summary>
        private DataReceivedHandler _dataReceived;

        /// <summary>
        /// 当数据通讯失败时，数据通讯可能调用的方法
        /// </summary>
        private TimeOutErrorHandler _timeOutError;

        /// <summary>
        /// 计算数据传送时间
        /// </summary>
        private System.Timers.Timer _timer;

        /// <summary>
        /// 时间
        /// </summary>
        private double _timeOut;

        /// <summary>
        /// Used by both Send(string) and FireDataReceived(string); replacing it changes how
        /// commands and received text are converted to bytes.
        /// </summary>
        private Encoding _encoding;

        /// <summary>
        /// 是否连接中
        /// </summary>
        protected bool _isConnected = false;

        #endregion

        /// <summary>
        /// 启动数据发送
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">偏移量</param>
        /// <param name="count">数量</param>
        /// <returns>启动是否成功</returns>
        protected abstract bool SendingData(byte[] buffer, int offset, int count);

        /// <summary>
        /// 清空上次传输时发送完遗留的数据
        /// </summary>
        internal abstract void ClearBuffer();

        /// <summary>
        /// 当数据来到时触发
        /// </summary>
        internal event DataReceivedHandler DataReceived
        {
            add{_dataReceived+=value;}
            remove{_dataReceived-=value;}
        }

        /// <summary>
        /// 当timeout时触发
        /// </summary>
        internal event TimeOutErrorHandler TimeOutError
        {
            add { _timeOutError += value; }
            remove { _timeOutError -= value; }
        }

        /// <summary>
        /// 编码方式
        /// </summary>
        public Encoding Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        /// <summary>
        /// 超时时间(毫秒)
        /// </summary>
        public double TimeOut
        {
            get { return _timeOut; }
            // The value is copied into the timer interval only inside ResetTimer, so a change
            // takes effect at the next send or delivery.
            set { _timeOut = value; }
        }

        /// <summary>
        /// 发送数据，成功返回true
        /// </summary>
        /// <param name="data">字符串数据</param>
        /// <returns>发送数据成功返回true</returns>
        internal bool Send(string data)
        {
            byte[] buffer = Encoding.GetBytes(data);
            return Send(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 发送数据，成功返回true
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <returns>发送数据成功返回true</returns>
        internal bool Send(byte[] buffer)
        {
            if (buffer == null)
            {
                return false;
            }
            return Send(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// 发送数据，成功返回true
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">偏移量</param>
        /// <returns>发送数据成功返回true</returns>
        internal bool Send(byte[] buffer, int offset)
        {
            if (buffer == null)
            {
                return false;
            }
            // Sends everything from offset to the end: a 10-byte buffer with offset 4 sends 6
            // bytes.
            int count = buffer.Length - offset;
            return Send(buffer, offset, count);
        }

        /// <summary>
        /// 发送数据，成功返回true
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="offset">偏移量</param>
        /// <param name="count">数据数量</param>
        /// <returns>发送数据成功返回true</returns>
        internal bool Send(byte[] buffer, int offset, int count)
        {
            if (buffer == null)
            {
                return false;
            }
            // The countdown restarts before the write, so a write that blocks longer than TimeOut
            // still raises TimeOutError. It restarts again afterwards, so the wait for a reply is
            // counted from the end of the write.
            ResetTimer();
            // Count is trimmed to what remains past offset: offset 4 and count 10 on a 12-byte
            // buffer send 8 bytes.
            if (count > buffer.Length - offset)
            {
                count = buffer.Length - offset;
            }
            bool result = SendingData(buffer, offset, count);
            // The timer is restarted whatever SendingData returned, so a failed send also ends in
            // TimeOutError unless data arrives.
            ResetTimer();
            return result;
        }

        /// <summary>
        /// 连接
        /// </summary>
        /// <returns></returns>
        internal virtual bool Connect()
        {
            // The base version does no I/O; it only records the state that isConnected reports.
            this._isConnected = true;
            return true;
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        /// <returns></returns>
        internal virtual bool DisConnect()
        {
            this._isConnected = false;
            return true;
        }

        /// <summary>
        /// 连接状态
        /// </summary>
        internal bool isConnected
        {
            get
            {
                return this._isConnected;
            }
        }
        
        /// <summary>
        /// 重设计算超时的计时器
        /// </summary>
        private void ResetTimer()
        {
            // Stopping before setting Interval and starting restarts the countdown from zero; with
            // _timeOut at 0 or below, the timer stays stopped.
            _timer.Stop();
            if (_timeOut > 0)
            {
                _timer.Interval = _timeOut;
                _timer.Start();
            }
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer is stopped first so that, with the timer's default AutoReset, the timeout
            // fires once per silence rather than every interval. The handler runs on a thread-pool
            // thread, not on the UI thread.
            _timer.Stop();
            if (_timeOutError != null)
            {
                _timeOutError(this);
            }
        }

        /// <summary>
        /// 程序从设备接收数据后，调用此方法传送给上层程序
        /// </summary>
        /// <param name="data">数据</param>
        /// <returns>是否成功传送给上层</returns>
        protected bool FireDataReceived(string data)
        {
            // Text is re-encoded with Encoding, so subscribers always receive bytes.
            byte[] buffer = Encoding.GetBytes(data);
            return FireDataReceived(buffer, buffer.Length);
        }

        /// <summary>
        /// 程序从设备接收数据后，调用此方法传送给上层程序
        /// </summary>
        /// <param name="buffer">数据</param>
        /// <param name="count">数据数量</param>
        /// <returns>是否成功传送给上层</returns>
        protected bool FireDataReceived(byte[] buffer, int count)
        {
            // The timer is stopped even when nobody is subscribed, so data with no listener halts
            // the timeout; only a delivery that reaches a subscriber restarts it.
            _timer.Stop();
            if (_dataReceived == null)
            {
                return false;
            }
            // The countdown restarts before the handler runs, so time spent inside the handler
            // counts toward the next timeout.
            ResetTimer();
            DataArgs args = new DataArgs(buffer, count);
            _dataReceived(this, args);
            return true;
        }
        /// <summary>
        /// 停止计时
        /// </summary>
        public void StopTimer()
        {
            // Halts the countdown until the next send or delivery restarts it.
            _timer.Stop();
        }
    }
}
