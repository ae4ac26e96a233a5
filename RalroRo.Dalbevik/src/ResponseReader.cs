using System;
using System.IO;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// A StreamReader to be used specificly to read the response from
	/// the HTTP server.
	/// </summary>
	public class ResponseReader : StreamReader
	{
		/// <summary>
		/// Thin StreamReader subclass; the overrides only pass through to the base reader and add
		/// no behaviour.
		/// </summary>
		public ResponseReader(Stream stream) : base(stream)
		{
		}

		public override int Read()
		{
			int c = base.Read();
			return c;
		}

		public override string ReadLine()
		{
			String line = base.ReadLine();
			return line;
		}

		public override string ReadToEnd()
		{
			string s = base.ReadToEnd();
			return s;
		}
	}
}
