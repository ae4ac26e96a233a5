namespace ObroTo.BufferParser
{
	/// <summary>
	/// A raw measurement buffer.
	/// </summary>
	public class BufferParser
	{
		private byte[] mData;

		public BufferParser(byte[] data)
		{
			mData = data;
		}

		public byte[] Data
		{
			get { return mData; }
		}
	}
}
