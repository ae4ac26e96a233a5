/*
 * Block type codes for alarm store files, numbered from 1.
 */
using ObroTo.Storage;

 #pragma warning disable 162

namespace ObroTo.Storage
{
	public enum AlarmListValuesOffset : long
	{
		/// <summary>
		/// Offset 4 lies just past the block's 2-byte type and 2-byte size.
		/// </summary>
		AlarmCount = 4
	}

	public enum AlarmStoreBlockTypes : ushort
	{
		AlarmList = 1,
		AlarmBase = 2,
		SystemAlarm = 3,
		AT2X00MonitoringAlarm = 4,
		IngressAlarm = 5,
		PerformanceAlarm = 6
	}
}
