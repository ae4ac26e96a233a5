namespace ObroTo
{
	/// <summary>
	/// A TCP/IP connection to an instrument: the instrument link settings and the endpoint.
	/// </summary>
	public interface IAtTcpIpConnectionInfo : IAtConnectionInfo, ITcpIpConnectionInfo
	{
	}
}
