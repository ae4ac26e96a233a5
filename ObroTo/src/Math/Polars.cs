/*
 * Converts points between Cartesian coordinates and polar coordinates (angle plus amplitude)
 * measured from an origin. PolarSystem holds an origin and a radius. Its ToPolar subtracts the
 * origin and calls PolarCoordinates.FromCartesianCoordinates, and its ToCartesian adds the origin
 * back to the point's Cartesian projection. PolarCoordinates derives its angle from an arcsine
 * that is corrected by the quadrant number from Cartesian.GetCadran. It can also rotate a point
 * about its own origin or about any other point, and scale the amplitude.
 */
using System;
using System.Drawing;

namespace ObroTo.Math
{
	/// <summary>
	/// Read-only view of a polar reference frame, which lets the static conversions accept any
	/// frame type.
	/// </summary>
	public interface IPolarSystem
	{
		PointF Origin{get;}
		float OriginX{get;}
		float OriginY{get;}
		float Radius{get;}
	}

	/// <summary>
	/// This struct stores a polar coordinates system
	/// </summary>
	public struct PolarSystem : IPolarSystem
	{
		float mOrgX;
		float mOrgY;
		float mRadius;

		public PolarSystem(PointF origin, float radius)
		{
			mOrgX = origin.X;
			mOrgY = origin.Y;
			mRadius = radius;
		}

		public PolarSystem(float orgX, float orgY, float radius)
		{
			mOrgX = orgX;
			mOrgY = orgY;
			mRadius = radius;
		}

		public PolarCoordinates ToPolar(PointF pt)
		{
            return this.ToPolar(pt.X,pt.Y);
		}

		public PolarCoordinates ToPolar(float x, float y)
		{
            return PolarSystem.ToPolar(x, y, this);
		}

		public PointF ToCartesian(PolarCoordinates polar)
		{
			return ToCartesian(polar, this);
		}

		/// <summary>
		/// Only the origin is used here: for origin (10, 5) and a polar point projecting to (3, 4),
		/// the result is (13, 9).
		/// </summary>
		public static PointF ToCartesian(PolarCoordinates polar, IPolarSystem ps)
		{			
            PointF tempPt = polar.CartesianCoordinatesF;
            PointF retPt = new PointF(tempPt.X + ps.OriginX, tempPt.Y + ps.OriginY);
            return retPt;
		}

		public static PolarCoordinates ToPolar(PointF pt, IPolarSystem ps)
		{
            return PolarSystem.ToPolar(pt.X, pt.Y, ps);
        }

		public static PolarCoordinates ToPolar(float x, float y, IPolarSystem ps)
		{
            // Shifts the point so that the origin becomes (0, 0) before converting; ToCartesian
            // undoes this shift.
            return PolarCoordinates.FromCartesianCoordinates(x - ps.OriginX, y - ps.OriginY);
        }


		public PointF Origin
		{
			get{return new PointF(OriginX, OriginY);}
		}

		public float OriginX
		{
			get{return mOrgX;}
		}

		public float OriginY
		{
			get{return mOrgY;}
		}

		public float Radius
		{
			get{return mRadius;}
		}
	}

	/// <summary>
	/// This struct stores a polar coordiantes point system
	/// </summary>
	public struct PolarCoordinates
	{
		private Angle mAngle;
		private float mAmplitude;
        
        public PolarCoordinates(Angle angle, float amplitude)
        {
            mAngle = angle;
            mAmplitude = amplitude;
        }

		#region properties
		public Angle Angle
		{
			get{return mAngle;}
			set{mAngle = value;}
		}

		public float Amplitude
		{
			get{return mAmplitude;}
			set{mAmplitude = value;}
		}

        // Added the X property
        public float XF
        {
            // Projects onto the X axis relative to the frame origin, using the angle in radians
            // from Angle.Radians.
            get { return (float)(this.Amplitude * System.Math.Cos(this.Angle.Radians)); }
        }

        // Added the Y propertu
        public float YF
        {
            get { return (float)(this.Amplitude * System.Math.Sin(this.Angle.Radians)); }
        }

        public PointF CartesianCoordinatesF
        {
            get { return new PointF(this.XF, this.YF); }
        }

        public int X
        {
            // The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
            get { return (int)XF; }
        }

        public int Y
        {
            get { return (int)YF; }
        }

		public Point CartesianCoordinates
		{
            get { return new Point(this.X, this.Y); }
        }
        #endregion

