/*
 * Holds one channel's name, frequency and level, with float views that scale the stored integers.
 */
namespace ObroTo.DataStructures
{
	public class ChannelMeasurement
	{
		public ChannelMeasurement()
		{
		}

        string mName = "";
		public string Name
		{
			get{return mName;}
            set {mName = value;}
		}



		uint mFrequency;
		public uint Frequency
		{
			get { return mFrequency; }
			set {mFrequency = value; }
		}

		public float FrequencyMHz
		{
			// Frequency divided by one million, e.g. 100500000 gives 100.5.
			get { return (float)(mFrequency/1000000.0); }
			set {mFrequency = (uint)(value*1000000.0F); }
		}

		short mLevel;
		public short LevelIncDmV
		{
			get {return mLevel;}
			set {mLevel=value;}
		}

		public float LevelF
		{
			get {return (float)(mLevel/10.0);}
			// Stored in tenths and truncated: 12.36 becomes 123, read back as 12.3.
			set {mLevel=(short)(value*10.0F);}
		}
	}
}
