/*
 * Converts polar coordinates to Cartesian points and sorts an angle into one of four 90-degree
 * quadrants.
 */
using System;
using System.Drawing;

namespace ObroTo.Math
{
	/// <summary>
	/// Summary description for Trigo.
	/// </summary>
	public sealed class Trigo
	{
		public static PointF GetPolarCartesianPosition(PolarCoordinates coordinate)
		{
			return GetPolarCartesianPosition(coordinate.Angle , coordinate.Amplitude);
		}

		public static PointF GetPolarCartesianPosition (Angle angle , float fLength)
		{
			PointF	cooRes = new PointF ((float)(fLength*System.Math.Cos(angle.Radians)) , (float)(fLength*System.Math.Sin(angle.Radians))) ;
			return cooRes ;
		}

		public static int GetCadran(Angle angle)
		{
			double deg = angle.Degrees % 360.0;
			// C# % keeps the dividend's sign, so -30 stays -30 and becomes 330 here, giving
			// quadrant 3 (range 0 to 3).
			if (deg < 0) deg = 360 + deg;

			return (int)(deg/90.0) ;
		}
	}
}
