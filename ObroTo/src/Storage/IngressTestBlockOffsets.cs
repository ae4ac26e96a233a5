/*
 * Byte offsets inside an ingress test block, counted from the block start, so 4 skips the header.
 */
using System;

namespace ObroTo.Storage
{
	public enum IngressTestBlockOffsets : long
	{
		TestNumber			= 4,
		Enabled				= 6,
		ReferenceTrace		= 7,
		/// <summary>
		/// ReferenceTrace therefore spans 1000 bytes, from 7 through 1006.
		/// </summary>
		IFOffset			= 1007,
		CenterFrequency		= 1008,
		Span				= 1016,
		SweepTime			= 1024,
		ResolutionBandwidth	= 1026,
		VideoBandwidth		= 1034,
		VerticalScale		= 1042,
		AverageType			= 1044,
		Trigger				= 1046,
		ThresholdCount		= 1048,
	}
}
