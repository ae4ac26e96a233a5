using System.Net;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Entry box for an IPv4 address in dotted form. Stored values are the address as one
    /// unsigned number in text (a.b.c.d = a*2^24 + b*2^16 + c*2^8 + d).
    /// </summary>
    public class IpAddressCtrl : TextBox
    {
        /// <summary>
        /// True while the text is not a complete dotted address.
        /// </summary>
        public bool IsBlank
        {
            get { return IpToUInt32(Text) == string.Empty; }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '.' && !char.IsControl(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }

        /// <summary>
        /// "192.168.1.2" gives "3232235778"; text that is not a dotted address gives "".
        /// </summary>
        public static string IpToUInt32(string ip)
        {
            string[] parts = (ip ?? string.Empty).Split('.');
            if (parts.Length != 4) return string.Empty;
            uint value = 0;
            foreach (string part in parts)
            {
                byte b;
                if (!byte.TryParse(part, out b)) return string.Empty;
                value = (value << 8) | b;
            }
            return value.ToString();
        }

        /// <summary>
        /// "3232235778" gives "192.168.1.2"; text that is not a number gives "0.0.0.0".
        /// </summary>
        public static string UInt32ToIp(string number)
        {
            uint value;
            if (!uint.TryParse(number, out value)) value = 0;
            return string.Format("{0}.{1}.{2}.{3}", value >> 24, (value >> 16) & 0xFF, (value >> 8) & 0xFF, value & 0xFF);
        }
    }
}
