/*
 * Wraps file open, read, write and close calls so any exception they raise is rethrown as a
 * FileException with the original as its inner exception. Reads and writes always start at buffer
 * offset 0.
 */
using System;
using System.IO;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// A collection of File IO methods.
	/// </summary>
	public class FileIo
	{
		public static Stream Open(System.IO.FileInfo file)
		{
			try
			{
				return file.OpenRead();
			}
			catch (Exception e)
			{
				throw new FileException(e.Message, e);
			}
		}

		public static Stream Open(string filename, FileMode mode, FileAccess access)
		{
			try
			{
				return File.Open(filename, mode, access);
			}
			catch (Exception e)
			{
				throw new FileException(e.Message, e);
			}
		}

		public static void Close(Stream file)
		{
			try
			{
				// Flush runs before Close, so a failure while writing out buffered data is also
				// rethrown as a FileException.
				file.Flush();
				file.Close();
			}
			catch (Exception e)
			{
				throw new FileException(e.Message, e);
			}
		}

		public static int Read(Stream stream, byte[] buffer)
		{
			return Read(stream, buffer, buffer.Length);
		}

		public static int Read(Stream stream, byte[] buffer, int count)
		{
			try
			{
				// Returns the count actually read, which can be less than count; 0 means end of
				// stream.
				return stream.Read(buffer, 0, count);
			}
			catch (Exception e)
			{
				throw new FileException(e.Message, e);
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
				throw new FileException(e.Message, e);
			}
		}
	}
}
