/*
 * A control that draws its caption in bold at the left, vertically centred, with a line at half
 * height from just past the text to the right edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Caption of a group of fields with a line beside it.
    /// </summary>
    public class GroupBar : Control
    {
        public GroupBar(string caption)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Text = caption;
            Font = new Font(Font, FontStyle.Bold);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Size size = TextRenderer.MeasureText(Text, Font);
            // For example, a height of 20 and text 14 high put the text at y 3 and the line at y
            // 10, starting 4 pixels after the text.
            TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, (Height - size.Height) / 2), ForeColor);
            int y = Height / 2;
            e.Graphics.DrawLine(SystemPens.ControlDark, size.Width + 4, y, Width, y);
        }
    }
}
