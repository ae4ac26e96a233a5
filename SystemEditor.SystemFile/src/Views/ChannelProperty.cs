/*
 * Lays out a fixed-size modal dialog, centered on its parent, with an empty panel on top that
 * callers reach through Panel and fill, and OK and Cancel buttons below that close it with their
 * DialogResult; Enter and Escape press them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Dialog around a channel's detail tabs (Panel) with OK and Cancel.
    /// </summary>
    public class ChannelProperty : Form
    {
        Panel _Panel = new Panel();

        public ChannelProperty()
        {
            Text = Properties.Resources.Channel_Name;
            ClientSize = new Size(560, 480);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // The margins are 8 pixels: 8 + 544 + 8 = 560 wide, and the panel ends at 438, above
            // the buttons at 446.
            _Panel.SetBounds(8, 8, 544, 430);
            Controls.Add(_Panel);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(396, 446, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(477, 446, 75, 23);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Panel Panel
        {
            get { return _Panel; }
        }
    }
}
