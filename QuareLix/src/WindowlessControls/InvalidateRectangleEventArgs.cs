/*
 * Event data carrying one rectangle, set when the event is created and only readable afterwards
 * through Rectangle.
 */
using System;

namespace QuareLix.WindowlessControls
{
	public class InvalidateRectangleEventArgs : EventArgs
	{
		public InvalidateRectangleEventArgs(System.Drawing.Rectangle invalidatedRectangle)
		{
			mInvalidatedRectangle = invalidatedRectangle;
		}

		public System.Drawing.Rectangle Rectangle
		{
			get{ return mInvalidatedRectangle; }
		}

		private System.Drawing.Rectangle mInvalidatedRectangle;
	}
}
