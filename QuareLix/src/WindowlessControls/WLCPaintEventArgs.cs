/*
 * Read-only paint data for windowless controls: the Graphics to draw on, a clip rectangle, and a
 * drawing origin that the OnPaint overrides pass to ClientToDrawing to map client coordinates onto
 * that Graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls
{
	public class WLCPaintEventArgs : System.EventArgs
	{
		public WLCPaintEventArgs(Graphics graphics, Rectangle clipRectangle, Point drawingOrigin)
		{
			mGraphics = graphics;
			mClipRectangle = clipRectangle;
			mDrawingOrigin = drawingOrigin;
		}

		public Graphics Graphics
		{
			get
			{
				return mGraphics;
			}
		}
			
		public Rectangle ClipRectangle
		{
			get { return mClipRectangle; }
		}

		public Point DrawingOrigin
		{
			get { return mDrawingOrigin; }
		}

		private Graphics mGraphics;
		private Rectangle mClipRectangle;
		private Point mDrawingOrigin;

	}
}
