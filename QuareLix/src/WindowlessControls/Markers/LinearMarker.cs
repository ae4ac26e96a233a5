/*
 * Draws a selectable straight line across a chart area and lets the user drag it. Callers give two
 * defining points in chart units. AdjustInternalSettings extends the line through them to the
 * edges of MarkerBounds, giving the side points. The side points are turned into pixels through an
 * optional converter, both for painting and for building a rotated rectangular region used for hit
 * testing and repaint. SetMarkerCoordinates is the path every position change takes: it raises
 * PositionChanging, stores the points, recomputes the side points and region, raises
 * PositionChanged, and repaints the old and new areas together. Mouse down, move and up drag the
 * whole line, and converter changes recompute the geometry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using UnitsConversion;
using System.Drawing.Drawing2D;
using ObroTo.Math;
using ObroTo;
namespace QuareLix.WindowlessControls.Markers
{
    public class LinearMarker : WindowlessControl
    {
        /// <summary>
        /// The two points last passed to SetMarkerCoordinates, in chart units; the drawn line
        /// passes through them but is not bounded by them.
        /// </summary>
        private float mStartX;
        private float mStartY;
        private float mStopX;
        private float mStopY;
        /// <summary>
        /// Ends of the line after AdjustInternalSettings extends it to MarkerBounds; painting and
        /// the region use these, not the defining points.
        /// </summary>
        private float mComputedStartX;
        private float mComputedStartY;
        private float mComputedStopX;
        private float mComputedStopY;
        /// <summary>
        /// Assigned only in the sloped branch of AdjustInternalSettings; horizontal and vertical
        /// positions leave it unchanged.
        /// </summary>
        private float mLineLength;
        /// <summary>
        /// Rise over run of the defining points: 0 when horizontal, positive infinity when
        /// vertical.
        /// </summary>
        private float mSlope;
        private int mThickness = 1;
        /// <summary>
        /// Pixel position of the previous mouse event while dragging. Point.Empty means no drag, so
        /// a press exactly at client (0,0) does not start one.
        /// </summary>
        private Point mLastMovingPoint = Point.Empty;
        private IExtendedDisplayCoordinatesConverter mConverter;
        /// <summary>
        /// Held as one delegate instance so the Converter setter can remove the same object from
        /// the old converter's Changed event.
        /// </summary>
        private EventHandler mConverterChangedEventHandler;
        private Color mHighlightedColor = RalroroColors.HighlightedMarker;

        public LinearMarker()
        {
            mConverterChangedEventHandler = new EventHandler(converterProperties_Changed);
            Selectible = true;
            ForeColor = RalroroColors.Marker;
            HighlightedColor = RalroroColors.HighlightedMarker;
            // Passed to HitTest as the radius of the circle around the cursor, so the cursor may
            // be up to about 3 pixels off the region.
            HitOffset = 3;
        }


        /// <summary>
        /// The base marker reports 0 and ignores writes; horizontal and vertical markers map this
        /// to one coordinate.
        /// </summary>
        public virtual float Value
        {
            get { return 0; }
            set { }
        }

        public Color HighlightedColor
        {
            get { return mHighlightedColor; }
            set
            {
                // Repaints only while Pointed, one of the two states in which OnPaint draws with
                // this colour.
                if (HighlightedColor != value)
                {
                    mHighlightedColor = value;
                    if (Pointed == true)
                    {
                        Refresh();
                    }
                }
            }
        }

        public float Slope
        {
            get { return mSlope; }
        }

        public Point LastMovingPoint
        {
            get { return mLastMovingPoint; }
            set { mLastMovingPoint = value; }
        }

        /// <summary>
        /// Every location and coordinate setter goes through SetMarkerCoordinates with the other
        /// values unchanged, so subclass checks and events apply. For example, setting StartY alone
        /// on a horizontal marker throws, because StartY no longer equals StopY.
        /// </summary>
        public PointF StartLocation
        {
            get { return new PointF(StartX, StartY); }
            set
            {
                SetMarkerCoordinates(value, StopLocation);
            }
        }

        public float StartX
        {
            get { return mStartX; }
            set
            {
                SetMarkerCoordinates(value, StartY, StopX, StopY);
            }
        }

        public float StartY
        {
            get { return mStartY; }
            set
            { SetMarkerCoordinates(StartX, value, StopX, StopY); }
        }

        public float StopX
        {
            get { return mStopX; }
            set
            {
                SetMarkerCoordinates(StartX, StartY, value, StopY);
            }
        }

        public float StopY
        {
            get { return mStopY; }
            set
            {
                SetMarkerCoordinates(StartX, StartY, StopX, value);
            }
        }

        public PointF StopLocation
        {
            get { return new PointF(StopX, StopY); }
            set
            {
                SetMarkerCoordinates(StartLocation, value);
            }
        }

        /// <summary>
        /// Side values are the extended line ends in chart units, read from fields that
        /// AdjustInternalSettings fills.
        /// </summary>
        public float SideStartX
        {
            get { return mComputedStartX; }
        }
        public float SideStartY
        {
            get { return mComputedStartY; }
        }
        public float SideStopX
        {
            get { return mComputedStopX; }
        }
        public float SideStopY
        {
            get { return mComputedStopY; }
        }

        public PointF SideStart
        {
            get { return new PointF(mComputedStartX, mComputedStartY); }
        }

        public PointF SideStop
        {
            get { return new PointF(mComputedStopX, mComputedStopY); }
        }

        public virtual float LineLength
        {
            get { return mLineLength; }
        }

        /// <summary>
        /// Each end is truncated to whole pixels before the distance is taken; for example, ends at
        /// pixels (0,0) and (3,4) give 5.
        /// </summary>
        private float PixelLineLength
        {
            get
            {
                int startX = ToXPixel(SideStartX);
                int startY = ToYPixel(SideStartY);
                int stopX = ToXPixel(SideStopX);
                int stopY = ToYPixel(SideStopY);

                return (float)Math.Abs(Math.Sqrt(Math.Pow((startX - stopX), 2) + Math.Pow((startY - stopY), 2)));
            }
        }


        /// <summary>
        /// Pen width in pixels for OnPaint, and the base of GetMarkerRegionThickness; a change
        /// raises ThicknessChanged and repaints.
        /// </summary>
        public int Thickness
        {
            get { return mThickness; }
            set
            {
                if (Thickness != value)
                {
                    mThickness = value;
                    OnThicknessChanged(EventArgs.Empty);
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Replacing the converter moves the Changed subscription and runs the handler once at
        /// once, so the side points and region match the new mapping before Refresh.
        /// </summary>
        public virtual IExtendedDisplayCoordinatesConverter Converter
        {
            get { return mConverter; }
            set
            {
                if (value != Converter)
                {
                    if (Converter != null)
                    {
                        Converter.Changed -= mConverterChangedEventHandler;
                    }

                    mConverter = value;

                    if (mConverter != null)
                    {
                        mConverter.Changed += mConverterChangedEventHandler;
                        mConverterChangedEventHandler(mConverter, EventArgs.Empty);
                    }

                    Refresh();
                }
            }
        }

        /// <summary>
        /// Uses the converter's Bounds when one is set; otherwise it uses the client rectangle. The
        /// line is extended to the edges of this rectangle.
        /// </summary>
        public RectangleF MarkerBounds
        {
            get
            {
                RectangleF rect;

                if (mConverter != null)
                {
                    rect = mConverter.Bounds;
                }
                else
                {
                    Rectangle bounds = ClientRectangle;
                    rect = new RectangleF(bounds.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height);
                }
                return rect;
            }
        }


        /// <summary>
        /// PositionChanging fires before the stored points change; PositionChanged fires after the
        /// side points and region are recomputed but before the repaint.
        /// </summary>
        public event EventHandler PositionChanging;
        public event EventHandler PositionChanged;
        public event EventHandler ThicknessChanged;

        public virtual void ResetTheme()
        {
            ForeColor = RalroroColors.Marker;
            HighlightedColor = RalroroColors.HighlightedMarker;

        }

        /// <summary>
        /// Writes the start fields directly, bypassing SetMarkerCoordinates, so no events,
        /// recomputation, region update or repaint follow.
        /// </summary>
        public void ResetValue()
        {
            mStartX = 0;
            mStartY = 0;
        }

        /// <summary>
        /// Height in pixels of the region rectangle: 4 more than the pen, so Thickness 1 gives 5.
        /// </summary>
        protected virtual int GetMarkerRegionThickness()
        {
            return Thickness + 4;
        }

        /// <summary>
        /// Non-forced path. Horizontal and vertical markers override this overload to validate the
        /// points before delegating.
        /// </summary>
        public virtual void SetMarkerCoordinates(float startX, float startY, float stopX, float stopY)
        {
            SetMarkerCoordinates(startX, startY, stopX, stopY, false);

        }
        /// <summary>
        /// force skips the equality check, so events, recomputation and repaint run even when all
        /// four values are unchanged.
        /// </summary>
        public virtual void SetMarkerCoordinates(float startX, float startY, float stopX, float stopY, bool force)
        {


            if (force || startX != StartX || startY != StartY || stopX != StopX || stopY != StopY)
            {
                Rectangle oldRect = RegionRectangle;
                // The clone keeps the old region. After the region is rebuilt, the two are
                // unioned, so one Refresh erases the old line and draws the new one.
                using (Region reg = Region.Clone())
                {

                    // Handlers still read the old coordinates here.
                    OnPositionChanging(EventArgs.Empty);

                    mStartX = startX;
                    mStartY = startY;
                    mStopX = stopX;
                    mStopY = stopY;
                    // Side points must be recomputed before UpdateRegion, because AdjustRegion
                    // builds the region from them, and before PositionChanged, so listeners see
                    // current values.
                    AdjustInternalSettings();
                    UpdateRegion();

                    OnPositionChanged(EventArgs.Empty);

                    reg.Union(Region);
                    Refresh(reg);
                }
            }
        }

        public void SetMarkerCoordinates(PointF ptStart, PointF ptStop)
        {
            SetMarkerCoordinates(ptStart.X, ptStart.Y, ptStop.X, ptStop.Y);
        }


        /// <summary>
        /// Extends the line through the defining points to MarkerBounds and records the slope. The
        /// direction from start to stop decides which edge crossing becomes the side start.
        /// </summary>
        private void AdjustInternalSettings()
        {
            if (StartX == StopX)
            {
                // Vertical: X is kept and the side ends take the bounds' Top and Bottom. Start
                // takes Top when StartY > StopY, otherwise Bottom.
                mSlope = float.PositiveInfinity;

                mComputedStartX = StartX;
                mComputedStopX = StopX;

                if (StartY > StopY)
                {
                    mComputedStartY = MarkerBounds.Top;
                    mComputedStopY = MarkerBounds.Bottom;
                }
                else
                {
                    mComputedStopY = MarkerBounds.Top;
                    mComputedStartY = MarkerBounds.Bottom;
                }
            }
            else if (StartY == StopY)
            {
                // Horizontal: Y is kept. The side start takes Left when StartX < StopX, otherwise
                // Right, so start-to-stop direction is preserved.
                mSlope = 0;

                mComputedStartY = StartY;
                mComputedStopY = StopY;

                if (StartX < StopX)
                {
                    mComputedStartX = MarkerBounds.Left;
                    mComputedStopX = MarkerBounds.Right;
                }
                else
                {
                    mComputedStopX = MarkerBounds.Left;
                    mComputedStartX = MarkerBounds.Right;
                }
            }
            else
            {
                // Sloped: y = mSlope * x + b through the start point. For example, start (0,0) and
                // stop (2,4) give slope 2 and b 0.
                mSlope = (StopY - StartY) / (StopX - StartX);
                float b = StartY - (mSlope * StartX);

                // Despite their names, Y_foryMin and Y_foryMax hold the X where the line crosses
                // Bottom and Top, and x_forxMin and x_forxMax hold the Y at Left and Right.
                float Y_foryMin = (MarkerBounds.Bottom - b) / mSlope;
                float Y_foryMax = (MarkerBounds.Top - b) / mSlope;
                float x_forxMin = (mSlope * MarkerBounds.Left) + b;
                float x_forxMax = (mSlope * MarkerBounds.Right) + b;

                float startComputedX;
                float startComputedY;
                float stopComputedX;
                float stopComputedY;

                // The Y at the left edge picks the first end: below Bottom takes the Bottom
                // crossing, above Top takes the Top crossing, and otherwise the left-edge point is
                // used. With bounds (0,0,10,10), slope 2 and b 0: Y at the left is 0, which is
                // below 10, so this end is (5,10).
                if (x_forxMin < MarkerBounds.Bottom)
                {
                    startComputedX = Y_foryMin;
                    startComputedY = MarkerBounds.Bottom;
                }
                else if (x_forxMin > MarkerBounds.Top)
                {
                    startComputedX = Y_foryMax;
                    startComputedY = MarkerBounds.Top;
                }
                else
                {
                    startComputedX = MarkerBounds.Left;
                    startComputedY = x_forxMin;
                }

                // Same test with the Y at the right edge. In the example, Y at the right is 20,
                // which is not below 10 but is above Top 0, so this end is (0,0).
                if (x_forxMax < MarkerBounds.Bottom)
                {
                    stopComputedX = Y_foryMin;
                    stopComputedY = MarkerBounds.Bottom;
                }
                else if (x_forxMax > MarkerBounds.Top)
                {
                    stopComputedX = Y_foryMax;
                    stopComputedY = MarkerBounds.Top;
                }
                else
                {
                    stopComputedX = MarkerBounds.Right;
                    stopComputedY = x_forxMax;
                }

                // The first pair comes from the left-edge test and the second from the right-edge
                // test; they are swapped when the defining points run right to left.
                if (StartX < StopX)
                {
                    mComputedStartX = startComputedX;
                    mComputedStartY = startComputedY;
                    mComputedStopX = stopComputedX;
                    mComputedStopY = stopComputedY;
                }
                else
                {
                    mComputedStopX = startComputedX;
                    mComputedStopY = startComputedY;
                    mComputedStartX = stopComputedX;
                    mComputedStartY = stopComputedY;
                }

                // Euclidean distance between the side ends in chart units; the example gives
                // sqrt(25 + 100), about 11.18.
                mLineLength = (float)Math.Abs(Math.Sqrt(Math.Pow((mComputedStartX - mComputedStopX), 2) + Math.Pow((mComputedStartY - mComputedStopY), 2)));
            }

        }

        protected virtual void OnPositionChanging(EventArgs e)
        {
            if (PositionChanging != null)
                PositionChanging(this, e);
        }

        protected virtual void OnPositionChanged(EventArgs e)
        {
            if (PositionChanged != null)
            {
                PositionChanged(this, e);
            }
        }

        protected virtual void OnThicknessChanged(EventArgs e)
        {
            if (ThicknessChanged != null)
            {
                ThicknessChanged(this, e);
            }
        }

        /// <summary>
        /// Tests against Bounds, not the client rectangle.
        /// </summary>
        protected bool PointInWindow(int x, int y)
        {
            return Bounds.Contains(x, y);
        }

        protected bool PointInWindow(Point p)
        {
            return PointInWindow(p.X, p.Y);
        }

        /// <summary>
        /// Converts pixels to units relative to Bounds through the converter; without a converter,
        /// pixel values pass through as units.
        /// </summary>
        protected PointF ToUnits(Point p)
        {
            PointF pt;

            if (mConverter != null)
            {
                pt = new PointF((float)mConverter.ToXUnits(p.X, Bounds), (float)mConverter.ToYUnits(p.Y, Bounds));
            }
            else
            {
                pt = new PointF((float)p.X, (float)p.Y);
            }

            return pt;
        }

        /// <summary>
        /// Used by drag handling and by the handles of the tilted marker; without a converter the
        /// value is returned unchanged.
        /// </summary>
        internal float ToXUnits(float value)
        {
            float newValue = value;

            if (mConverter != null)
            {
                newValue = mConverter.ToXUnits(value, Bounds);
            }

            return newValue;
        }

        internal float ToYUnits(float value)
        {
            float newValue = value;

            if (mConverter != null)
            {
                newValue = mConverter.ToYUnits(value, Bounds);
            }

            return newValue;
        }

        /// <summary>
        /// With a converter, results are truncated by the int cast. Without one, Point.Round
        /// rounds, so 2.6 becomes 3 here but 2 in ToXPixel and ToYPixel.
        /// </summary>
        protected Point ToPixel(PointF u)
        {
            Point p;

            if (mConverter != null)
            {
                p = new Point((int)mConverter.FromXUnits(u.X, Bounds), (int)mConverter.FromYUnits(u.Y, Bounds));
            }
            else
            {
                p = Point.Round(u);
            }

            return p;
        }

        internal Point ToPixel(float x, float y)
        {
            return new Point(ToXPixel(x), ToYPixel(y));
        }

        /// <summary>
        /// Without a converter the cast truncates toward zero, so 2.6 gives 2 and -2.6 gives -2.
        /// </summary>
        internal int ToXPixel(float value)
        {
            int newValue = (int)value;

            if (mConverter != null)
            {
                newValue = (int)mConverter.FromXUnits(value, Bounds);
            }

            return newValue;
        }

        internal int ToYPixel(float value)
        {
            int newValue = (int)value;

            if (mConverter != null)
            {
                newValue = (int)mConverter.FromYUnits(value, Bounds);
            }

            return newValue;
        }

        /// <summary>
        /// Repaints so OnPaint can switch between ForeColor and HighlightedColor as the pointed
        /// state changes; non-selectable markers skip it.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Selectible)
            {
                Refresh();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (Selectible)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Builds the region as a rectangle PixelLineLength long and GetMarkerRegionThickness tall,
        /// laid along the x axis from the start pixel. It is then rotated about the start pixel by
        /// the angle ToPolar reports for the stop pixel.
        /// </summary>
        protected override void AdjustRegion(ref Region reg)
        {
            if (reg != null)
            {
                reg.MakeEmpty();

                Point startPixel = ToPixel(SideStartX, SideStartY);
                Point stopPixel = ToPixel(SideStopX, SideStopY);

                PolarSystem system = new PolarSystem(startPixel.X, startPixel.Y, PixelLineLength);
                PolarCoordinates coord = system.ToPolar(stopPixel.X, stopPixel.Y);

                int region = GetMarkerRegionThickness();

                Rectangle markerRect = new Rectangle(ToXPixel(SideStartX), ToYPixel(SideStartY), (int)PixelLineLength, region);
                // Moves the rectangle up by half its height rounded up, so the line runs through
                // its middle. Height 5 moves it up 3, leaving 3 pixels above the line and 2 below.
                markerRect.Offset(0, -(int)Math.Ceiling(region / 2f));

                reg.Union(markerRect);

                using (Matrix mat = new Matrix())
                {
                    // Rotation is about the start pixel, the rectangle's unrotated left edge, so
                    // the rectangle swings onto the line.
                    mat.RotateAt(coord.Angle.Degrees, new PointF(startPixel.X, startPixel.Y));
                    reg.Transform(mat);
                }

            }
        }

        /// <summary>
        /// When the base test passes, a circle of radius HitOffset around the cursor is intersected
        /// with the marker region. Any overlap counts as a hit, so a thin line can be picked from a
        /// few pixels away.
        /// </summary>
        protected override bool HitTest(Point cursorCoordinates)
        {
            bool hit = false;

            if (base.HitTest(cursorCoordinates))
            {
                using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
                {
                    // Diameter 2 * HitOffset + 1 (7 for the default 3) centres the circle on the
                    // cursor pixel.
                    path.AddEllipse(cursorCoordinates.X - HitOffset, cursorCoordinates.Y - HitOffset, (HitOffset * 2) + 1, (HitOffset * 2) + 1);
                    using (Region reg = new Region(path))
                    {
                        reg.Intersect(Region);
                        using (Matrix mat = new Matrix())
                        {
                            // GetRegionScans lists the rectangles of the intersection; an empty
                            // array means no overlap.
                            if (reg.GetRegionScans(mat).Length != 0)
                            {
                                hit = true;
                            }
                        }
                    }
                }
            }
            return hit;
        }

        /// <summary>
        /// Drags the whole marker: both points move by the cursor delta since the last event. The
        /// delta is converted from pixels to chart units before it is added to the stored coordinates.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Runs only during a drag started by OnMouseDown.
            if (!mLastMovingPoint.IsEmpty)
            {
                // Both positions are converted and subtracted to give the move in units. Adding
                // the same delta to all four values keeps the slope, so horizontal and vertical
                // markers still pass their checks.
                float dy = ToYUnits(e.Y) - ToYUnits(mLastMovingPoint.Y);
                float dx = ToXUnits(e.X) - ToXUnits(mLastMovingPoint.X);

                SetMarkerCoordinates(StartX + dx, StartY + dy, StopX + dx, StopY + dy);

                // Advancing the reference makes each event move the line by its own increment
                // rather than the total since the press.
                mLastMovingPoint = new Point(e.X, e.Y);
                Update();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            mLastMovingPoint = new Point(e.X, e.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mLastMovingPoint = Point.Empty;
        }

        /// <summary>
        /// Draws only the line between the side points, converted to pixels and then offset by the
        /// drawing origin. It uses HighlightedColor when Pointed or Selected.
        /// </summary>
        protected override void OnPaint(WLCPaintEventArgs e)
        {

            Color color = ForeColor;
            if (Pointed || Selected)
            {
                color = HighlightedColor;
            }

            using (Pen p = new Pen(GetDrawingColor(color, false), (float)Thickness))
            {
                int startXPixel = ClientToDrawingX(e.DrawingOrigin, ToXPixel(SideStartX));
                int startYPixel = ClientToDrawingY(e.DrawingOrigin, ToYPixel(SideStartY));
                int stopXPixel = ClientToDrawingX(e.DrawingOrigin, ToXPixel(SideStopX));
                int stopYPixel = ClientToDrawingY(e.DrawingOrigin, ToYPixel(SideStopY));
                e.Graphics.DrawLine(p, startXPixel, startYPixel, stopXPixel, stopYPixel);
            }

            base.OnPaint(e);
        }

        /// <summary>
        /// Recomputes the side points because MarkerBounds falls back to the client rectangle when
        /// no converter is set.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            AdjustInternalSettings();
        }

        /// <summary>
        /// Runs on every converter Changed event and once when a converter is attached, keeping the
        /// side points and region in step with the unit mapping.
        /// </summary>
        private void converterProperties_Changed(object sender, EventArgs e)
        {
            AdjustInternalSettings();
            UpdateRegion();
        }


    }
}
