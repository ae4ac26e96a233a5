namespace AvDataFormats
{
	/// <summary>
	/// Places AT2000 trace samples in the trace limits: a sample index across the width (500
	/// samples fill it), a 10-bit amplitude from the bottom (0) to the top (1024) of the limits.
	/// </summary>
	public class AT2000TraceConverter
	{
		public const int SamplesPerWidth = 500;
		private ObroTo.AvRectangleF mLimits;

		public AT2000TraceConverter(ObroTo.AvRectangleF limits)
		{
			mLimits = limits;
		}

		public float GetXFromIndex(ushort index)
		{
			return mLimits.Left + index * mLimits.Width / SamplesPerWidth;
		}

		public float GetYFromAmplitude(ushort amplitude)
		{
			return mLimits.Bottom + amplitude * (mLimits.Top - mLimits.Bottom) / 1024f;
		}
	}
}
