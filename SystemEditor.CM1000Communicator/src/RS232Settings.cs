/*
 * Holds serial port settings for a property grid, filled from the CM1000Com.* settings at
 * construction. Any setting not read falls back to the field defaults: COM1, 115200 baud, 8 data
 * bits, no parity and one stop bit. The setters only change this object; nothing here writes the
 * settings back. The DisplayName attributes supply the names the grid shows.
 */
using System.ComponentModel;
using System.IO.Ports;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// The serial port settings shown in the option page's property grid, read from the
    /// CM1000Com.* settings (defaults as SerialDataCommunicator's). OptionPage saves what the
    /// grid changes, by these display names.
    /// </summary>
    public class RS232Settings
    {
        private string _serialPort = "COM1";
        private int _baudRate = 115200;
        private int _dataBits = 8;
        private Parity _parity = Parity.None;
        private StopBits _stopBits = StopBits.One;

        public RS232Settings(ISettings settings)
        {
            // A missing or unreadable setting keeps the default, as TransferManager does.
            string value = settings.GetSetting("CM1000Com.SerialPort");
            // A null or empty port name keeps COM1.
            if (!string.IsNullOrEmpty(value))
            {
                _serialPort = value;
            }
            int number;
            // TryParse fails on null, empty or non-numeric text, which leaves the default. Any
            // parsed integer is kept as it is, so "9600" gives 9600.
            if (int.TryParse(settings.GetSetting("CM1000Com.BaudRate"), out number))
            {
                _baudRate = number;
            }
            if (int.TryParse(settings.GetSetting("CM1000Com.DataBits"), out number))
            {
                _dataBits = number;
            }
            Parity parity;
            // Enum.TryParse matches member names such as "Even", case-sensitively, and also
            // accepts numeric text. A null or unknown name leaves the default.
            if (System.Enum.TryParse(settings.GetSetting("CM1000Com.Parity"), out parity))
            {
                _parity = parity;
            }
            StopBits stopBits;
            if (System.Enum.TryParse(settings.GetSetting("CM1000Com.StopBits"), out stopBits))
            {
                _stopBits = stopBits;
            }
        }

        [DisplayName("Serial Port")]
        public string SerialPort
        {
            get { return _serialPort; }
            set { _serialPort = value; }
        }

        [DisplayName("Baud Rate")]
        public int BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        [DisplayName("Data Bits")]
        public int DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        [DisplayName("Parity")]
        public Parity Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        [DisplayName("Stop Bits")]
        public StopBits StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }
    }
}
