/*
 * Network counterpart of the file helpers: reads and writes start at offset 0, the short overloads
 * use the whole buffer, and any exception becomes a TransportException wrapping the original.
 */
using System;
using System.IO;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// A collection of network IO methods.
	/// </summary>
	public class NetIo
	{
		public static int Read(Stream stream, byte[] buffer)
		{
			return Read(stream, buffer, buffer.Length);
		}

		public static int Read(Stream stream, byte[] buffer, int count)
		{
			try
			{
				return stream.Read(buffer, 0, count);
			}
			catch (Exception e)
			{
				throw new TransportException(e.Message, e);
			}
		}

		public static void Write(Stream stream, byte[] buffer)
		{
			Write(stream, buffer, buffer.Length);
		}

		public static void Write(Stream stream, byte[] buffer, int count)
		{
			try
			{
				stream.Write(buffer, 0, count);
			}
			catch (Exception e)
			{
				throw new TransportException(e.Message, e);
			}
		}
	}
}
