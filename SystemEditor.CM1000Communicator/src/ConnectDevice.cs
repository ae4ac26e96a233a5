using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;
using SystemEditor.CM1000Communicator.Properties;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// The modeless window shown while the first command waits for the device's answer; the
    /// transfer managers close it from whatever thread the answer comes on.
    /// </summary>
    public class ConnectDevice : Dialog
    {
        public ConnectDevice()
        {
            CloseBox = false;
            ControlBox = false;
            Text = Resources.CM1000Communicator;
            ClientSize = new Size(300, 60);
            Label label = new Label();
            label.Text = Resources.Connecting;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label);
        }

        private delegate void CloseHandler();

        public void InvokeClose()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new CloseHandler(InvokeClose));
                return;
            }
            Close();
        }
    }
}
