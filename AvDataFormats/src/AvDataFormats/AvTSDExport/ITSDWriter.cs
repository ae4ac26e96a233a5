using System;
using System.Collections;

namespace AvDataFormats.AvTSDExport
{
	/// <summary>
	/// A trace that writes its test summary records.
	/// </summary>
	public interface ITSDWriter
	{
		string Identifier { get; set; }
		string GetTestId(byte PassNumber);
		void WriteToTSD(TSDWriterClass wc, byte PassNumber);
		double Frequency { get; }
		string ChannelName { get; }
		DateTime Time { get; }
	}

	/// <summary>
	/// Orders traces by identifier, so the records of one location are written together.
	/// </summary>
	public class TSDTracesComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return string.CompareOrdinal(((ITSDWriter)x).Identifier, ((ITSDWriter)y).Identifier);
		}
	}
}
