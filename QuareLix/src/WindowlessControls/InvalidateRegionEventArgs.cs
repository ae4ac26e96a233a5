/*
 * Event data carrying one Region object, set when the event is created and only readable
 * afterwards through the Region property.
 */
using System;
using System.Drawing;

using ObroTo;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Summary description for InvalidateRegionEventArgs.
	/// </summary>
	public class InvalidateRegionEventArgs : System.EventArgs
	{
		public InvalidateRegionEventArgs(Region invalidatedRegion)
		{
			mInvalidatedRegion = invalidatedRegion;
		}

		public Region Region 
		{
			get{ return mInvalidatedRegion; }
		}

		private Region mInvalidatedRegion;
	}
}
