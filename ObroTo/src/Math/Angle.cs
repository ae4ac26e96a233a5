/*
 * Holds an angle as a float number of degrees, converts to and from radians, and provides
 * arithmetic and comparisons. Arithmetic works on raw degrees without wrapping, while ==, !=, <,
 * >, <= and >= first reduce both sides with ToModulated. Equals and GetHashCode use the raw value
 * instead.
 */
using System;

namespace ObroTo.Math
{
	public struct Angle
	{
		public enum AngleSystems {Radian = 0, Degree}

		public static readonly Angle Zero;
		public static readonly Angle Ninety;
		public static readonly Angle OneEighty;
		public static readonly Angle TwoSeventy;
		public static readonly Angle ThreeSixty;

		/// <summary>
		/// These angles are in degrees; Zero holds 0, the same value as default(Angle).
		/// </summary>
		static Angle()
		{
			Zero = new Angle(0);
			Ninety = new Angle(90);
			OneEighty = new Angle(180);
			TwoSeventy = new Angle(270);
			ThreeSixty = new Angle(360);
		}

		private float mfValue;

		/// <summary>
		/// The single-argument constructor always takes degrees.
		/// </summary>
		public Angle( float degrees)
		{
			mfValue = degrees;
		}

		public Angle( float value, AngleSystems system)
		{
			switch (system)
			{
				case AngleSystems.Degree:
				mfValue = value;
				break;
				// Goes through the float overload of ToDegrees; for example, π/2 gives about 90.
				case AngleSystems.Radian:
				mfValue = ToDegrees(value);
				break;
				// Reached only for an integer cast to AngleSystems that names no member.
				default:
				mfValue = 0;
				break;
			}
		}

		public Angle(Angle other)
		{
			mfValue	= other.Degrees;
		}

		public Double Radians
		{
			get { return ToRadians(mfValue);}
		}

		public float Degrees
		{
			get { return mfValue;}
		}

		#region operator overloads

		public static Angle operator + (Angle first, Angle second)
		{
			return new Angle( first.Degrees + second.Degrees);
		}

		public static Angle operator - (Angle first, Angle second)
		{
			return new Angle( first.Degrees - second.Degrees);
		}

		/// <summary>
		/// Multiplies the degree values directly, so 90° * 2° gives 180°.
		/// </summary>
		public static Angle operator * (Angle first, Angle second)
		{
			return new Angle( first.Degrees * second.Degrees);
		}

		public static Angle operator * (Angle first, float multiplier)
		{
			return new Angle( first.Degrees * multiplier);
		}

		public static Angle operator * (Angle first, double multiplier)
		{
			return new Angle( (float) (first.Degrees * multiplier));
		}

		public static Angle operator / (Angle first, Angle second)
		{
			return new Angle( first.Degrees / second.Degrees);
		}

		public static Angle operator / (Angle first, float divider)
		{
			return new Angle( first.Degrees / divider);
		}

		public static Angle operator / (Angle first, double divider)
		{
			return new Angle( (float) (first.Degrees / divider));
		}


		#region Comparisons
		/// <summary>
		/// 370 and 10 compare equal because 370 % 360 is 10. The % keeps the sign, so -90 stays
		/// -90; it is not equal to 270 and is less than 0.
		/// </summary>
		public static bool operator == (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return (modulatedFirst.Degrees == second.ToModulated().Degrees);
		}

		public static bool operator != (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return !(modulatedFirst.Degrees == second.ToModulated().Degrees);
		}

		public static bool operator < (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return modulatedFirst.Degrees < second.ToModulated().Degrees;
		}

		public static bool operator > (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return modulatedFirst.Degrees > second.ToModulated().Degrees;
		}

		public static bool operator <= (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return modulatedFirst.Degrees <= second.ToModulated().Degrees;
		}

		public static bool operator >= (Angle first, Angle second)
		{
			Angle modulatedFirst = first.ToModulated();
			return modulatedFirst.Degrees >= second.ToModulated().Degrees;
		}

		public override bool Equals(object obj)
		{
			bool bEqual = false;
			// Compares raw degrees, so 370 and 10 are == but not Equals; this matches GetHashCode,
			// which also hashes the raw value.
			if ( obj != null && obj.GetType().IsAssignableFrom( this.GetType()))
			{
				bEqual = this.Degrees == ((Angle) obj).Degrees;
			}
			return bEqual;
		}

		public override int GetHashCode()
		{
			return mfValue.GetHashCode();
		}
		#endregion

		#endregion

		public static double ToRadians( double dDegree)
		{
			// Multiplies by π/180; for example, 180 degrees gives π.
			return dDegree * Convert.ToDouble(System.Math.PI / 180);
		}
		public static double ToDegrees( double dRadian)
		{
			return dRadian / Convert.ToDouble(System.Math.PI / 180);
		}
		public static float ToRadians( float fDegree)
		{
			return fDegree * Convert.ToSingle(System.Math.PI / 180);
		}
		public static float ToDegrees( float fRadian)
		{
			return fRadian / Convert.ToSingle(System.Math.PI / 180);
		}

		        
		/// <summary>
		/// C#'s % keeps the dividend's sign: 450 gives 90 and -450 gives -90, so results lie
		/// strictly between -360 and 360.
		/// </summary>
		public Angle ToModulated()
		{
			return new Angle( mfValue % 360);
		}
	}
}
