/*
 * Stores a signal level internally in dBmV and exposes it in dBuV, in dBm at 50 or 75 ohms, in mV
 * and in mW; each property converts through Convert. Convert reaches any unit by going through
 * dBmV and uses the coaxial impedance for the power-based conversions. When no impedance is given,
 * it uses 75 ohms.
 */
using System;

namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for Tension.
	/// </summary>
	public struct Tension
	{
		/// <summary>
		/// Level in dBmV; the default struct value is 0 dBmV.
		/// </summary>
		double	mTension;
		public enum CoaxialImpedenceTypes
		{
			/// <summary>
			/// Each enum value is the impedance in ohms and is used directly as a number in the mV
			/// and mW formulas.
			/// </summary>
			Ohm50 = 50,
			Ohm75 = 75,
		}

		#region properties
		public double dBmV
		{
			get {return mTension;}
			set {mTension = value;}
		}

		public double dBuV
		{
			get {return Convert(mTension, DefaultUnits.dBmV, DefaultUnits.dBuV);}
			set {mTension = Convert(value, DefaultUnits.dBuV, DefaultUnits.dBmV);}
		}

		public double dBm50Ohms
		{
			get {return Convert(mTension, DefaultUnits.dBmV, DefaultUnits.dBm, CoaxialImpedenceTypes.Ohm50);}
			set {mTension = Convert(value, DefaultUnits.dBm, DefaultUnits.dBmV, CoaxialImpedenceTypes.Ohm50);}
		}

		public double dBm75Ohms
		{
			get {return Convert(mTension, DefaultUnits.dBmV, DefaultUnits.dBm, CoaxialImpedenceTypes.Ohm75);}
			set {mTension = Convert(value, DefaultUnits.dBm, DefaultUnits.dBmV, CoaxialImpedenceTypes.Ohm75);}
		}

		public double mV
		{
			get {return Convert(mTension, DefaultUnits.dBmV, DefaultUnits.mV);}
			set {mTension = Convert(value, DefaultUnits.mV, DefaultUnits.dBmV);}
		}

		public double mW
		{
			get {return Convert(mTension, DefaultUnits.dBmV, DefaultUnits.mW);}
			set {mTension = Convert(value, DefaultUnits.mW, DefaultUnits.dBmV);}
		}
		#endregion

		public static double Convert(double SourceValue, DefaultUnits SourceType, DefaultUnits ResultType)
		{
			return Convert(SourceValue, SourceType, ResultType, CoaxialImpedenceTypes.Ohm75);
		}

		public static double Convert(double SourceValue, DefaultUnits SourceType, DefaultUnits ResultType, CoaxialImpedenceTypes ImpedenceType)
		{
			double ReturnValue = SourceValue;
			
			if (SourceType == ResultType)
				return ReturnValue;

			// Two non-dBmV units are converted in two steps: first to dBmV here, then from dBmV to
			// the target in the switch below.
			if ((SourceType != DefaultUnits.dBmV) && (ResultType != DefaultUnits.dBmV))
				SourceValue = Convert(SourceValue, SourceType, DefaultUnits.dBmV, ImpedenceType);
			
			switch (ResultType)
			{
				case DefaultUnits.dBm:
				{
					switch (ImpedenceType)
					{
						case CoaxialImpedenceTypes.Ohm50:
							// Fixed offsets between dBm and dBmV for each impedance; at 75 ohms,
							// 48.8 dBmV gives 0 dBm.
							ReturnValue = SourceValue - 47;
							break;
						case CoaxialImpedenceTypes.Ohm75:
							ReturnValue = SourceValue - 48.8;
							break;
					}
					break;
				}
                
				case DefaultUnits.mV:
					// Volts come from power times resistance: mW times ohms/1000 gives V², and the
					// square root times 1000 gives mV. At 75 ohms, 48.8 dBmV is 1 mW, which gives
					// 0.075 V², about 0.274 V, or about 274 mV.
					ReturnValue = Convert(SourceValue, DefaultUnits.dBmV, DefaultUnits.mW, ImpedenceType) * ((int)ImpedenceType/1000.0);
					ReturnValue = 1000*(System.Math.Sqrt(ReturnValue));
					break;
				
				case DefaultUnits.dBmV:
					switch(SourceType)
					{
						case DefaultUnits.dBm:
						{
							switch (ImpedenceType)
							{
								case CoaxialImpedenceTypes.Ohm50:
									ReturnValue = SourceValue + 47;
									break;
								case CoaxialImpedenceTypes.Ohm75:
									ReturnValue = SourceValue + 48.8;
									break;
							}
							break;
						}
						case DefaultUnits.dBuV:
							ReturnValue = SourceValue - 60;
							break;
						case DefaultUnits.mW:
							// Ten times log10 of mW gives dBm, so 1 mW is 0 dBm, which is then
							// shifted to dBmV; 0 mW gives negative infinity.
							ReturnValue = Convert(10*System.Math.Log10(SourceValue), DefaultUnits.dBm, DefaultUnits.dBmV, ImpedenceType);
							break;
						case DefaultUnits.mV:
							// Reverses the mV case: (mV/1000)² divided by ohms/1000 gives mW,
							// which is then converted to dBmV.
							ReturnValue = System.Math.Pow((SourceValue/1000.0), 2) / ((int)ImpedenceType/1000.0);
							ReturnValue = Convert(ReturnValue, DefaultUnits.mW, DefaultUnits.dBmV, ImpedenceType);
							break;
					}
					break;
				
				case DefaultUnits.dBuV:
					// dBuV is dBmV plus 60, so 0 dBmV is 60 dBuV.
					ReturnValue = SourceValue + 60;
					break;
				case DefaultUnits.mW:
					ReturnValue = System.Math.Pow(10, Convert(SourceValue, DefaultUnits.dBmV, DefaultUnits.dBm, ImpedenceType) / 10);
					break;
			}
			return ReturnValue;
		}

	}
}
