/*
 * Block type codes for data logging files, numbered from 1.
 */
using ObroTo.Storage;
using ObroTo.ProgressAndStatus;

namespace ObroTo.Storage
{
	public enum DataLoggingBlockTypes : ushort
	{
		Header		= 1,
		Result		= 2,
		PerformanceResult		= 3,
		IngressResult		= 4,
	}

}
