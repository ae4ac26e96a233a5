#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using ObroTo.Math;
using System.Drawing.Drawing2D;

#endregion

namespace QuareLix.WindowlessControls.Trace
{
    /// <summary>
    /// Represents a video vector scope trace.
    /// </summary>
    public class VideoVectorScopeTrace : BaseTrace
    {
        #region Private Members

        /// <summary>
        /// Stores the actual data.
        /// </summary>
        private PolarCoordinates[] mData;
        /// <summary>
        /// Stores the size, in pixel, of the trace.
        /// </summary>
        private int mPixelSize = 2;
        /// <summary>
        /// Stores a reference to this trace polar system (should be the parent panel polarsystem).
        /// </summary>
        private IPolarSystem mParentPolarSystem;
        /// <summary>
        /// Stores a reference to a converter to show REAL data instead of default one.
        /// </summary>
        private PolarCoordinatesConverter mConverter;
        /// <summary>
        /// Stores the mouse down status.
        /// </summary>
        private bool mResizing = false;
        /// <summary>
        /// Stores the actual polar coordinate when the mouse down event triggered.
        /// </summary>
        private PolarCoordinates mPickPoint;
        /// <summary>
        /// Stores the original Amplification value.
        /// </summary>
        private float mOrgAmplification;
        /// <summary>
        /// Stores the original Rotation offset value
        /// </summary>
        private Angle mOrgRotation = new Angle();
        /// <summary>
        /// Stores the last actual polar angle of the mouse while resizing.
        /// </summary>
        private Angle mLastAngle = new Angle();
        /// <summary>
        /// Stores the reference to the converter event handler.
        /// </summary>
        private EventHandler mConverterSomethingChangedHandler;

        #endregion

        #region Construction

