/*
 * Draws a borderless clickable control that paints only a centred image. Setting Image or
 * TransparentColor, or changing Enabled, invalidates the control. OnPaint then draws the image
 * with its colour key, plainly when no key is set, or greyed against BackColor when the control is
 * disabled.
 */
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
        Color _TransparentColor = Color.Empty;

        public ImageButton()
        {
            // UserPaint hands all drawing to OnPaint, double buffering keeps repaints from
            // flickering, and SupportsTransparentBackColor lets BackColor be Color.Transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            Cursor = Cursors.Hand;
        }

        public Image Image
        {
            get { return _Image; }
            set { _Image = value; Invalidate(); }
        }

        /// <summary>
        /// A colour of the image drawn as transparent; Color.Empty draws the image as it is.
        /// </summary>
        public Color TransparentColor
        {
            get { return _TransparentColor; }
            set { _TransparentColor = value; Invalidate(); }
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
            // Centres the image: a 32x24 control with a 16x16 image draws it at (8, 4), and an
            // image larger than the control gets a negative offset and is clipped.
            Point at = new Point((Width - _Image.Width) / 2, (Height - _Image.Height) / 2);
            if (Enabled && !_TransparentColor.IsEmpty)
            {
                System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes();
                // Equal low and high keys make exactly that one colour transparent; the disabled
                // path below ignores TransparentColor.
                attributes.SetColorKey(_TransparentColor, _TransparentColor);
                e.Graphics.DrawImage(_Image, new Rectangle(at, _Image.Size), 0, 0, _Image.Width, _Image.Height, GraphicsUnit.Pixel, attributes);
            }
            else if (Enabled) e.Graphics.DrawImage(_Image, at);
            else ControlPaint.DrawImageDisabled(e.Graphics, _Image, at.X, at.Y, BackColor);
        }
    }
}
