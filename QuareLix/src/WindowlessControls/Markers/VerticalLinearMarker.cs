/*
 * Limits a linear marker to a vertical line whose single value is its X coordinate. Setting Value
 * spans the line from the top to the bottom of MarkerBounds. Any coordinate change without equal X
 * and distinct Y ends throws an ArgumentException.
 */
using System;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls.Markers
{
    public class VerticalLinearMarker : LinearMarker
    {
        public VerticalLinearMarker()
        {
            Cursor = Cursors.SizeWE;
        }

        public override float Value
        {
            get
            {
                return StartX;
            }

            set
            {
                SetMarkerCoordinates(value, MarkerBounds.Top, value, MarkerBounds.Bottom);
            }


        }
        public override void SetMarkerCoordinates(float startX, float startY, float stopX, float stopY)
        {
            if (startX == stopX && startY != stopY)
            {
                base.SetMarkerCoordinates(startX, startY, stopX, stopY);
            }
            else
            {
                throw new ArgumentException("Vertical marker must be composed of 2 non contiguous points on the same vertical line.");
            }
        }
    }
}
