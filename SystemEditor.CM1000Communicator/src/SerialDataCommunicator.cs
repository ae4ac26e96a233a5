/*
 * Implements the link over a serial port. It holds port settings with defaults of COM1, 115200
 * baud, 8 data bits, no parity, one stop bit and 512-byte packets, and copies them onto the
 * SerialPort only when Connect is called. Incoming data is read as text with ReadExisting and
 * handed to FireDataReceived, either from the port's DataReceived event or, under Mono, from a
 * background thread that polls every 10 ms. ClearBuffer discards unread input. Write, open and
 * close exceptions are turned into false results instead of being thrown.
 */
using System;
using System.IO.Ports;

namespace SystemEditor.CM1000Communicator
{
    public class SerialDataCommunicator : DataCommunicator
    {
        /// <summary>
        /// 串口
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// 串口名
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            // Like the other settings, a change while the port is open has no effect until the
            // next Connect.
            set { _portName = value; }
        }

        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        /// <summary>
        /// 验证式
        /// </summary>
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        /// <summary>
        /// 数据位
        /// </summary>
        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        /// <summary>
        /// 停止位
        /// </summary>
        public StopBits StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        /// <summary>
        /// 串口互通时数据包的大小
        /// </summary>
        public int PackageSize
        {
            // Task.BeginTask reads this as the task's packet size; this class does not split
            // writes itself.
            get { return _packageSize; }
            set { _packageSize = value; }
        }

        /// <summary>
        /// Has no initializer, so it starts as Parity.None, the enum's zero value.
        /// </summary>
        private Parity _parity;

        #region 构造函数
        public SerialDataCommunicator()
        {
            _serialPort = new SerialPort();
            // Every constructor chains to this one, so each instance handles the port's
            // DataReceived event exactly once.
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
        }

        public SerialDataCommunicator(string portName, int baudRate)
            : this()
        {
            _portName = portName;
            _baudRate = baudRate;
        }

        /// <summary>
        /// DataBits keeps its default of 8 in this overload.
        /// </summary>
        public SerialDataCommunicator(string portName, int baudRate, StopBits stopBits, Parity parity)
            : this(portName, baudRate)
        {
            _stopBits = stopBits;
            _parity = parity;
        }
        #endregion

        #region 变量声明区
        private string _portName = "COM1";  //端口名字
        private int _baudRate = 115200;   //波特率一般设为：115200
        private int _dataBits = 8;    //数据位
        private StopBits _stopBits = StopBits.One;   //停止位
        private int _packageSize = 512; //为串口通讯数据包的大小，上下载时都为512 
        /// <summary>
        /// MaxValue means no data has been seen since construction or the last ClearBuffer.
        /// </summary>
        private TimeSpan _lastTime = TimeSpan.MaxValue;

        #endregion

        /// <summary>
        /// 当串口数据received时触发
        /// </summary>
        /// <param name="sender">串口对象</param>
        /// <param name="e">监听数据状态</param>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The arrival time is taken from DateTime.Now ticks and stored in _lastTime, which
            // ClearBuffer resets.
            TimeSpan currentTime = new TimeSpan(DateTime.Now.Ticks);
            if (this._lastTime != TimeSpan.MaxValue)
            {
                TimeSpan gap = currentTime.Subtract(this._lastTime).Duration();
            }
            this._lastTime = currentTime;
            //自动将数据转换为ASCII码
            string readData = _serialPort.ReadExisting();

           // Runs on the port's event thread or on the poll thread, so task handlers are called
           // off the UI thread.
           FireDataReceived(readData);
        }

        /// <summary>
        /// 清空上次传输时发送完遗留的数据
        /// </summary>
        internal override void ClearBuffer()
        {
            this._lastTime = TimeSpan.MaxValue;
            // Under Mono ReadExisting waits for input when there is none.
            if (_serialPort.BytesToRead > 0)
            {
                _serialPort.ReadExisting();
            }
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        protected override bool SendingData(byte[] buffer, int offset, int count)
        {
            try
            {
                // Any exception from the write, such as a closed port or a write timeout, becomes
                // a false result.
                _serialPort.Write(buffer, offset, count);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        internal override bool Connect()
        {
            try
            {
                // The port is closed first because SerialPort refuses to change PortName while
                // open; each setting below is written only when it differs.
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }
                if (_serialPort.PortName != _portName)
                {
                    _serialPort.PortName = _portName;
                }
                if (_serialPort.BaudRate != _baudRate)
                {
                    _serialPort.BaudRate = _baudRate;
                }
                if (_serialPort.Parity != _parity)
                {
                    _serialPort.Parity = _parity;
                }
                if (_serialPort.DataBits != _dataBits)
                {
                    _serialPort.DataBits = _dataBits;
                }
                if (_serialPort.StopBits != _stopBits)
                {
                    _serialPort.StopBits = _stopBits;
                }
                // Open throws when the port is missing or busy; the catch turns that into false,
                // which TransferManager reports with its port-in-use message.
                _serialPort.Open();
                // Mono never raises DataReceived on Linux: one reader thread polls the port instead.
                if (_reader == null && Type.GetType("Mono.Runtime") != null)
                {
                    _reader = new System.Threading.Thread(PollSerialPort);
                    _reader.IsBackground = true;
                    _reader.Start();
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The finally block runs on both paths, so _isConnected matches the real port
                // state even when Open failed after the old port was closed.
                this._isConnected = _serialPort.IsOpen;
            }
            return true;
        }

        private System.Threading.Thread _reader;

        /// <summary>
        /// Loops forever: while bytes are waiting it reads again without sleeping, otherwise it
        /// sleeps 10 ms. Exceptions are swallowed so the loop survives a port closing mid-read, and
        /// the null event args are never read by the handler.
        /// </summary>
        private void PollSerialPort()
        {
            while (true)
            {
                try
                {
                    if (_serialPort.IsOpen && _serialPort.BytesToRead > 0)
                    {
                        SerialPort_DataReceived(_serialPort, null);
                        continue;
                    }
                }
                catch (Exception)
                {
                }
                System.Threading.Thread.Sleep(10);
            }
        }

        internal override bool DisConnect()
        {
            try
            {
                _serialPort.Close();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The flag is taken from the port itself rather than forced to false, so a Close
                // that threw leaves it reporting what the port says.
                this._isConnected = _serialPort.IsOpen;
            }
            return true;
        }
    }
}
