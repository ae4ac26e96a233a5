/*
 * Holds a frequency as whole hertz in one uint; the kilo, mega and giga properties divide by
 * powers of 1000 when read and multiply when set.
 */
namespace ObroTo.Units
{
	/// <summary>
	/// Summary description for Frequency.
	/// </summary>
	public struct Frequency
	{
		private uint mFrequency;


		public uint Hertz
		{
			get { return this.mFrequency; }
			set { this.mFrequency = value; }
		}
		public double KiloHertz
		{
			get { return this.mFrequency / 1000d; }
			// The cast truncates: setting 0.0015 kHz gives 1.5, which is stored as 1 Hz.
			set { this.mFrequency = (uint)(value * 1000d); }
		}
		public double MegaHertz
		{
			get { return this.mFrequency / (1000d*1000d); }
			set { this.mFrequency = (uint)(value  * (1000d *1000d)); }
		}
		
		public double GigaHertz
		{
			get { return this.mFrequency / (1000d*1000d*1000d); }
			set { this.mFrequency = (uint)(value  * (1000d *1000d*1000d)); }
		}
	}
}
