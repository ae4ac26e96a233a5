/*
 * Draws a horizontal progress bar as a custom control, filling a bar from the left in proportion
 * to Value over Maximum and writing Text across it. Each property setter stores its value and
 * repaints only when the value changed and the control exists. OnPaint renders the whole control
 * into an off-screen bitmap and copies it to the screen in one step.
 */
using System.Drawing;
using System.Windows.Forms;
/*
#####################################################
# Assembly = QuareLix
# File = AvProgress.cs
#####################################################
Element :class AvProgress

Description :
-------------------
- Implements a progress control from the Control class

-------------------
*/

namespace QuareLix
{
	/// <summary>
	/// Summary description for AvProgress.
	/// </summary>
	public class AvProgress:Control
	{
		private int			miValue;
		private int			miMinimum;
		private string		mText	= "";
		private int			miMaximum= 100;
	
		public AvProgress()
		{
			
		}

		public virtual string Text 
		{
			get
			{
				return this.mText;
			}
			set
			{
				string previous = this.mText;

				mText = value;
				// Refresh runs only when the value changed and the handle exists; Invoke runs it
				// on the thread that owns the control, so setters may be called from a worker
				// thread.
				if ((previous != mText) && this.Created)
					this.Invoke(new MethodInvoker(Refresh));
					
			}
		}

		public virtual int Maximum 
		{
			get
			{
				return this.miMaximum;
			}
			set
			{
				int previous = this.miMaximum;

				this.miMaximum = value;
				if ((previous != miMaximum) && this.Created)
					this.Invoke(new MethodInvoker(Refresh));
			}
		}

		public virtual int Minimum 
		{
			get
			{
				return this.miMinimum;
			}
			set
			{
				int previous = this.miMinimum;

				this.miMinimum = value;
				if ((previous != miMinimum) && this.Created)
					this.Invoke(new MethodInvoker(Refresh));
			}
		}

		public virtual int Value 
		{
			get
			{
				return this.miValue;
			}
			set
			{

				int previous = this.miValue;

				this.miValue = value;
				if ((previous != miValue) && this.Created)
					this.Invoke(new MethodInvoker(Refresh));
			}

		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle bnd = Bounds;
			Bitmap buffer= new Bitmap(bnd.Width, Bounds.Height);
			Graphics	b	= Graphics.FromImage(buffer);

			Color colWorks= ForeColor;
			// Inverts each RGB channel for text over the filled part, e.g. a black ForeColor
			// (0,0,0) gives white (255,255,255).
			Color colText = Color.FromArgb((byte)~colWorks.R,
									(byte)~ForeColor.G,
									(byte)~ForeColor.B);
			SolidBrush back			= new SolidBrush(BackColor);
			SolidBrush works		= new SolidBrush(Color.DarkCyan);
			SolidBrush text			= new SolidBrush(ForeColor);
			SolidBrush negText		= new SolidBrush(colText);

			b.FillRectangle(back, ClientRectangle); 
			if (this.Maximum > 0) 
			{
				// Filled width scales Value against Maximum, e.g. Value 25, Maximum 100 and a
				// 200-pixel client width give 25*200/100 = 50 pixels.
				int width	=(this.Value * this.ClientRectangle.Width ) / this.Maximum;

				b.DrawString(Text, Font, text, ClientRectangle );
				Rectangle r = new Rectangle(ClientRectangle.Location, new Size(width, ClientRectangle.Height));
				b.FillRectangle(works, r);
				// Text is drawn twice: in ForeColor over the whole area, then clipped to the
				// filled part in the inverted colour.
				b.SetClip(r);
				b.DrawString(Text, Font, negText, ClientRectangle );

				b.ResetClip();
			}
			e.Graphics.DrawImage(buffer, 0, 0);

			back.Dispose();
			works.Dispose();
			text.Dispose();
			negText.Dispose();
			buffer.Dispose();
			b.Dispose();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{					
			// Don't do it, trouble some for the buffer
		}
	}
}
