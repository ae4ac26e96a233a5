/*
 * A panel that paints a 3D border of a chosen style on chosen sides of its client area, by default
 * an etched border on all sides.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// A panel that draws a 3D border on the sides it is given.
    /// </summary>
    public class FramePanel : Panel
    {
        Border3DSide _Border3DSide = Border3DSide.All;
        Border3DStyle _Border3DStyle = Border3DStyle.Etched;

        public FramePanel()
        {
            // Repaints the whole panel on resize, so the border follows the new edges instead of
            // leaving old lines behind.
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public Border3DSide Border3DSide
        {
            get { return _Border3DSide; }
            // Changing the side or the style invalidates the panel, so the new border is drawn at
            // the next paint.
            set { _Border3DSide = value; Invalidate(); }
        }

        public Border3DStyle Border3DStyle
        {
            get { return _Border3DStyle; }
            set { _Border3DStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, _Border3DStyle, _Border3DSide);
        }
    }
}