        /// <summary>
		/// Default constructor.
		/// </summary>
		public VideoVectorScopeTrace()
		{
            HitOffset = 5;
            Cursor = Cursors.SizeAll;
            // The handler instance is kept so that unsubscribing uses the same delegate that was
            // subscribed.
            mConverterSomethingChangedHandler = new EventHandler(mConverter_SomethingChanged);
            // The converter is still null after construction, so it must be assigned before the
            // trace receives any mouse input.
            Selectible = true;
		}

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the actual trace data.
        /// </summary>
        public PolarCoordinates[] Data
        {
            get { return mData; }
            set
            {
                // Reference comparison; an array changed in place must be reassigned as a new
                // instance to trigger a repaint.
                if (Data != value)
                {
                    mData = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Gets or sets the parent polar system reference.
        /// </summary>
        public IPolarSystem ParentPolarSystem
        {
            get { return mParentPolarSystem; }
            set { mParentPolarSystem = value; }
        }
        /// <summary>
        /// Assign a converter to work with.
        /// </summary>
        public PolarCoordinatesConverter Converter
        {
            // There is no getter, so the converter can only be assigned, not read from outside.
            set
            {
                if (mConverter != value)
                {
                    if (mConverter != null)
                    {
                        // The handler is detached from the old converter so it no longer triggers
                        // repaints of this trace.
                        mConverter.SomethingChanged -= mConverterSomethingChangedHandler;
                    }
                    mConverter = value;
                    if (mConverter != null)
                    {
                        mConverter.SomethingChanged += mConverterSomethingChangedHandler;
                    }
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether the mouse is being resizing.
        /// </summary>
        public bool IsResizing
        {
            get { return mResizing; }
        }

        #endregion

        #region Protected Methods
        /// <summary>
		/// Override for update region.
		/// </summary>
		/// <param name="reg">The current window region.</param>
		protected override void AdjustRegion(ref Region reg)
		{
			try
			{
				// The region becomes the disc of the polar system, so hits and repaints are
				// limited to the scope circle.
				using (GraphicsPath path = new GraphicsPath(FillMode.Winding))
				{
					reg.MakeEmpty();
					path.AddEllipse(
						ParentPolarSystem.OriginX - ParentPolarSystem.Radius, 
						ParentPolarSystem.OriginY - ParentPolarSystem.Radius,
						ParentPolarSystem.Radius * 2,
						ParentPolarSystem.Radius * 2);
					reg.Union(path);
				}
			}
			catch (Exception)
			{
                // Any failure, including a null ParentPolarSystem, falls back to the base region.
                base.AdjustRegion(ref reg);
			}
		}

        /// <summary>
        /// Determines wether the point if the cursor is near the trace data.
        /// </summary>
        /// <param name="cursorCoordinates">The cursor location.</param>
        /// <returns>True if the cursor is near a trace point.</returns>
        protected override bool HitTest(Point cursorCoordinates)
        {
            bool value = false;
            if (base.HitTest(cursorCoordinates) && Data != null)
            {
                int count = Data.Length;
                Rectangle hitBox = new Rectangle(0, 0, HitOffset * 2, HitOffset * 2);
                for (int index = 0; index < count; index++)
                {
                    Point p = new Point(Data[index].X, Data[index].Y);
                    // Points at (0,0) are skipped, so data sitting exactly at the pole can never
                    // be hit.
                    if (!p.IsEmpty)
                    {
                        // mConverter is used without a null check; hit testing with no converter
                        // throws.
                        p = mConverter.ConvertLocation(p);
                        p.Offset(-(hitBox.Width / 2), -(hitBox.Height / 2));
                        hitBox.Location = p;
                        value = hitBox.Contains(cursorCoordinates);
                        if (value)
                        {
                            break;
                        }
                    }
                }
            }
            return value;
        }
        #endregion


        #region Overrides
        /// <summary>
        /// Raises the MouseDown event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The picked point is taken relative to the polar origin with Y inverted, so it
            // matches the polar convention.
            mPickPoint = PolarCoordinates.FromCartesianCoordinates(e.X - mParentPolarSystem.OriginX, mParentPolarSystem.OriginY - e.Y);
            // A drag only starts inside the circle; a press outside leaves mResizing false.
            if (mPickPoint.Amplitude < mParentPolarSystem.Radius)
            {
                mResizing = true;
                // The original values are kept so zoom can be computed as a ratio from the press
                // point, not compounded on each move.
                mOrgAmplification = mConverter.Amplification;
                mOrgRotation = mConverter.RotationOffset;
                mLastAngle = mPickPoint.Angle;
            }
        }
        /// <summary>
        /// Raises the MouseUp event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (IsResizing)
            {
                mResizing = false;
            }
        }
        /// <summary>
        /// Raises the MouseMove event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (IsResizing && (e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                using (Region regOld = new Region(Region.GetRegionData()))
                {
                    PolarCoordinates newPickPoint = PolarCoordinates.FromCartesianCoordinates(e.X - mParentPolarSystem.OriginX, mParentPolarSystem.OriginY - e.Y);

                    // Zoom follows the radius ratio: a press at radius 40 dragged to 80 doubles
                    // the original amplification. A press exactly at the origin divides by zero.
                    mConverter.Amplification = mOrgAmplification * (newPickPoint.Amplitude / mPickPoint.Amplitude);
                    Angle diffAngle = newPickPoint.Angle - mLastAngle;
                    // A jump above 320 degrees is treated as crossing the 0/360 seam. Going from
                    // 355 to 5 gives -350, which is corrected to +10.
                    if (Math.Abs(diffAngle.Degrees) > 320)
                    {
                        if (newPickPoint.Angle > mLastAngle)
                        {
                            diffAngle -= Angle.ThreeSixty;
                        }
                        else
                        {
                            diffAngle += Angle.ThreeSixty;
                        }
                    }
                    Angle oldOffset = mConverter.RotationOffset;
                    Angle newOffset = oldOffset + diffAngle;
                    mConverter.RotationOffset = newOffset;
                    // The setter clamps. When the offset hits its limit, the unused part of the
                    // turn is kept in mLastAngle, so the pointer has to come back past the limit
                    // before rotation resumes.
                    if (mConverter.RotationOffset != oldOffset)
                    {
                        if (mConverter.RotationOffset == newOffset)
                        {
                            mLastAngle = newPickPoint.Angle;
                        }
                        else
                        {
                            mLastAngle = newPickPoint.Angle + (mConverter.RotationOffset - newOffset);
                        }
                    }

                    UpdateRegion();
                    // The old and new regions are joined so that both the area being left and the
                    // area being entered are repainted.
                    regOld.Union(Region);
                    Refresh(regOld);
                    Refresh();
                }
                // Forces pending paints to run right away, so the trace follows the pointer during
                // the drag.
                Update();
            }
        }
        /// <summary>
        /// Raises the Paint event.
        /// </summary>
        /// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(WLCPaintEventArgs e)
        {
            if (ParentPolarSystem != null && mData != null && mConverter != null)
            {
                using (Brush brush = new SolidBrush(GetDrawingColor(CurrentTraceColor, false)))
                {
                    Size traceSize = new Size(mPixelSize, mPixelSize);
                    Point traceLocation = new Point(0, 0);
                    Rectangle traceRect = new Rectangle(traceLocation, traceSize);
                    for (int index = 0; index < mData.Length; index++)
                    {
                        PolarCoordinates converted = mConverter.GetConvertedCoordinates(mData[index], ParentPolarSystem.Radius);
                        // Points scaled beyond the radius are not drawn, which clips the zoomed
                        // trace to the circle.
                        if (converted.Amplitude < mParentPolarSystem.Radius)
                        {
                            PointF center = Trigo.GetPolarCartesianPosition(converted);
                            center = Cartesian.GetOffsetedGraphicalPosition(
                                center, ParentPolarSystem.OriginX, ParentPolarSystem.OriginY);

                            // Truncation puts the top-left corner of the square on the point, so
                            // each dot extends right and down by mPixelSize.
                            traceLocation.X = (int)center.X;
                            traceLocation.Y = (int)center.Y;
                            traceRect.Location = traceLocation;
                            e.Graphics.FillRectangle(brush, traceRect);
                        }
                    }
                }
            }
            base.OnPaint(e);
        }

        private void mConverter_SomethingChanged(object sender, EventArgs e)
        {
            Refresh(ClientRectangle);
        }

        #endregion
    }
}
