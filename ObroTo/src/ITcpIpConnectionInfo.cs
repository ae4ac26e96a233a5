namespace ObroTo
{
	/// <summary>
	/// Base class for all connections types information
	/// </summary>
	public interface ITcpIpConnectionInfo
	{
		/// <summary>
		/// Host and port of the remote endpoint.
		/// </summary>
		string HostName{get;}
		ushort Port{get;}
	}
}
