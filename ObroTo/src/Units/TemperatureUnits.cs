namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for TemperatureUnits.
	/// </summary>
	public enum TemperatureUnits {Celsius, Farenheits};
}
