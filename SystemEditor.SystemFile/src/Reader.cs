using System;
using System.IO;
using System.Text;

namespace SystemEditor.SystemFile
{
	public class Reader : BinaryReader
	{
		private Encoding _encoding;

		/// <summary>
		/// Initializes a new instance of the System.IO.BinaryReader class based on the supplied stream, using Unicode encoding.
		/// </summary>
		/// <param name="input">The input stream.</param>
		public Reader(Stream input)
			: base(input, Encoding.Unicode)
		{
			_encoding = Encoding.Unicode;
		}

		/// <summary>
		/// Initializes a new instance of the System.IO.BinaryReader class based on the specified stream and character encoding.
		/// </summary>
		/// <param name="input">The input stream.</param>
		/// <param name="enc">The character encoding to use.</param>
		public Reader(Stream input, Encoding enc)
			: base(input, enc)
		{
			_encoding = enc;
		}

		/// <summary>
		/// read count bytes string result
		/// </summary>
		/// <param name="count">count of bytes</param>
		/// <returns>bytes's string result</returns>
		public string ReadString(int count)
		{
			byte[] bytes = ReadBytes(count);
			return _encoding.GetString(bytes).Trim(new char[] { '\0' });
		}
    }
}
