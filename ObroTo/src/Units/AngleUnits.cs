namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for AngleUnits.
	/// </summary>
	public enum AngleUnits { Degrees, Radians};
}
