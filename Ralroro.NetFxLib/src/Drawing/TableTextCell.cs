/*
 * A table cell that shows text by passing its text, font and measuring Graphics to an inner
 * TextElement, and converting between the cell's outer box and the element's inner box by the cell
 * padding. Size flows both ways: Update pushes the cell size minus padding down into the element,
 * and the element's SizeChanged event pushes its preferred size plus padding back up as the cell's
 * PreferredSize. Draw shifts the location by the top-left padding and copies the cell's alignment
 * before painting.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace Ralroro.NetFxLib.Drawing
{
	public class TableTextCell : TableCell
	{
		private TextElement _Element;
		public TableTextCell(Graphics measureGraphics)
		{
			_Element = new TextElement( string.Empty, measureGraphics );
			_Element.SizeChanged += new EventHandler( Element_SizeChanged );
		}
		public TableTextCell(Graphics measureGraphics, string text)
		{
			_Element = new TextElement( string.Empty, measureGraphics );
			_Element.Text = text;
			_Element.SizeChanged += new EventHandler( Element_SizeChanged );
		}
		public Graphics MeasureGraphics
		{
			get
			{
				return _Element.MeasureGraphics;
			}
			set
			{
				_Element.MeasureGraphics = value;
			}
		}
		public override object Value
		{
			get
			{
				return _Element.Text;
			}
			set
			{
				// The as cast means any non-string value, not just null, sets Text to null.
				_Element.Text = value as string;
			}
		}
		public string Text
		{
			get
			{
				return _Element.Text;
			}
			set
			{
				_Element.Text = value;
			}
		}
		public Font Font
		{
			get
			{
				return _Element.Font;
			}
			set
			{
				_Element.Font = value;
			}
		}
		internal override void Draw(Graphics g, PointF location)
		{
			location.X += this.Padding.Left;
			location.Y += this.Padding.Top;
			_Element.Container = null;
			_Element.Location = location;
			_Element.Alignment = this.ContentAlignment;
			_Element.Draw( g );
		}
		protected internal override void Update()
		{
			this._Element.Size = new SizeF( this.Width - this.Padding.Horizontal, this.Height - this.Padding.Vertical );
		}
		private void Element_SizeChanged(object sender, EventArgs e)
		{
			SizeF sz = _Element.PreferredSize;
			sz.Width += this.Padding.Horizontal;
			sz.Height += this.Padding.Vertical;
			this.PreferredSize = sz;
		}
	}
}
