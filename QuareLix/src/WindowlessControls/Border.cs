/*
 * Windowless control that outlines its client area with a rectangle drawn Thickness pixels wide (2
 * by default) in BorderColor, which is stored as the control's ForeColor.
 */
using System.Drawing;
using System.Windows.Forms;
using ObroTo;

namespace QuareLix.WindowlessControls
{
	public class Border : WindowlessControl
	{
		public Border()
		{
			BorderColor = RalroroColors.BorderColor;
		}

		public int Thickness
		{
			get { return mPenWidth; }
			set { mPenWidth = value; }
		}

		public Color BorderColor
		{
			get { return this.ForeColor; }
			set { this.ForeColor = value; }
		}
		

		protected override void OnPaint(WLCPaintEventArgs e)
		{
			using (Pen border = new Pen(GetDrawingColor(BorderColor, false), Thickness))
			{
				Rectangle clientRectangle = ClientRectangle;
				// The rectangle is mapped from client to drawing coordinates using the event's
				// DrawingOrigin.
				e.Graphics.DrawRectangle(border, ClientToDrawing(e.DrawingOrigin, clientRectangle));
			}
			base.OnPaint (e);
		}

		private int mPenWidth = 2;
	}
}
