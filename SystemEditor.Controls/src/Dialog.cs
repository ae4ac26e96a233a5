using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Base form of the program's dialogs: fixed border, no taskbar button, and a close box
    /// that can be switched off before the dialog is shown.
    /// </summary>
    public class Dialog : Form
    {
        const int CS_NOCLOSE = 0x200;
        bool closeBox = true;

        public Dialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool CloseBox
        {
            get { return closeBox; }
            set { closeBox = value; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (!closeBox) cp.ClassStyle |= CS_NOCLOSE;
                return cp;
            }
        }
    }
}
