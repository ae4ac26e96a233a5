/*
 * Control that fills its client area with a two-color linear gradient. Each property setter
 * invalidates the control, so the next paint uses the new value.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.Controls
{
	public class GradientLinear : Control
	{
		Orientation _orientation;
		Color _color1 = Color.Empty;
		Color _color2 = Color.Empty;
		private System.ComponentModel.IContainer components;

		public GradientLinear()
		{
			InitializeComponent();
		}

		public Color Color1
		{
			get{ return _color1; }
			set 
			{ 
				_color1 = value;
				Invalidate();
			}
		}

		public Color Color2
		{
			get{ return _color2; }
			set 
			{ 
				_color2 = value;
				Invalidate();
			}
		}

		public Orientation Orientation
		{
			get{ return _orientation; }
			set
			{
				_orientation = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// An angle of 0 blends left to right across the width; 90 blends top to bottom.
			float angle = (_orientation == Orientation.Horizontal ? 0 : 90);
			// A zero-width or zero-height client area makes this constructor throw, so a
			// collapsed control skips the fill.
			if (ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			{
				LinearGradientBrush brush = new LinearGradientBrush( ClientRectangle, _color1	, _color2 , angle);
				pe.Graphics.FillRectangle( brush, ClientRectangle );
			}
			base.OnPaint (pe);
		}

		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent and released here only on explicit
			// disposal, not from a finalizer.
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
