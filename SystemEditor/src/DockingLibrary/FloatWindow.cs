using System;
using System.Drawing;
using System.Windows.Forms;

namespace DockingLibrary
{
    /// <summary>
    /// Tool window that holds one floating panel. Closing the window detaches the panel, and the
    /// window closes when the panel leaves it.
    /// </summary>
    public class FloatWindow : Form
    {
        public FloatWindow(Control content, Rectangle bounds)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Bounds = bounds;
            Text = content.Text;
            content.Dock = DockStyle.Fill;
            content.Parent = this;
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (Controls.Count == 0 && !IsDisposed)
                BeginInvoke(new MethodInvoker(Close));
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // The panel leaves while the window still has its bounds, so they are kept for the
            // next float.
            if (!e.Cancel)
                while (Controls.Count > 0) Controls[0].Parent = null;
        }
    }
}
