/*
 * A drawable text element that measures its text with a stored Graphics and paints it inside its
 * bounds, inset by padding and placed according to ContentAlignment. Changes to text, font,
 * padding, measuring Graphics or size all lead to hooks that reset Size to PreferredSize when
 * AutoSize is on. Text, font, padding and Graphics only call their hook when the new value differs
 * from the old one. GetPreferredSize does the measuring and Draw does the painting, and both use
 * the same padding inset.
 */
using System;
using System.Drawing;

namespace Ralroro.NetFxLib.Drawing
{
	public class TextElement : Element
	{
		/// <summary>
		/// Field initializers read this when each instance is built, so reassigning it only affects
		/// elements created afterwards.
		/// </summary>
		public static Font DefaultFont = SystemFonts.DefaultFont;

		private Graphics _MeasureGraphics;
		private bool _AutoSize;
		private string _Text = string.Empty;
		private Font _Font = DefaultFont;
		private ContentAlignment _Alignment = ContentAlignment.TopLeft;

		private SizeF _PreferredSize = SizeF.Empty;
		private SizeF _MaximumSize = SizeF.Empty;
		private SizeF _MinimumSize = SizeF.Empty;

		public PaddingF _Padding = PaddingF.Empty;

		public TextElement() : base() { }

		public TextElement(string text) : base()
		{
			this._Text = text;
		}

		/// <summary>
		/// Sets the Graphics field directly, skipping its change hook, and then assigns Text
		/// through the property so the text hook already sees the Graphics; an empty text is no
		/// change and calls no hook.
		/// </summary>
		public TextElement(string text, Graphics measureGraphics) : this()
		{
			this._MeasureGraphics = measureGraphics;
			this.Text = text;
		}

		public PaddingF Padding
		{
			get
			{
				return _Padding;
			}
			set
			{
				if( _Padding != value )
				{
					this._Padding = value;
					this.OnPaddingChanged();
				}
			}
		}

		public Graphics MeasureGraphics
		{
			get
			{
				return _MeasureGraphics;
			}
			set
			{
				if( this._MeasureGraphics != value )
				{
					this._MeasureGraphics = value;
					this.OnMeasureGraphicsChange();
				}
			}
		}
		public bool AutoSize
		{
			get
			{
				return _AutoSize;
			}
			set
			{
				_AutoSize = value;
			}
		}
		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				if( _Text != value )
				{
					this._Text = value;
					this.OnTextChanged();
				}
			}
		}
		public Font Font
		{
			get
			{
				return _Font;
			}
			set
			{
				if( this._Font != value )
				{
					this._Font = value;
					this.OnFontChanged();
				}
			}
		}
		public ContentAlignment Alignment
		{
			get
			{
				return _Alignment;
			}
			set
			{
				_Alignment = value;
			}
		}

		protected virtual void OnTextChanged()
		{
			if( AutoSize ) Size = this.PreferredSize;
		}
		protected virtual void OnFontChanged()
		{
			if( AutoSize ) Size = this.PreferredSize;
		}
		protected virtual void OnMeasureGraphicsChange()
		{
			if( AutoSize ) Size = this.PreferredSize;
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// When AutoSize is on, a size set from outside is replaced by the preferred size
			// before the base handling runs.
			if( AutoSize ) Size = this.PreferredSize;
			base.OnSizeChanged(e);
		}
		protected virtual void OnPaddingChanged()
		{
			if( AutoSize ) Size = this.PreferredSize;
		}
		/// <summary>
		/// Wraps the text at the inner width, and a layout height of 0 leaves the height unbounded;
		/// the padding is then added back on both axes. Example: Width 100 with horizontal padding
		/// 10 and vertical padding 4, and text measured at 80 by 30, gives 90 by 34. With no
		/// Graphics the result is the padding alone.
		/// </summary>
		public override SizeF GetPreferredSize()
		{
			if( this.MeasureGraphics == null )
			{
				_PreferredSize = new SizeF( Padding.Horizontal, Padding.Vertical );
			}
			else
			{
				StringFormat sFmt = new StringFormat();
				_PreferredSize = MeasureGraphics.MeasureString( Text, Font, new SizeF( Width - Padding.Horizontal, 0 ), sFmt );
				_PreferredSize.Width += Padding.Horizontal;
				_PreferredSize.Height += Padding.Vertical;
			}
			return _PreferredSize;
		}
		public override void Draw(Graphics g)
		{
			StringFormat sFmt = new StringFormat();
			#region String Alignment
			// Maps the vertical part of ContentAlignment to LineAlignment and the horizontal part
			// to Alignment; any value outside these nine keeps the StringFormat defaults.
			if( Alignment == ContentAlignment.TopLeft )
			{
				sFmt.LineAlignment = StringAlignment.Near;
				sFmt.Alignment = StringAlignment.Near;
			}
			else if( Alignment == ContentAlignment.TopCenter )
			{
				sFmt.LineAlignment = StringAlignment.Near;
				sFmt.Alignment = StringAlignment.Center;
			}
			else if( Alignment == ContentAlignment.TopRight )
			{
				sFmt.LineAlignment = StringAlignment.Near;
				sFmt.Alignment = StringAlignment.Far;
			}
			else if( Alignment == ContentAlignment.MiddleLeft )
			{
				sFmt.LineAlignment = StringAlignment.Center;
				sFmt.Alignment = StringAlignment.Near;
			}
			else if( Alignment == ContentAlignment.MiddleCenter )
			{
				sFmt.LineAlignment = StringAlignment.Center;
				sFmt.Alignment = StringAlignment.Center;
			}
			else if( Alignment == ContentAlignment.MiddleRight )
			{
				sFmt.LineAlignment = StringAlignment.Center;
				sFmt.Alignment = StringAlignment.Far;
			}
			else if( Alignment == ContentAlignment.BottomLeft )
			{
				sFmt.LineAlignment = StringAlignment.Far;
				sFmt.Alignment = StringAlignment.Near;
			}
			else if( Alignment == ContentAlignment.BottomCenter )
			{
				sFmt.LineAlignment = StringAlignment.Far;
				sFmt.Alignment = StringAlignment.Center;
			}
			else if( Alignment == ContentAlignment.BottomRight )
			{
				sFmt.LineAlignment = StringAlignment.Far;
				sFmt.Alignment = StringAlignment.Far;
			}
			#endregion
			// Builds the inner rectangle in the element's own coordinates and converts it to
			// canvas coordinates before the text is drawn in black.
			RectangleF txtRec = new RectangleF( Padding.Left, Padding.Top, this.Width - Padding.Horizontal, this.Height - Padding.Vertical );
			g.DrawString( this._Text, this.Font, Brushes.Black, this.RectangleToCanvas( txtRec ), sFmt );
		}


	}
}
