/*
 * Block type codes for hardware configuration files, numbered from 1.
 */
namespace ObroTo.Storage
{
	public enum HardwareDeviceBlocks : ushort
	{
		Device	= 1,
		Mux		= 2,
		MuxPort	= 3,
	}
}
