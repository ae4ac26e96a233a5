/*
 * Windowless text label that can size itself to its measured text, align that text within its
 * bounds, and draw it rotated by a tilt angle. Changes to Text, Font, Tilt, TiltOrigin,
 * SizeToContent and the parent all go through AdjustLabelSize, which measures the text and caches
 * the result in ContentSize. Painting renders the text into an off-screen bitmap, rotated when
 * Tilt is set, then copies it onto the target at an offset chosen by TextAlignment, clipped to the
 * client area. Each setter acts only on a real change, then raises its event and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroTo;
using ObroTo.Math;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Summary description for Label.
	/// </summary>
	public class Label : WindowlessControl
	{
		/// <summary>
		/// These values can be combined. Painting checks HCenter before Right and VCenter before
		/// Bottom, so HCenter wins when both are set; Left, Top or None leave the offset at zero.
		/// </summary>
		public enum Alignment
		{
			None = 0x00,
			Left = 0x01,
			HCenter = 0x02,
			Right = 0x04,
			Top = 0x08,
			VCenter = 0x10,
			Bottom = 0x20
		}

		public event EventHandler SizeToContentChanged;
		protected virtual void OnSizeToContentChanged(EventArgs e)
		{
			if (SizeToContentChanged != null)
			{
				SizeToContentChanged(this, e);
			}
		}

		public event EventHandler TextChanged;
		protected virtual void OnTextChanged(EventArgs e)
		{
			if (TextChanged != null)
			{
				TextChanged(this, e);
			}
		}

		public event EventHandler TextAlignmentChanged;
		protected virtual void OnTextAlignmentChanged(EventArgs e)
		{
			if (TextAlignmentChanged != null)
			{
				TextAlignmentChanged(this, e);
			}
		}

		public event EventHandler TiltChanged;
		protected virtual void OnTiltChanged(EventArgs e)
		{
			if (TiltChanged != null)
			{
				TiltChanged(this, e);
			}
		}

		public event EventHandler TiltOriginChanged;
		protected virtual void OnTiltOriginChanged(EventArgs e)
		{
			if (TiltOriginChanged != null)
			{
				TiltOriginChanged(this, e);
			}
		}

		public Label()
		{
			Dock = DockStyle.None;
			Size = new System.Drawing.Size(50,12);
		}

		public bool SizeToContent
		{
			get
			{ 
				return mSizeToContent; 
			}
			set 
			{	
				if (SizeToContent != value)
				{
					mSizeToContent = value;

					// The size is recomputed before the event is raised, so handlers already see
					// the new size.
					AdjustLabelSize();
					
					this.OnSizeToContentChanged(EventArgs.Empty);
					Refresh();
				}
			}
		}


		public string Text
		{ 
			get 
			{
				return mText;
			}
			set 
			{	
				if(Text != value)
				{
					mText = value;

					AdjustLabelSize();

					this.OnTextChanged(EventArgs.Empty);
					Refresh();
				}
			}
		}
		public Alignment TextAlignment
		{
			get { return mTextAlign; }
			set 
			{ 
				if (TextAlignment != value)
				{
					// Alignment does not change the measured size, so unlike the other setters
					// this one does not call AdjustLabelSize.
					mTextAlign = value;

					OnTextAlignmentChanged(EventArgs.Empty);
					Refresh();
				}
			}
		}

		public Angle Tilt
		{
			get { return mTilt; }
			set 
			{ 
				if(Tilt != value)
				{
					mTilt = value;
					
					AdjustLabelSize();

					OnTiltChanged(EventArgs.Empty);
					Refresh();
				}
			}
		}

		public LocationOrigins TiltOrigin
		{
			get { return mTiltOrigin; }
			set
			{
				if(TiltOrigin != value)
				{
					mTiltOrigin = value;
					
					AdjustLabelSize();
					
					OnTiltOriginChanged(EventArgs.Empty);
					Refresh();
				}
			}
		}

		private SizeF ContentSize
		{
			get
			{
				return mContentSize;
			}
			set
			{
				mContentSize = value;
			}
		}

		public int TextIndent
		{
			get
			{
				return mTextIndent;
			}
			set
			{
				mTextIndent = value;
			}
		}



		private void AdjustLabelSize()
		{
			// Measures the text on every call and caches the result in ContentSize, which OnPaint
			// uses for alignment even when no resize follows.
			SizeF contentSize = ContentSize = ComputeContentSize();
			
			AnchorStyles D = AnchorStyles.Left | AnchorStyles.Right;
			AnchorStyles W = AnchorStyles.Top | AnchorStyles.Bottom;
			// Resizes only when SizeToContent is on, the measure is not empty, and Anchor
			// stretches neither across Left and Right nor across Top and Bottom. For example, an
			// Anchor of Left|Right matches D and leaves the size alone.
			if (SizeToContent && !contentSize.IsEmpty && ((Anchor & D) != D && (Anchor & W) != W))
			{
				if (Tilt != Angle.Zero)
				{
					contentSize = ComputeTiltedSize();
				}	
				
				// Each side is rounded up, so a measure of 37.4 by 12.1 gives a size of 38 by 13.
				System.Drawing.Size newSize = Size.Ceiling(contentSize);
				SetSizeNoEvents(newSize);
			}
		}

		private SizeF ComputeTiltedSize()
		{
			// Without SizeToContent, the current Width and Height are returned unchanged.
			SizeF labelSize = new SizeF(Width, Height);
			if (SizeToContent)
			{
				SizeF content = ContentSize;
				// The content's width and height are put in polar form and Tilt is added to the
				// angle; the absolute X and Y of the turned point become the label size.
				PolarCoordinates pc = 
					PolarCoordinates.FromCartesianCoordinates(content.Width, content.Height);

				pc.Angle += Tilt;

				labelSize = new SizeF((float)Math.Abs(pc.XF), (float)Math.Abs(pc.YF));
			}
			return labelSize;
		}
		private SizeF ComputeContentSize()
		{
			SizeF labelSize = new SizeF(Width, Height);
			// A throwaway 100 by 100 bitmap only supplies a Graphics for MeasureString; its size
			// does not limit the measure.
			System.Drawing.Image img = new Bitmap(100, 100);
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);

			labelSize = GetContentSize(g);

			g.Dispose();
			img.Dispose();

			return labelSize;
		}
		private SizeF GetContentSize(Graphics g)
		{
			SizeF labelSize = new SizeF(Width, Height);
			// With no Font, the current Width and Height stand in for the measure.
			if (g != null && Font != null)
			{
				labelSize = g.MeasureString(Text, Font);
			}
			return labelSize;
		}
	

		protected override void OnFontChanged(EventArgs e)
		{
			// A new font changes the measured text, so the size and the cache are refreshed before
			// the base handler runs.
			AdjustLabelSize();
			
			base.OnFontChanged(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			AdjustLabelSize();

			base.OnParentChanged (e);
		}

		protected override void OnPaint(WLCPaintEventArgs e)
		{
			Rectangle bounds = this.Bounds;
			if (!bounds.IsEmpty && Font != null)
			{
				SizeF size = Size;
				SizeF contentSize = ContentSize;

				float xOffset = 0;
				float yOffset = 0;

				if ((TextAlignment & (Alignment.HCenter | Alignment.Right)) != 0)
				{
					if ((TextAlignment & Alignment.HCenter) == Alignment.HCenter)
					{
						// Example: bounds 100 wide and text 40 wide give an offset of 30 for
						// HCenter and 60 for Right; the offset goes negative when the text is
						// wider than the bounds.
						xOffset = Bounds.Width/2f - contentSize.Width/2f;
					}
					else
					{
						xOffset = Bounds.Width - contentSize.Width;
					}
				}
				if ((TextAlignment & (Alignment.VCenter | Alignment.Bottom)) != 0)
				{
					if ((TextAlignment & Alignment.VCenter) == Alignment.VCenter)
					{
						yOffset = Bounds.Height/2f - contentSize.Height/2f;
					}
					else
					{
						yOffset = Bounds.Height - contentSize.Height;
					}
				}
				System.Drawing.Size bitmapSize = new System.Drawing.Size((int)Math.Ceiling(contentSize.Width), (int)Math.Ceiling(contentSize.Height));
				System.Drawing.Size labelSize = new System.Drawing.Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));

				Brush fgBrush = new SolidBrush(GetDrawingColor(ForeColor, false));

				// On each side the bitmap takes the larger of the text size and the label size, so
				// the whole text and the whole label area fit inside it.
				using (Bitmap bitmap = new Bitmap(Math.Max(bitmapSize.Width, labelSize.Width), Math.Max(bitmapSize.Height, labelSize.Height)))
				{
					using (Graphics g = Graphics.FromImage(bitmap))
					{
						if (mTilt.Degrees != 0)
						{
							using (System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix())
							{
								// The text is turned by the negative tilt about the label centre.
								// Because Translate prepends, the shift that centres the text on
								// the label is applied before the turn.
								m.RotateAt(-Tilt.Degrees, new PointF(size.Width/2, size.Height/2));
								m.Translate((size.Width-contentSize.Width)/2, (size.Height-contentSize.Height)/2);
								
								g.MultiplyTransform(m);
							}
						}

						RectangleF destRect = new RectangleF(0,0,bitmap.Width,bitmap.Height);

						SolidBrush bgBrush = new SolidBrush(BackColor);
						g.FillRectangle(bgBrush, 0, 0, bitmap.Width, bitmap.Height);
						bgBrush.Dispose();

						StringFormat f = new StringFormat(StringFormat.GenericDefault);
						// NoWrap keeps the text on one line and NoClip lets it run past the layout
						// rectangle, which matches the single-line size given by MeasureString.
						f.FormatFlags = f.FormatFlags | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

						g.DrawString(Text, Font, fgBrush, destRect, f);
						g.Dispose(); 

						// The caller's clip is saved, narrowed to this control's client area for
						// the copy, and then restored, so later drawing is not limited by it.
						Region realRegion = e.Graphics.Clip;
						e.Graphics.SetClip(ClientToDrawing(e.DrawingOrigin, ClientRectangle), System.Drawing.Drawing2D.CombineMode.Replace);
						e.Graphics.DrawImage(
							bitmap, 
							ClientToDrawingX(e.DrawingOrigin, (int)xOffset), 
							ClientToDrawingY(e.DrawingOrigin, (int)yOffset));
						e.Graphics.SetClip(realRegion, System.Drawing.Drawing2D.CombineMode.Replace);
						bitmap.Dispose();
					}
				} 

				fgBrush.Dispose();
			}
			base.OnPaint (e);
		}

		private void OnPaintCompact(WLCPaintEventArgs e)
		{
			Rectangle bounds = this.Bounds;
			if (!bounds.IsEmpty && Font != null)
			{
				SizeF size = new SizeF(Size.Width, Size.Height);
				SizeF contentSize = ContentSize;
				
				float xOffset = TextIndent;
				float yOffset = 0;

				if ((TextAlignment & (Alignment.HCenter | Alignment.Right)) != 0)
				{
					if ((TextAlignment & Alignment.HCenter) == Alignment.HCenter)
					{
						xOffset = ClientRectangle.Width/2f - contentSize.Width/2f;
					}
					else
					{
						xOffset = ClientRectangle.Right - contentSize.Width - TextIndent;
					}
				}
				if ((TextAlignment & (Alignment.VCenter | Alignment.Bottom)) != 0)
				{
					if ((TextAlignment & Alignment.VCenter) == Alignment.VCenter)
					{
						yOffset = ClientRectangle.Height/2f - contentSize.Height/2f;
					}
					else
					{
						yOffset = ClientRectangle.Bottom - contentSize.Height;
					}
				}
				System.Drawing.Size bitmapSize = new System.Drawing.Size((int)Math.Ceiling(contentSize.Width), (int)Math.Ceiling(contentSize.Height));
				System.Drawing.Size labelSize = new System.Drawing.Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));

				Brush fgBrush = new SolidBrush(GetDrawingColor(ForeColor, false));
					
				RectangleF destRect = new RectangleF(
					ClientToDrawingX(e.DrawingOrigin, (int)Math.Ceiling(xOffset)),
					ClientToDrawingY(e.DrawingOrigin, (int)Math.Ceiling(yOffset)), 
					Math.Max(bitmapSize.Width, labelSize.Width),
					Math.Max(bitmapSize.Height, labelSize.Height));

				Region realRegion = e.Graphics.Clip;
				using (Region clipRegion = new Region(ClientToDrawing(e.DrawingOrigin, ClientRectangle)))
				{					
					e.Graphics.Clip = clipRegion;
					e.Graphics.DrawString(Text, Font, fgBrush, destRect);
					e.Graphics.Clip = realRegion;
				}

				fgBrush.Dispose();
			}
		}

		/// <summary>
		/// Empty override: the region passed in is left unchanged.
		/// </summary>
		protected override void AdjustRegion(ref Region reg)
		{
		}

		private bool mSizeToContent;
		private string mText = "";
		private Alignment mTextAlign = Alignment.Top | Alignment.Left;

		private Angle mTilt = new Angle(0.0f);
		private LocationOrigins mTiltOrigin = LocationOrigins.Center;

		private SizeF mContentSize = new SizeF(0,0);
		private int mTextIndent;
	}
}
