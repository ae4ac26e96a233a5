namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for UnitsOfMeasure.
	/// </summary>
	public enum DefaultUnits {None, dB, dBm, dBmV, dBuV, mV, mW, GHz, MHz, KHz, Hz, Amperes, Days, Hours, Minutes, Seconds, MilliSeconds, MicroSeconds, Celsius, Farenheits, Percents, Degrees, Radians, Watts, Unknown};

}
