namespace ObroTo.Xml
{
	/// <summary>
	/// Summary description for Ixmlized.
	/// </summary>
	public interface Ixmlized
	{
		/// <summary>
		/// Prefix qualifies the names of the XML entries that are read or written.
		/// </summary>
		string AvLoadFromXml(string Prefix);
		string AvSaveToXml(string Prefix);
	}
}
