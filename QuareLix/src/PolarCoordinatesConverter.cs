#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using ObroTo.Math;

#endregion

namespace QuareLix
{
	/// <summary>
	/// Represents an Angle and Radius rotation/amplification Converter.
	/// </summary>
	public class PolarCoordinatesConverter : System.ComponentModel.Component,
		ILocationConverter
	{
        #region Event Declarations

        /// <summary>
		/// Occurs when the display Rotation offset changes.
		/// </summary>
		public event EventHandler RotationOffsetChanged;
		
		/// <summary>
		/// Occurs when the display Amplification ratio changes.
		/// </summary>
		public event EventHandler AmplificationChanged;
		
		/// <summary>
		/// Occurs when this converter state changes.
		/// </summary>
		public event EventHandler SomethingChanged;

        #endregion

        #region Private Members

		/// <summary>
		/// The actual rotation offset value.
		/// </summary>
		private Angle mRotationOffset = new Angle(0);
		/// <summary>
		/// The actual amplification ratio value.
		/// </summary>
		private float mAmplification = 1;
		/// <summary>
		/// The Maximum rotation offset value.
		/// </summary>
		private Angle mMaxRotationOffset = new Angle(0);
		/// <summary>
		/// The radius of the source display.
		/// </summary>
		private float mSourceRadius;
		/// <summary>
		/// The minimum amplification ratio value.
		/// </summary>
		private float mMinAmplificationRatio = 1;
		/// <summary>
		/// The maximum amplification ratio value.
		/// </summary>
		private float mMaxAmplificationRatio = 100;
		/// <summary>
		/// Stored the reference to the polar coordinate system applying to this converter.
		/// </summary>
		private IPolarSystem mPolarSystem;

        #endregion

        #region Construction
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public PolarCoordinatesConverter()
		{
		}


		/// <summary>
		/// Initializes an instance of PolarCoordinatesConverter with
		/// the specifyied rotation offset and amplification ratio.
		/// </summary>
		/// <param name="rotationOffset">An Angle that represents the rotation offset.</param>
		/// <param name="amplification">The amplification ratio.</param>
		public PolarCoordinatesConverter(Angle rotationOffset, float amplification) : this()
		{
			// This constructor does not clamp: the offset and amplification are stored as given
			// and raise no event, unlike the property setters.
			mAmplification = amplification;
			mRotationOffset = rotationOffset;
		}
		
		#endregion

        #region Properties

		/// <summary>
		/// Represents the radius of the source display.
		/// </summary>
		public float SourceRadius
		{
			get { return mSourceRadius; }
			set
			{
				// Exact float comparison; assigning the same radius again raises no event.
				if (mSourceRadius != value)
				{
					mSourceRadius = value;
					OnSomethingChanged(EventArgs.Empty);
				}
			}
		}

		
		/// <summary>
		/// Gets or set the current rotation offset.
		/// </summary>
		public Angle RotationOffset
		{
			get { return mRotationOffset; }
			set
			{
                // The sign is kept and only the magnitude is limited, so with a maximum of 30
                // degrees, -45 becomes -30 and 45 becomes 30. With the default maximum of 0, every
                // offset ends up 0.
                float polarity = value.Degrees < 0 ? -1 : 1;
                float rawValue = Math.Min(Math.Abs(value.Degrees), MaximumRotationOffset.Degrees);
                rawValue *= polarity;
				if (mRotationOffset.Degrees != rawValue)
				{
					// A new Angle is built from the clamped degrees instead of storing the value
					// that was passed in.
					mRotationOffset = new Angle(rawValue);
					OnRotationOffsetChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or set the current amplification ratio.
		/// </summary>
		public float Amplification
		{
			get { return mAmplification; }
			set
			{
				// The upper bound is applied first, then the lower one, so when the minimum is
				// above the maximum the minimum wins.
				float rawValue = (float)Math.Min(value, MaximumAmplificationRatio);
				rawValue = (float)Math.Max(rawValue, MinimumAmplificationRatio);
				if (rawValue != mAmplification)
				{
					mAmplification = rawValue;
					OnAmplificationChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the polar coordinate system to work with.
		/// </summary>
		public IPolarSystem PolarSystem
		{
			get { return mPolarSystem; }
			set 
			{
				if (mPolarSystem != value)
				{
					mPolarSystem = value;
					OnSomethingChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Maximum rotation Offset for this converter.
		/// </summary>
		public Angle MaximumRotationOffset
		{
			// Changing a limit does not re-clamp the current value; it takes effect only on the
			// next assignment.
			get { return mMaxRotationOffset; }
			set { mMaxRotationOffset = value; }
		}

		/// <summary>
		/// Gets or sets the Maximum amplification ratio for this converter.
		/// </summary>
		public float MaximumAmplificationRatio
		{
			get { return mMaxAmplificationRatio; }
			set { mMaxAmplificationRatio = value; }
		}

		/// <summary>
		/// Gets or sets the Minimum amplification ratio for this converter.
		/// </summary>
		public float MinimumAmplificationRatio
		{
			get { return mMinAmplificationRatio; }
			set { mMinAmplificationRatio = value; }
		}

        #endregion

        #region Events Occurs

		/// <summary>
		/// Raises the RotationOffsetChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnRotationOffsetChanged(EventArgs e)
		{
			if (RotationOffsetChanged != null)
			{
				RotationOffsetChanged(this, e);
			}
			// The specific event fires first, then SomethingChanged, so one change raises two
			// events.
			OnSomethingChanged(e);
		}
		/// <summary>
		/// Raises the AmplificationChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnAmplificationChanged(EventArgs e)
		{
			if (AmplificationChanged != null)
			{
				AmplificationChanged(this, e);
			}
			OnSomethingChanged(e);
		}
        /// <summary>
        /// Raises the SomethingChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnSomethingChanged(EventArgs e)
        {
            if (SomethingChanged != null)
            {
                SomethingChanged(this, e);
            }
        }

        #endregion

		#region Public Methods

		/// <summary>
		/// Gets a new Polar Coordinates converter to distant display.
		/// </summary>
		/// <param name="source">A polar coordinate object.</param>
		/// <param name="destinationRadius">The radius of the destination display.</param>
		/// <returns>A converted polar coordinate object.</returns>
		public PolarCoordinates GetConvertedCoordinates(PolarCoordinates source,
			float destinationRadius)
		{
            return new PolarCoordinates()
            {
                Angle = GetConvertedAngle(source.Angle),
                Amplitude = GetConvertedAmplitude(source.Amplitude, destinationRadius)
            };
		}
		/// <summary>
		/// Gets an converted angle value.
		/// </summary>
		/// <param name="source">The original angle value.</param>
		/// <returns>A new angle rotated by the RotationOffset value.</returns>
		public Angle GetConvertedAngle(Angle source)
		{
			// The offset is added with no wrapping in this code; 350 plus 20 wraps only if Angle
			// addition does.
			return source + RotationOffset;
		}
		
		
		/// <summary>
		/// Gets an converted amplitude value.
		/// </summary>
		/// <param name="source">The original amplitude value.</param>
		/// <param name="destinationRadius">The radius of the destination display.</param>
		/// <returns>A new amplitude value ratioed by the destination radius and Amplification value.</returns>
		public float GetConvertedAmplitude(float source,
			float destinationRadius)
		{
			// The amplitude is scaled to the destination radius, then amplified. Source 50 on a
			// radius of 100, a destination radius of 200 and amplification 2 gives 50*200/100*2 =
			// 200. A SourceRadius of 0 gives infinity or NaN.
			return (source * destinationRadius / SourceRadius) * Amplification;
		}
		

		/// <summary>
		/// Gets the Cartesian coordinates from specified polar coordinate.
		/// </summary>
		/// <param name="source">A Polar Coordinate</param>
		/// <returns>A Cartesian Point.</returns>
		public Point GetCartesianCoordinates(PolarCoordinates source)
		{
			PointF ptF = GetCartesianCoordinatesF(source);
			return new Point((int)ptF.X, (int)ptF.Y);
		}

        /// <summary>
        /// Gets the Cartesian coordinates from specified polar coordinate.
        /// </summary>
        /// <param name="source">A Polar Coordinate</param>
        /// <param name="polarOrigin">If the polar origin is specified, the
        /// Cartesian coordinates will be calculated relative to it.</param>
        /// <returns>A Cartesian Point.</returns>
        public PointF GetCartesianCoordinates(PolarCoordinates source, 
            PointF polarOrigin)
        {
            PointF ptF = GetCartesianCoordinatesF(source, polarOrigin);
            // The value is truncated to whole pixels through Point, then widened back to PointF,
            // so the fraction is lost even though PointF is returned.
            return new Point((int)ptF.X, (int)ptF.Y);
        }
		
        /// <summary>
		/// Gets the Cartesian coordinates from specified polar coordinate.
		/// </summary>
		/// <param name="source">A Polar Coordinate</param>
		/// <returns>A Cartesian PointF, to increase accuracy.</returns>
		public PointF GetCartesianCoordinatesF(PolarCoordinates source)
		{
            PointF polarOrigin = PolarSystem != null ?
                new PointF(PolarSystem.OriginX, PolarSystem.OriginY) : new PointF(0, 0);
            // Y is subtracted because screen Y grows downward while polar Y grows upward. With
            // origin (100,100) and polar (10,10) the result is (110,90).
            return new PointF(source.XF + polarOrigin.X, polarOrigin.Y - source.YF);
		}

        /// <summary>
        /// Gets the Cartesian coordinates from specified polar coordinate.
        /// </summary>
        /// <param name="source">A Polar Coordinate</param>
        /// <param name="polarOrigin">If the polar origin is specified, the
        /// Cartesian coordinates will be calculated relative to it.</param>
        /// <returns>A Cartesian PointF, to increase accuracy.</returns>
        public PointF GetCartesianCoordinatesF(PolarCoordinates source, PointF polarOrigin)
        {
            return new PointF(source.XF + polarOrigin.X, polarOrigin.Y - source.YF);
        }

        /// <summary>
        /// Gets the polar coordinates from specified cartesian point.
        /// </summary>
        /// <param name="source">A Cartesian Point.</param>
        /// <returns>A Polar Coordinate.</returns>
        public PolarCoordinates GetPolarCoordinates(Point source)
        {
            return GetPolarCoordinates(new PointF(source.X, source.Y));
        }

        /// <summary>
        /// Gets the polar coordinates from specified cartesian point.
        /// </summary>
        /// <param name="source">A Cartesian Point.</param>
        /// <param name="origin">The cartesian point location of the polar origin.</param>
        /// <returns>A Polar Coordinate.</returns>
        public PolarCoordinates GetPolarCoordinates(Point source, PointF origin)
        {
            return GetPolarCoordinates(new PointF(source.X, source.Y), origin);
        }

        /// <summary>
        /// Gets the polar coordinates from specified cartesian point.
        /// </summary>
        /// <param name="source">A Cartesian PointF.</param>
        /// <returns>A Polar Coordinate.</returns>
        public PolarCoordinates GetPolarCoordinates(PointF source)
        {
            PointF polarOrigin = PolarSystem != null ?
                new PointF(PolarSystem.OriginX, PolarSystem.OriginY) : new PointF(0, 0);
            return GetPolarCoordinates(source, polarOrigin);
        }

        /// <summary>
        /// Gets the polar coordinates from specified cartesian point.
        /// </summary>
        /// <param name="source">A Cartesian PointF.</param>
        /// <param name="origin">The cartesian point location of the polar origin.</param>
        /// <returns>A Polar Coordinate.</returns>
        public PolarCoordinates GetPolarCoordinates(PointF source, PointF origin)
        {
            // The origin is subtracted from the source and Y is flipped, so this is the inverse
            // of the Cartesian conversion above.
            PointF realSource = new PointF(source.X - origin.X, origin.Y - source.Y);
            return PolarCoordinates.FromCartesianCoordinates(realSource.X, realSource.Y);
        }

        #endregion

        #region ILocationConverter Members

        /// <summary>
        /// Gets the converted point.
        /// </summary>
        /// <param name="source">The original location.</param>
        /// <returns>A new converted point.</returns>
        public Point ConvertLocation(Point source)
        {
			PointF ptf = ConvertLocation(new PointF(source.X, source.Y));
            return new Point((int)ptf.X, (int)ptf.Y);
        }
		
        /// <summary>
        /// Gets the converted point.
        /// </summary>
        /// <param name="source">The original location.</param>
        /// <returns>A new converted location.</returns>
        public PointF ConvertLocation(PointF source)
        {
            PolarCoordinates polarSource =
					PolarCoordinates.FromCartesianCoordinates(source.X, source.Y);
            // With no polar system set the radius is the source one and the origin (0,0), as in
            // the methods above.
            polarSource = GetConvertedCoordinates(polarSource, PolarSystem != null ? PolarSystem.Radius : SourceRadius);
            // The input is read as polar relative to (0,0), but the output is placed relative to
            // the polar system origin.
            return GetCartesianCoordinates(polarSource);
        }

        #endregion
  }
}
