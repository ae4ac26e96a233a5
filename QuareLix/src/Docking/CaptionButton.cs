/*
 * Draws a standard window caption button of the chosen kind, such as close or minimize, with a
 * look that follows the pointer and press state inherited from BaseButton. Changing the kind
 * repaints the button at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuareLix.Docking
{
	/// <summary>
	/// Summary description for CaptionButton.
	/// </summary>
	public class CaptionButton : BaseButton
	{
		public CaptionButton()
		{
			FlatStyle = FlatStyle.Standard;
		}

		public System.Windows.Forms.CaptionButton CaptionButtonType
		{
			get
			{ return mCaptionType; }
			set
			{
				// Repaints only on a real change, so setting the same kind again does nothing.
				if (mCaptionType != value)
				{
					mCaptionType = value;
					OnCaptionTypeChanged(EventArgs.Empty);
				}
			}
		}

		private void OnCaptionTypeChanged(EventArgs e)
		{
			Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
						
			ButtonState buttonState = ButtonState.Flat;

			if (Pointed)
			{
				buttonState = ButtonState.Normal;
			}
			// Pressed is checked last, so it wins over Pointed; with neither set, the button is
			// drawn flat.
			if (Pressed)
			{	
				buttonState = ButtonState.Pushed;
			}

			using (Brush bgBrush = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(bgBrush, ClientRectangle);
			}

			using (Bitmap drawBitmap = new Bitmap(Width, Height))
			{
				using (Graphics g = Graphics.FromImage(drawBitmap))
				{		
					ControlPaint.DrawCaptionButton(g, ClientRectangle, this.CaptionButtonType, buttonState);
					// Control-coloured pixels of the standard drawing become transparent, so the
					// BackColor filled above shows through.
					drawBitmap.MakeTransparent(SystemColors.Control);
					g.Dispose();
				
					e.Graphics.DrawImage(drawBitmap, 0,0);
				}
				drawBitmap.Dispose();

				// When idle, a 2-pixel BackColor outline paints over the drawn edge of the button.
				if (!Pressed && !Pointed)
				{
					Rectangle r = new Rectangle(ClientRectangle.Location, new Size(Width-1, Height-1));
					using (Pen borderPen = new Pen(BackColor, 2))
					{
						e.Graphics.DrawRectangle(borderPen, r);
					}
				}
			}
 		}

		private System.Windows.Forms.CaptionButton mCaptionType;
	}
}
