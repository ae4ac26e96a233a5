namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for TensionUnits.
	/// </summary>
	public enum TensionUnits{dBmV, dBuV};
}
