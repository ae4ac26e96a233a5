/*
 * Connection kinds a connection description reports, with Unknown listed last.
 */
namespace ObroTo
{
	public enum ConnectionTypes { TcpIp, Serial, Unknown};
}
