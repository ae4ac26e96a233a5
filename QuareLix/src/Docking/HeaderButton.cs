/*
 * A header button of type Close or Pin that repaints when its type changes and paints over its
 * popup border while the pointer is away.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroTo;


namespace QuareLix.Docking
{
	/// <summary>
	/// Summary description for HeaderButton.
	/// </summary>
	public class HeaderButton : BaseButton
	{
		public enum ButtonTypes
		{
			Close,
			Pin
		};

		private ButtonTypes mButtonType;

		public HeaderButton() : base()
		{
			this.FlatStyle = FlatStyle.Popup;
		}

		#region Properties
		public ButtonTypes ButtonType
		{
			get { return mButtonType; }
			set
			{
				if(mButtonType != value)
				{
					mButtonType = value;
					OnButtonTypeChanged(EventArgs.Empty);
				}
			}
		}
		#endregion

		#region Events
		private void OnButtonTypeChanged(EventArgs e)
		{
			this.Refresh();
		}
		#endregion

		#region Images
		/// <summary>
		/// Loads the icon from a file named relative to the working directory and returns it only
		/// when the loaded image is a Bitmap; otherwise the result is null.
		/// </summary>
		public static Bitmap GetButtonImage(ButtonTypes type, Size size)
		{
			Bitmap bitmap = null;
			Image img = null;

			switch(type)
			{
				case ButtonTypes.Close:
				{
					img = Image.FromFile("HeaderButtonClose.ico");
					break;
				}
				case ButtonTypes.Pin:
				{
					img = Image.FromFile("HeaderButtonPin.ico");
					break;
				}
			}

			if(img != null && typeof(System.Drawing.Bitmap).IsAssignableFrom(img.GetType()))
			{
				bitmap = (Bitmap) img;
			}

			return bitmap;
		}
		#endregion


		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Redrawing the outer edge in BackColor after the base paint covers the Popup border
			// until the mouse enters; width and height are one less because DrawRectangle covers
			// one extra pixel each way.
			if(this.Pointed == false)
			{
				using(Pen pen = new Pen(this.BackColor, 1))
				{
					Rectangle rect = new Rectangle(Point.Empty, new Size(this.Width - 1, this.Height - 1));

					e.Graphics.DrawRectangle(pen, rect);
				}
			}
		}
		#endregion
	}
}
