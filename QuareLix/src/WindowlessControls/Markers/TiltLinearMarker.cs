/*
 * Provides a marker at any angle whose two defining points are set by two small round handles,
 * which are child controls. When a handle moves, its PositionChanged handler converts the handle's
 * pixel Location to units and forces SetMarkerCoordinates. In the other direction, the marker's
 * OnPositionChanged moves both handles onto the defining points by setting Location directly, so
 * no handle event fires back. The marker stays hidden until each handle has been placed once, by
 * dragging or through StartPoint and StopPoint. Handles convert coordinates through the owning
 * marker's converter and Bounds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using UnitsConversion;
using ObroTo.Math;
using System.Windows.Forms;
using ObroTo;

namespace QuareLix.WindowlessControls.Markers
{
    public class TiltLinearMarker : LinearMarker
    {
        private MovingZone mZoneStart;
        private MovingZone mZoneStop;
        /// <summary>
        /// Handle radius in pixels. Handle Size is taken from it only in the constructor, and
        /// GetMarkerRegionThickness adds its diameter.
        /// </summary>
        private int mPickersRadius = 3;
        /// <summary>
        /// Set once the matching handle has been placed; the marker turns Visible only when both
        /// are set.
        /// </summary>
        private bool mStartSet;
        private bool mStopSet;

        public TiltLinearMarker()
        {
            Cursor = Cursors.SizeAll;
            mZoneStart = new MovingZone(this);
            mZoneStop = new MovingZone(this);
            mZoneStart.Size = new Size(PickersRadius * 2, PickersRadius * 2);
            mZoneStop.Size = new Size(PickersRadius * 2, PickersRadius * 2);
            mZoneStop.Selectible = true;
            mZoneStart.Selectible = true;
            ChildControls.Add(mZoneStart);
            ChildControls.Add(mZoneStop);
            // Hidden until both handles have been placed.
            Visible = false;

            mZoneStart.PositionChanged += new EventHandler(mZoneStart_PositionChanged);

            mZoneStop.PositionChanged += new EventHandler(mZoneStop_PositionChanged);
        }

        /// <summary>
        /// In whole chart units. The setter also calls the handler directly, because
        /// PositionInUnits raises PositionChanged only when the pixel location changes; when it
        /// does change, the handler runs twice.
        /// </summary>
        public Point StartPoint
        {
            get { return mZoneStart.PositionInUnits; }
            set
            {
                mZoneStart.PositionInUnits = value;
                mZoneStart_PositionChanged(null, null);
            }

        }
        public Point StopPoint
        {
            get { return mZoneStop.PositionInUnits; }
            set
            {
                mZoneStop.PositionInUnits = value;
                mZoneStop_PositionChanged(null, null);
            }

        }

        public MovingZone ZoneStart
        {
            get { return mZoneStart; }
        }

        public MovingZone ZoneStop
        {
            get { return mZoneStop; }
        }

        public int PickersRadius
        {
            get { return mPickersRadius; }
            set
            {
                if (PickersRadius != value)
                {
                    mPickersRadius = value;
                }
            }
        }

        /// <summary>
        /// The region used is the computed marker rectangle, rotated about the start pixel.
        /// </summary>
        protected override void AdjustRegion(ref Region reg)
        {
            if (reg != null)
            {
                reg.MakeEmpty();

                Point startPixel = ToPixel(SideStartX, SideStartY);
                Point stopPixel = ToPixel(SideStopX, SideStopY);
                // Only the angle and amplitude of the stop pixel, seen from the start pixel, are
                // used below.
                PolarSystem system = new PolarSystem(startPixel.X, startPixel.Y, 3);
                PolarCoordinates coord = system.ToPolar(stopPixel.X, stopPixel.Y);

                int region = GetMarkerRegionThickness();

                // The length comes from the polar amplitude here, where the base class uses
                // PixelLineLength.
                Rectangle markerRect = new Rectangle(ToXPixel(SideStartX), ToYPixel(SideStartY), (int)coord.Amplitude, region);
                markerRect.Offset(0, -(int)Math.Ceiling(region / 2f));



                reg.Union(markerRect);
                using (Matrix mat = new Matrix())
                {
                    mat.RotateAt(coord.Angle.Degrees, new PointF(startPixel.X, startPixel.Y));
                    reg.Transform(mat);
                }

            }
        }

        /// <summary>
        /// Adds the handle diameter to the base height; Thickness 1 with radius 3 gives 5 + 6 = 11.
        /// </summary>
        protected override int GetMarkerRegionThickness()
        {
            return base.GetMarkerRegionThickness() + PickersRadius * 2;
        }

        /// <summary>
        /// Setting Location rather than PositionInPixels moves the handles without raising their
        /// PositionChanged, which would call back into SetMarkerCoordinates.
        /// </summary>
        protected override void OnPositionChanged(EventArgs e)
        {
            base.OnPositionChanged(e);
            mZoneStart.Location = ToPixel(StartX, StartY);
            mZoneStop.Location = ToPixel(StopX, StopY);
        }

        /// <summary>
        /// force makes the update run even when the converted values equal the current start, such
        /// as when StartPoint is set to its present value.
        /// </summary>
        private void mZoneStart_PositionChanged(object sender, EventArgs e)
        {
            float newStartX = ToXUnits(mZoneStart.Location.X);
            float newStartY = ToYUnits(mZoneStart.Location.Y);
            SetMarkerCoordinates(newStartX, newStartY, StopX, StopY, true);
            mZoneStart.Visible = true;
            mStartSet = true;

            if (mStopSet)
            {
                Visible = true;
            }
            OnPositionChanged(e);
        }

        /// <summary>
        /// Mirror of the start handler for the stop point.
        /// </summary>
        private void mZoneStop_PositionChanged(object sender, EventArgs e)
        {
            float newStopX = ToXUnits(mZoneStop.Location.X);
            float newStopY = ToYUnits(mZoneStop.Location.Y);
            SetMarkerCoordinates(StartX, StartY, newStopX, newStopY, true);
            mZoneStop.Visible = true;
            mStopSet = true;
            if (mStartSet)
            {
                Visible = true;
            }
        }

        /// <summary>
        /// Round, draggable handle for one end of the marker. It converts through the owning marker
        /// and reports moves through PositionChanged, which the marker handles.
        /// </summary>
        public class MovingZone : WindowlessControl
        {
            private TiltLinearMarker mTiltLinearMarker;
            private Point mPickPoint = Point.Empty;

            public MovingZone(TiltLinearMarker TiltMarker)
            {
                mTiltLinearMarker = TiltMarker;
                Dock = DockStyle.None;
                LocationOrigin = LocationOrigins.Center;
                Visible = false;
                Cursor = Cursors.Cross;
            }


            #region patotte

            /// <summary>
            /// Location in the parent's pixels. A different value moves the handle, raises
            /// PositionChanged and rebuilds the region; an equal value does nothing.
            /// </summary>
            public Point PositionInPixels
            {
                get
                {
                    return this.Location;
                }
                set
                {
                    if (PositionInPixels != value)
                    {
                        Location = value;
                        OnPositionChanged(EventArgs.Empty);
                        UpdateRegion();
                    }
                }
            }

            /// <summary>
            /// Reading truncates units to int. Writing converts to pixels first, so two unit values
            /// that map to the same pixel raise nothing.
            /// </summary>
            public Point PositionInUnits
            {
                get
                {
                    return new Point((int)ToXUnits(Location.X), (int)ToYUnits(Location.Y));
                }
                set
                {
                    Point newLoc = new Point(ToXPixel(value.X), ToYPixel(value.Y));
                    if (PositionInPixels != newLoc)
                    {
                        Location = newLoc;
                        OnPositionChanged(EventArgs.Empty);
                        UpdateRegion();
                    }
                }
            }

            #endregion


            public event EventHandler PositionChanged;



            /// <summary>
            /// Conversions delegate to the owning marker, so the handle uses the marker's converter
            /// and Bounds, not its own.
            /// </summary>
            protected float ToXUnits(float value)
            {
                float newValue = value;

                newValue = mTiltLinearMarker.ToXUnits(value);

                return newValue;
            }

            protected float ToYUnits(float value)
            {
                float newValue = value;

                newValue = mTiltLinearMarker.ToYUnits(value);

                return newValue;
            }
            protected Point ToPixel(float x, float y)
            {
                return new Point(ToXPixel(x), ToYPixel(y));
            }

            protected int ToXPixel(float value)
            {
                int newValue = (int)value;

                newValue = mTiltLinearMarker.ToXPixel(value);

                return newValue;
            }

            protected int ToYPixel(float value)
            {
                int newValue = (int)value;

                newValue = mTiltLinearMarker.ToYPixel(value);

                return newValue;
            }

            protected virtual void OnPositionChanged(EventArgs e)
            {
                if (PositionChanged != null)
                    PositionChanged(this, e);
            }

            /// <summary>
            /// Fills an ellipse over the client rectangle, using the marker's HighlightedColor when
            /// the handle is Selected and its ForeColor otherwise.
            /// </summary>
            protected override void OnPaint(WLCPaintEventArgs e)
            {
                Color color;
                if (Selected)
                {
                    color = mTiltLinearMarker.HighlightedColor;
                }
                else
                {
                    color = mTiltLinearMarker.ForeColor;
                }

                Brush b = new SolidBrush(color);
                e.Graphics.FillEllipse(b, ClientToDrawing(e.DrawingOrigin, ClientRectangle));
                b.Dispose();
                base.OnPaint(e);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);

                // Marks a drag in progress. Point.Empty means none, so a press at client (0,0) is
                // ignored.
                mPickPoint = new Point(e.X, e.Y);

            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                if (!mPickPoint.IsEmpty)
                {
                    // Each move places the handle at the cursor in parent coordinates. This raises
                    // PositionChanged, which reshapes the marker.
                    this.PositionInPixels = this.ClientToParent(e.X, e.Y);
                }
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                mPickPoint = Point.Empty;

            }
            /// <summary>
            /// The region is the whole client rectangle, square although the handle is painted
            /// round.
            /// </summary>
            protected override void AdjustRegion(ref Region reg)
            {
                reg.MakeEmpty();
                reg.Union(ClientRectangle);
            }

            protected override void AdjustRegionRectangle(ref Rectangle rect)
            {
                rect = Rectangle.Empty;
                rect = ClientRectangle;
            }
        }
    }
}
