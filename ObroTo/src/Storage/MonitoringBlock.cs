/*
 * Block type codes and test plan field offsets for monitoring files; offsets count from the block
 * start, past its 4-byte header.
 */
using System;
using ObroTo.Storage;
using ObroTo.Math;

 #pragma warning disable 162

namespace ObroTo.Storage
{
	public enum MonitoringBlockTypes : ushort
	{
		SignalSourceList	= 1,
		SignalSource		= 2,
		TestPlanList		= 4,
		TestPlan			= 5,
		Step				= 6,
		ProfileList			= 7,
		Profile				= 8,
		Test				= 9,
		Threshold			= 10,
	}

	public enum TestPlanValuesOffset : long
	{
		InternalIndex	= 4,
		InternalVersion	= 8,
		SystemSerial	= 12,
		Name			= 16,
		/// <summary>
		/// Name spans 41 bytes, 16 through 56, leaving one byte for Type.
		/// </summary>
		Type			= 57,
		StatisticsDelay	= 58,
		DataLoggingDelay	= 60,
		Attenuator		= 62,
	}
}
 #pragma warning restore 162
