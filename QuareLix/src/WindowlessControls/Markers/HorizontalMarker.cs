/*
 * A marker drawn as a full-width horizontal line at its Y position, grabbed with a split cursor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls.Markers
{
	/// <summary>
	/// Summary description for HorizontalMarker.
	/// </summary>
	public class HorizontalMarker : Marker
	{
		public HorizontalMarker() : base()
		{
			this.HitOffset = 5;

			this.Cursor = Cursors.HSplit;
		}
		
		protected override bool HitTest(Point cursorCoordinates)
		{
			bool bHit = false;

			if(base.HitTest (cursorCoordinates))
			{
				// Narrows the base hit to a band strictly within HitOffset of the line: with the
				// marker at Y 40 and offset 5, Y 36 to 44 hit.
				bHit =	((cursorCoordinates.Y < this.MarkerPosition.Y + this.HitOffset) &&
				   		 (cursorCoordinates.Y > this.MarkerPosition.Y - this.HitOffset));
			}

			return bHit;
		}
		
		protected override void GetStartStopPoints(Point MarkerValue, out Point Org, out Point End)
		{
			Org = new Point();
			End = new Point();

			Org.X = 0;
			Org.Y = MarkerValue.Y;

			End.X = this.Width;
			End.Y = MarkerValue.Y;
		}

		protected override Rectangle GetMarkerRectangle(Point MarkerValue)
		{
			// Seven pixels tall, from three above the line to three below.
			return new Rectangle(0, MarkerValue.Y - 3, this.Width, 7);
		}
	}
}
