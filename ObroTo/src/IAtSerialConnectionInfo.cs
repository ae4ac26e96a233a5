namespace ObroTo
{
	/// <summary>
	/// A serial connection to an instrument: the instrument link settings and the port settings.
	/// </summary>
	public interface IAtSerialConnectionInfo : IAtConnectionInfo, ISerialConnectionInfo
	{
	}
}
