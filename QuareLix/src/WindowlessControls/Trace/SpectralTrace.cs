#region Using Directives

using System;
using System.Drawing;
using UnitsConversion;

#endregion

namespace QuareLix.WindowlessControls.Trace
{
	/// <summary>
	/// Specialized class for spectral trace.
	/// </summary>
    public class SpectralTrace : BaseTrace
    {
        #region Event Declarations

        /// <summary>
        /// Occurs when Data property changes.
        /// </summary>
        public event EventHandler DataChanged;
        
        #endregion

        #region Private Members

		/// <summary>
		/// Stores the actual points to trace.
		/// </summary>
        private PointF[] mData;
		/// <summary>
		/// Stores the reference to the display conversion system.
		/// </summary>
        private IDisplayCoordinatesConverter mConverter = null;

		#endregion

		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public SpectralTrace()
		{

		}

		#endregion

        #region Properties

		/// <summary>
		/// Gets or sets the actual data to trace.
		/// </summary>
        public PointF[] Data
        {
            get { return mData; }
            set
            {
                // Reference comparison only: assigning the same array after changing its contents
                // in place raises no event and no repaint, so callers must pass a new array to
                // show new data.
                if (mData != value)
                {
                    mData = value;
                    // Listeners are notified before the region is rebuilt, so a handler that reads
                    // the region still sees the old one.
                    OnDataChanged(EventArgs.Empty);
                    UpdateRegion();
                    Refresh();
                }
            }
        }

		/// <summary>
		/// Gets or sets the reference to the display conversion system.
		/// </summary>
		public IDisplayCoordinatesConverter Converter
		{
			// Setting the converter does not repaint; the new scaling shows only on the next
			// paint.
			get { return mConverter; }
			set { mConverter = value; }
		}

        #endregion

        #region Protected Methods
        /// <summary>
		/// Gets the actual horizontal value for the data at the specified
		/// amplitude index.
		/// </summary>
		/// <param name="amplitudeIndex">The actual index.</param>
		/// <returns>The point horizontal value scaled to 10 bits.</returns>
        protected float GetXValue(int amplitudeIndex)
        {
            // An index past the end yields 0 instead of throwing, but a null Data still throws
            // here because Length is read without a check. Fractions are kept.
            float value = 0;
            if (amplitudeIndex < mData.Length)
            {
                value = mData[amplitudeIndex].X;
            }
            return value;
        }
		/// <summary>
		/// Gets the actual vertical value for the data at the specified
		/// amplitude index.
		/// </summary>
		/// <param name="amplitudeIndex">The actual index.</param>
		/// <returns>The point vertical value scaled to 10 bits.</returns>
        protected float GetYValue(int amplitudeIndex)
        {
            float value = 0;
            if (amplitudeIndex < mData.Length)
            {
                value = mData[amplitudeIndex].Y;
            }
            return value;
        }

        /// <summary>
        /// Raises the DataChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #endregion

        #region Overrides

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">A PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(WLCPaintEventArgs e)
        {
            // The pen is created even when Data is null and is disposed at the end of the block
            // either way.
            using (Pen penTrace = new Pen(GetDrawingColor(CurrentTraceColor, false), 1))
            {
                if (mData != null && mData.Length >= 2)
                {
                    int count = mData.Length;
                    Point originPoint = new Point(0, 0);
                    // One screen point per data point; DrawLines needs at least two, so shorter
                    // arrays are not drawn.
                    Point[] points = new Point[count];
                    int yMax = int.MaxValue;
                    int yMin = 0;
                    // The vertical range is tracked across the loop, but the values are not used
                    // once drawing is done.
                    yMin = WindowlessControl.ClientToDrawingY(e.DrawingOrigin, 0);
                    yMax = WindowlessControl.ClientToDrawingY(e.DrawingOrigin, Height);
                    for (int index = 0; index < count; index++)
                    {
                        if (Converter != null)
                        {
                            points[index] = new Point(
                                WindowlessControl.ClientToDrawingX(e.DrawingOrigin, (int)Converter.FromXUnits(GetXValue(index), ClientRectangle)),
                                WindowlessControl.ClientToDrawingY(e.DrawingOrigin, (int)Converter.FromYUnits(GetYValue(index), ClientRectangle)));
                        }
                        else
                        {
                            // With no converter, values are taken as raw pixels and Y is flipped
                            // on a 1023-high scale, so Y = 0 draws at 1023 and Y = 1023 draws at
                            // 0.
                            points[index] = new Point(
                                WindowlessControl.ClientToDrawingX(e.DrawingOrigin, (int)GetXValue(index)),
                                WindowlessControl.ClientToDrawingY(e.DrawingOrigin, (int)(1023 - GetYValue(index))));
                        }
                        yMax = Math.Min(yMax, points[index].Y);
                        yMin = Math.Max(yMin, points[index].Y);
                    }

                    e.Graphics.DrawLines(penTrace, points);
                }
            }
            // The base paint runs after the trace, so anything it draws sits on top of the line.
            base.OnPaint(e);
        }

        #endregion
    }
}