        /// <summary>
        /// Creates a polar coordinate system instance convered by the given cartesian coordinates
        /// </summary>
        /// <param name="location">Cartesian coordinates</param>
        /// <returns>A PolarCoordinates instance</returns>
        public static PolarCoordinates FromCartesianCoordinates(PointF location)
        {
            return PolarCoordinates.FromCartesianCoordinates(location.X, location.Y);
        }

        /// <summary>
        /// Creates a polar coordinate system instance convered by the given cartesian coordinates
        /// </summary>
        /// <param name="X">Origin X cartesian coordinates</param>
        /// <param name="Y">Origin Y cartesian coordinates</param>
        /// <returns>A PolarCoordinates instance</returns>
        public static PolarCoordinates FromCartesianCoordinates(float X, float Y)
        {
            // The amplitude is the Euclidean distance from the origin, so (3, 4) gives 5.
            float newAmplitude = (float)System.Math.Sqrt(System.Math.Pow(X, 2) + System.Math.Pow(Y, 2));
            // The origin has no direction, so it maps to angle 0 and amplitude 0; this also avoids
            // the division by zero below.
            if (newAmplitude == 0) return new PolarCoordinates(new Angle(0f, Angle.AngleSystems.Radian), 0f);
            // Arcsine only yields values from -π/2 to π/2, so the quadrant correction below is
            // needed for points left of or below the X axis.
            Angle newAngle = new Angle((float)System.Math.Asin(Y / newAmplitude), Angle.AngleSystems.Radian);            

            // GetCadran returns 0 for X>0,Y>0, 1 for X<=0,Y>0, 2 for X<=0,Y<=0 and 3 for X>0,Y<=0.
            // For (-1, 1) the arcsine is π/4, and case 1 gives OneEighty minus π/4. For (1, -1)
            // the arcsine is -π/4, and case 3 gives ThreeSixty minus π/4. A point on the positive
            // X axis such as (2, 0) lands in case 3 and gets ThreeSixty rather than zero.
            switch (Cartesian.GetCadran(X, Y))
            {
                case 1:
                case 2:
                    newAngle = Angle.OneEighty - newAngle;
                    break;
                case 3:
                    newAngle = Angle.ThreeSixty + newAngle;
                    break;
            }
            return new PolarCoordinates(newAngle, newAmplitude);
        }

        public PolarCoordinates Rotate(Angle rotationOffset)
        {
            // Adds the offset to the angle and keeps the amplitude; no wrapping of the angle is
            // done here.
            return new PolarCoordinates(this.Angle + rotationOffset, this.Amplitude);
        }

        public PolarCoordinates Rotate(Angle rotationOffset, IPolarSystem polarSystem)
        {
            return this.Rotate(rotationOffset, polarSystem.OriginX, polarSystem.OriginY);
        }

        /// <summary>
        /// Works in Cartesian space: it shifts the point so that the rotation origin becomes (0,
        /// 0), rotates about that origin, then shifts back. The returned coordinates therefore stay
        /// relative to this point's own reference, not to the rotation origin.
        /// </summary>
        public PolarCoordinates Rotate(Angle rotationOffset, float rotationOriginX, float rotationOriginY)
        {
            // Get the origin 
            float originalX = this.XF;
            float originalY = this.YF;

            // Update the reference transform to match the given rotation origin
            float updatedX = originalX - rotationOriginX;
            float updatedY = originalY - rotationOriginY;

            // Backup the updated cartesian coordinates to have access to the polar system
            PolarCoordinates updatedCoordinates = PolarCoordinates.FromCartesianCoordinates(updatedX, updatedY);

            // Do the rotation
            PolarCoordinates rotated = updatedCoordinates.Rotate(rotationOffset);

            // Return the cartesian translation
            return FromCartesianCoordinates(rotated.XF+rotationOriginX, rotated.YF+rotationOriginY);
        }

        public PolarCoordinates Rotate(Angle rotationOffset, PointF rotationOrigin)
        {
            return this.Rotate(rotationOffset, rotationOrigin.X, rotationOrigin.Y);
        }

        public PolarCoordinates Amplify(float ratio)
        {
            // A negative ratio gives a negative amplitude, which XF and YF project to the point
            // mirrored through the origin.
            return new PolarCoordinates(this.Angle, this.Amplitude * ratio);
        }
	}
}
