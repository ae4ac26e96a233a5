/*
 * Limits a linear marker to a horizontal line whose single value is its Y coordinate. Setting
 * Value redraws the line from the left to the right edge of MarkerBounds at that height. Any
 * coordinate change that is not horizontal with distinct X ends throws an ArgumentException.
 */
using System;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls.Markers
{
    public class HozitontalLinearMarker : LinearMarker
    {
        public HozitontalLinearMarker()
        {
            Cursor = Cursors.SizeNS;
        }

        public override float Value
        {
            get
            {
                return StartY;
            }

            set
            {
                SetMarkerCoordinates(MarkerBounds.Left, value, MarkerBounds.Right, value);
            }


        }

        public override void SetMarkerCoordinates(float startX, float startY, float stopX, float stopY)
        {
            if (startY == stopY && startX != stopX)
            {
                base.SetMarkerCoordinates(startX, startY, stopX, stopY);
            }
            else
            {
                throw new ArgumentException("Horizontal marker must be composed of 2 non contiguous points on the same horizontal line.");
            }
        }



    }
}
