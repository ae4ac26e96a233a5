using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// A flat button that shows only its image, greyed when disabled.
    /// </summary>
    public class ImageButton : Control
    {
        Image _Image;

        public ImageButton()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Cursor = Cursors.Hand;
        }

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; Invalidate(); }
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_Image == null) return;
            Point at = new Point((Width - _Image.Width) / 2, (Height - _Image.Height) / 2);
            if (Enabled) e.Graphics.DrawImage(_Image, at);
            else ControlPaint.DrawImageDisabled(e.Graphics, _Image, at.X, at.Y, BackColor);
        }
    }
}
