using System;
using System.IO;
using System.Text;

namespace ObroTo
{
	/// <summary>
	/// CRC helper, mainly (for now) used to calculate and check file integrity
	/// </summary>
	public class Crc32
	{
		#region Constant and Data Members
		// Seed number for the CRC32 algorithm.
		public const uint Seed = 0xedb88320;

		// CRC32 Table Length.
		private const int Crc32TableLength = 256;

		// Stores the CRC's.
		private static uint[] msCrcTable;
		#endregion

		#region Constructors
		/// <summary>
		/// The static constructor.
		/// </summary>
		static Crc32()
		{
			// Initializes the CRC32 Table.
			InitializeTable();
		}
		#endregion

		#region Private utils Functions
		/// <summary>
		/// This static function initializes the CRCTable.
		/// </summary>
		private static void InitializeTable()
		{
			// Create CRC table.
			msCrcTable = new uint[Crc32TableLength];

			// Generate 256 values as dividents.
			for ( uint i = 0; i < Crc32TableLength; i++ )
			{
				// Standard reflected CRC-32 table: each entry is the byte value shifted right
				// eight times, XORing the reversed polynomial in whenever the low bit is 1.
				msCrcTable[i] = i;

				for ( int j = 8; j > 0; j-- )
					if ( (msCrcTable[i] & 1) == 1 )
						msCrcTable[i] = (msCrcTable[i] >> 1) ^ Seed;
					else
						msCrcTable[i] >>= 1;
			}
		}


		private static void AppendBytes(byte[] value, ref uint crc32)
		{
			if (value != null)
			{
				foreach(byte b in value)
				{
					AppendByte(b, ref crc32);
				}
			}
		}
		private static void AppendBytes(byte[] value, int offset, int length, ref uint crc32)
		{
			// A range that runs past the buffer contributes nothing rather than throwing, and the
			// CRC stays at its start value.
			if (value != null && value.Length >= offset + length)
			{
				for(int i = 0; i<length; i++)
				{
					AppendByte(value[i + offset], ref crc32);
				}
			}
		}		
		private static void AppendByte(byte value, ref uint crc32)
		{
			// Table-driven step: the low byte of the running CRC, XORed with the input byte,
			// indexes the table.
			crc32 = (uint)((crc32 >> 8) ^ msCrcTable[value ^ (crc32 & 0x000000FF)]);
		}	
		#endregion

		#region Public Functions
		/// <summary>
		/// Computes and returns 32 bit CRC based on the provided byte array.
		/// </summary>
		/// <param name="buff">byte array used to compute the CRC32</param>
		/// <returns></returns>
		public static uint Compute(byte[] buff)
		{
			return Compute(buff, 0, buff.Length);
		}
		
		/// <summary>
		/// Computes and returns 32 bit CRC based on the provided byte array.
		/// </summary>
		/// <param name="buff"></param>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static uint Compute(byte[] buff, int offset, int length)
		{
			// The final value is not XORed with 0xFFFFFFFF, so results are the bitwise complement
			// of the usual CRC-32 output. Empty input returns 0xFFFFFFFF.
			uint ret = 0xFFFFFFFF;

			AppendBytes(buff, offset, length, ref ret);

			return ret;
			
		}

		public static uint ComputeFile(string filePath)
		{
			uint ret = 0xFFFFFFFF;


			// A missing file, or any read error, returns the initial 0xFFFFFFFF rather than
			// throwing, which cannot be told apart from an empty file.
			if (File.Exists(filePath))
			{
				FileStream fs = null;
				try
				{
					fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096);
					ret = Compute(fs);
				}
				catch (Exception)
				{
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
			}
		
			return ret;

		}
		/// <summary>
		/// Computes and returns 32 bit CRC based on the specified stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static uint Compute(Stream stream, long offset, long length)
		{
			uint ret = 0xFFFFFFFF;

			if (stream != null && stream.CanRead)
			{
				// Locks the stream so two concurrent checksums on the same stream do not move each
				// other's Position.
				lock(stream)
				{
					long prevPos = stream.Position;

					try
					{
						stream.Position = offset;
						long currentLength = length;
						byte[] buff = new byte[4096];
						long Read = 0;
						do
						{
							// Each read asks for at most the remaining length, so bytes past
							// offset + length are never included.
							Read = System.Math.Min(buff.Length, currentLength);
							Read = stream.Read(buff, 0, (int)Read);
							if (Read > 0)
							{
								AppendBytes(buff, 0, (int)Read, ref ret);
							}
							// The loop also ends at end of stream if length is larger than what
							// remains.
							currentLength -= Read;
						} while (Read > 0);
					}
					catch (Exception)
					{
					}
					finally
					{
						// The caller's position is restored even when reading fails.
						stream.Position = prevPos;
					}
				}
			}

			return ret;

		}

		/// <summary>
		/// Computes and returns 32 bit CRC based on the specified stream.
		/// The whole stream is used.
		/// </summary>
		/// <param name="stream"></param>
		/// <returns></returns>
		public static uint Compute(Stream stream)
		{
			// Starts at offset 0, so the whole stream is covered whatever its current position.
			return Compute(stream, 0, stream.Length);
		}

		/// <summary>
		/// Computes and returns 32 bit CRC based on the specified string.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static uint Compute(string text)
		{
			uint ret = 0xFFFFFFFF;
			// ASCII encoding turns every non-ASCII character into '?', so strings differing only
			// in such characters give the same CRC.
			byte[] buff = System.Text.Encoding.ASCII.GetBytes(text);
			AppendBytes(buff, ref ret);
			return ret;
		}		

		#endregion

	}
}
