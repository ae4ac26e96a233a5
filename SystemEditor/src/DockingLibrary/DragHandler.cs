/*
 * Runs a blocking drag: BeginDrag, called while the left button is down, waits for the release,
 * then moves the control into its FrameWindow's dock station or a FloatWindow by where the pointer
 * ends.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using SystemEditor;

namespace DockingLibrary
{
    /// <summary>
    /// Drags a docked panel while the left button is held. Released near an edge of the main
    /// window's client area, the panel docks at that edge; released elsewhere, it floats there.
    /// </summary>
    public class DragHandler
    {
        const int DragDistance = 8;
        const int EdgeSize = 40;

        public void BeginDrag(Control control)
        {
            FrameWindow frame = control.FindForm() as FrameWindow;
            if (frame == null) return;

            Point start = Control.MousePosition;
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.SizeAll;
            // Messages keep being pumped, 10 ms apart, until the buttons are anything but the left
            // one alone.
            while (Control.MouseButtons == MouseButtons.Left)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Cursor.Current = old;

            Point end = Control.MousePosition;
            // Less than 8 pixels on both axes counts as a click and changes nothing.
            if (System.Math.Abs(end.X - start.X) < DragDistance && System.Math.Abs(end.Y - start.Y) < DragDistance)
                return;

            Rectangle client = frame.RectangleToScreen(frame.ClientRectangle);
            // Edges are tried left, right, top, bottom, so ending 10 pixels inside both left and
            // top docks Left. A float keeps the size of a Rectangle in Tag, else the control's
            // size.
            if (!client.Contains(end))
                frame.FloatAt(control, new Rectangle(end, ((Rectangle)(control.Tag ?? new Rectangle(end, control.Size))).Size));
            else if (end.X < client.Left + EdgeSize)
                frame.Dock(control, DockStyle.Left);
            else if (end.X > client.Right - EdgeSize)
                frame.Dock(control, DockStyle.Right);
            else if (end.Y < client.Top + EdgeSize)
                frame.Dock(control, DockStyle.Top);
            else if (end.Y > client.Bottom - EdgeSize)
                frame.Dock(control, DockStyle.Bottom);
            else
                frame.FloatAt(control, new Rectangle(end, ((Rectangle)(control.Tag ?? new Rectangle(end, control.Size))).Size));
        }
    }
}
