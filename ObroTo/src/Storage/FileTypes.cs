/*
 * Magic numbers read from file offset 0; BlockStream reports any value not listed here as Unknown.
 */
namespace ObroTo.Storage
{
	public enum FileTypes : ushort
	{
		Unknown						= 0,
		PerformanceMonitoringFile	= 0x2828,
		IngressMonitoringFile		= 0x2829,
		ChannelPlanFile				= 0x2169,
		HardwareConfigFile			= 0x1600,
		DataLoggingFile				= 0x4040,
		AlarmStoreFile				= 0x2005,
		SystemFile					= 0x1700,
	}
}
