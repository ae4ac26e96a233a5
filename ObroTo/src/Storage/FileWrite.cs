using System;
using System.IO;

namespace ObroTo.Storage
{
	/// <summary>
	/// Summary description for FileWrite.
	/// </summary>
	public class FileWriteHelper
	{	
		#region Constructor
		public FileWriteHelper()
		{
		}
		#endregion

		#region Properties
		Stream fs; //internal filestream

		public Stream File
		{
			get { return fs;}
			set { fs = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// BitConverter uses the machine's byte order, which is little-endian on the usual Windows
		/// hardware, so the file layout follows that order.
		/// </summary>
		public virtual void WriteUShort(ushort Value) //Writes a ushort to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}
		
		public virtual void WriteUInt32(UInt32 Value) //Writes a UInt32 to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}

		public virtual void WriteInt32(Int32 Value) //Writes a Int32 to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}

		public virtual void WriteShort(short Value) //Writes a short to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}
		
		public virtual void WriteByte(byte Value) //Writes a byte to the file
		{
			WriteBytes(new byte[] {Value});
		}
		
		public virtual void WriteBool(bool Value) //Writes a bool to the file
		{
			WriteByte((byte) (Value ? 0x01 : 0x00));
		}
		
		public virtual void WriteFloat(float Value)  //Writes a float to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}

		/// <summary>
		/// Skips a number of bytes of Space
		/// </summary>
        public virtual void SkipSpace(byte Length)
        {
            byte[] writeBuffer = new byte[Length];
            WriteBytes(writeBuffer);
        }

		public virtual void WriteDouble(double Value) //Writes a double to the file
		{
			WriteBytes(BitConverter.GetBytes(Value));
		}

		/// <summary>
		/// Writes count values to file
		/// </summary>
        public virtual void WriteBytes(byte[] Array, int offset, int count)
        {
            byte[] writeBuffer = new byte[count];
            if (Array.GetLength(0) - offset < count)
            {
                Buffer.BlockCopy(Array, offset, writeBuffer, 0, Array.GetLength(0) - offset);
            }
            else
                Buffer.BlockCopy(Array, offset, writeBuffer, 0, count);
            fs.Write(writeBuffer, 0, count);
        }

		/// <summary>
		/// Writes count of Values to File
		/// </summary>
        public virtual void WriteBytes(byte[] Array, int count)
        {
            WriteBytes(Array, 0, count);
        }

		/// <summary>
		/// Writes all Values of the Array to File
		/// </summary>
        public virtual void WriteBytes(byte[] Array)
        {
            WriteBytes(Array, 0, (int)Array.GetLength(0));
        }
		
		/// <summary>
		/// Writes count values of string Value to File
		/// </summary>
        public virtual void WriteString(string Value, int count)
        {
            byte[] Array = System.Text.Encoding.ASCII.GetBytes(Value);
            byte[] writeBuffer = new byte[count];
            if (Array.GetLength(0) < count)
                Buffer.BlockCopy(Array, 0, writeBuffer, 0, Array.GetLength(0));
            else
                Buffer.BlockCopy(Array, 0, writeBuffer, 0, count);
            WriteBytes(writeBuffer, 0, count);
        }

		/// <summary>
		/// Writes the String to File
		/// </summary>
		public virtual void WriteString(string Value)
		{
			// Uses the character count, which matches the ASCII byte count because every character
			// encodes to one byte.
			WriteString(Value, (int)Value.Length);
		}

		/// <summary>
		/// Writes a 2 Byte Bool to the File
		/// </summary>
		public virtual void WriteBool16(bool Value)
		{
			WriteShort( (short) (Value ? 0x01 : 0x00));
		}
		#endregion
	}

	public class DrarorenFileWriter : FileWriteHelper
	{
		public DrarorenFileWriter() : base()
		{

		}

		public DrarorenFileWriter(Stream fs) : base()
		{
			this.File = fs;
		}

		/// <summary>
		/// File.Create truncates any existing file. The stream is never closed here.
		/// </summary>
		public DrarorenFileWriter(string FileName)
		{
			FileStream fsr = System.IO.File.Create(FileName);
			if (fsr.CanWrite)
				this.File = fsr;
		}

		/// <summary>
		/// Writes the Header with filemagic and version
		/// </summary>
		public void WriteFileHeader(ushort FileMagicNumber, ushort FileVersion)
		{
			WriteUShort(FileMagicNumber);
			WriteUShort(FileVersion);
		}

		/// <summary>
		/// Writes the Block Header to File
		/// </summary>
		public void WriteBlockHeader(ushort BlockType, ushort BlockLength)
		{
			WriteUShort(BlockType);
			WriteUShort(BlockLength);
		}

		public void WriteEndOfFileBlock()
		{
			// Type 0xFFFF with length 0 marks the end of the block sequence.
			WriteBlockHeader(0xFFFF, 0);
		}
	}
}
