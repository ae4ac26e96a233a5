/*
 * Draws a vertical marker line across the full control height and treats the cursor as over it
 * only within HitOffset pixels of the marker's X position.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls.Markers
{
	/// <summary>
	/// Summary description for VerticalMarker.
	/// </summary>
	public class VerticalMarker : Marker
	{
		public VerticalMarker() : base()
		{
			ForeColor = ObroTo.RalroroColors.MarkerColor;
			HitOffset = 5;
			Cursor = Cursors.VSplit;
		}

		protected override bool HitTest(Point cursorCoordinates)
		{
			bool bRes = false;
			if (base.HitTest (cursorCoordinates))
				bRes = (cursorCoordinates.X < MarkerPosition.X + HitOffset && cursorCoordinates.X > MarkerPosition.X - HitOffset);
			return bRes;
		}

		protected override void GetStartStopPoints(Point MarkerValue, out Point Org, out Point End)
		{
			Org = new Point();
			End = new Point();
			Org.X = MarkerValue.X;
			Org.Y = 0;
			End.X = MarkerValue.X;
			End.Y = Height;
		}

		protected override Rectangle GetMarkerRectangle(Point MarkerValue)
		{
			// A 7-pixel-wide strip from X-3 to X+3, centred on the marker line.
			return new Rectangle(MarkerValue.X - 3, 0, 7, Height);
		}
	}
}
