/*
 * Adds a serial port name and baud rate to the general connection description.
 */
namespace ObroTo
{
	public interface ISerialConnectionInfo : IConnectionInfo
	{
		string ComPort{get;}
		uint BaudRate{get;}
	}
}
