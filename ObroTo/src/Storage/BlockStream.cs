using System;
using System.IO;
using System.Data;
using System.Windows.Forms;


namespace ObroTo.Storage
{
	/// <summary>
	/// Byte offsets of the header fields; each is a 2-byte unsigned value, and Revision exists only
	/// in channel plan files.
	/// </summary>
	public enum FileHeaderValuesOffset : long
	{
		MagicNumber	= 0,
		Version		= 2,
		Revision	= 4,
	}

	/// <summary>
	/// Summary description for BlockStream.
	/// </summary>
	public class BlockStream : Stream, IDisposable
	{
		/// <summary>
		/// Write permission token: while an activated key is held in mWriteKey, Write skips the
		/// header and footer lock checks.
		/// </summary>
		public class AccessKey : IDisposable
		{
			private bool mActivated = false;
			private object mProvider;

			public AccessKey(object provider, bool activate)
			{
				mProvider = provider;
				mActivated = activate;
			}

			// ------------------
			//	IDisposable Part
			// ------------------
			public void Dispose()
			{
				mActivated = false;
			}

			// --------------
			//	Properties
			// --------------
			public bool Activated
			{
				get
					{
					return mActivated;
					}
			}

		}

		// main data source
		private Stream mSource;

		// access control
		private AccessKey mWriteKey;

		// helpers
		private StreamParser mParser;

		// file loaded
		private string mLoadedFilePath = string.Empty;

		// definition
		private BinaryFileFormatDefinition mDefinition;

		// ---------------
		//	Constructors
		// ---------------
		protected BlockStream()
		{
			mSource = new MemoryStream();
			mParser = new StreamParser(this);
		}

		public BlockStream(string filePath, bool asMemoryStream) : this()
		{
			if(asMemoryStream)
				LoadFromFile(filePath);
			else
				Open(filePath);
		}

		public BlockStream(ushort magicNumber, ushort version, ushort revision) : this()
		{
			Initialize(magicNumber, version, revision);
		}

		public BlockStream(ushort magicNumber, ushort version) : this(magicNumber, version, 0)
		{
		}

		// ----------------
		//	Initialization
		// ----------------
		protected virtual void Initialize(ushort magicNumber, ushort fileVersion, ushort fileRevision)
		{
			// alloc
			this.mSource.SetLength(BlockStream.GetHeaderLength(magicNumber) + BlockStream.FooterLength);

			// Header is 4 bytes, or 6 for channel plan files; footer is 4 bytes, so a new channel
			// plan stream is 10 bytes long.
			long tFooterOffset;
		
			// write header
			using(this.mWriteKey = new AccessKey(this, true))
			{
				// write magic number
				this.mParser.Write(BitConverter.GetBytes(magicNumber), 0, 2, StreamParser.WriteModes.Replace);

				// write version
				this.mParser.Write(BitConverter.GetBytes(fileVersion), 2, 2, StreamParser.WriteModes.Replace);

				// write revision if we deal with a channel plan files
				if(magicNumber == (ushort) FileTypes.ChannelPlanFile)
					this.mParser.Write(BitConverter.GetBytes(fileRevision), 4, 2, StreamParser.WriteModes.Replace);

				// footer offset
				tFooterOffset = this.Length - BlockStream.FooterLength;

				// write footer
				this.mParser.Write(BitConverter.GetBytes((ushort) CommonBlockTypes.EndOfFile), tFooterOffset, 2, StreamParser.WriteModes.Replace);
				// The footer is an end-of-file block type followed by a zero size, so readers see
				// it as an empty terminating block.
				this.mParser.Write(BitConverter.GetBytes((ushort) 0), tFooterOffset + 2, 2, StreamParser.WriteModes.Replace);
			}
		}

		// --------------
		//	Properties
		// --------------
		public string LoadedFilePath
		{
			get
				{
				return this.mLoadedFilePath;
				}
		}

		public ushort MagicNumber
		{
			get
				{
				return this.mParser.GetUInt16((int) FileHeaderValuesOffset.MagicNumber);
				}

			set
				{
				using(this.mWriteKey = new AccessKey(this, true))
				{
					this.mParser.SetUInt16((int) FileHeaderValuesOffset.MagicNumber, value);
				}
				}
		}

		public ushort Version
		{
			get
				{
				return this.mParser.GetUInt16((int) FileHeaderValuesOffset.Version);
				}

			set
				{
				using(this.mWriteKey = new AccessKey(this, true))
					{
					this.mParser.SetUInt16((int) FileHeaderValuesOffset.Version, value);
					}
				}
		}

		/// <summary>
		/// New blocks are inserted just before the 4-byte footer, so the footer always stays last.
		/// </summary>
		public long AppendingPosition
		{
			get
				{
				return this.Length - BlockStream.FooterLength;
				}
		}

		/// <summary>
		/// Other file types have no revision field, so this reads 0 and writes are ignored for
		/// them.
		/// </summary>
		public ushort Revision
		{
			get
				{
				ushort result = 0;

				// only for channel plan files
				if(this.Type == FileTypes.ChannelPlanFile)
					result = this.mParser.GetUInt16((int) FileHeaderValuesOffset.Revision);

				return result;
				}
		
			set
				{
				using(this.mWriteKey = new AccessKey(this, true))
					{
					// only for channel plan files
					if(this.Type == FileTypes.ChannelPlanFile)
						this.mParser.SetUInt16((int) FileHeaderValuesOffset.Revision, value);
					}
				}
		}

		/// <summary>
		/// Magic numbers that are not listed in FileTypes map to Unknown rather than to an
		/// undefined enum value.
		/// </summary>
		public FileTypes Type
		{
			get
				{
				FileTypes result = FileTypes.Unknown;

				ushort tMagicNumber = this.MagicNumber;

				// is this magic number a known one ?
				if(Enum.IsDefined(typeof(FileTypes), tMagicNumber))
					result = (FileTypes) tMagicNumber;

				// that's it
				return result;
				}
		}

		public static int FooterLength
		{
			get
				{
				return 4;
				}
		}

		public int HeaderLength
		{
			get
				{
				return BlockStream.GetHeaderLength(this.MagicNumber);
				}
		}

		public bool IsDefined
		{
			get
				{
				bool result = (this.Definition != null);

				return result;
				}
		}

		public BinaryFileFormatDefinition Definition
		{
			get
				{
				return this.mDefinition;
				}
			set
				{
				this.mDefinition = value;
				}
		}
		

		// ----------------
		//	Public Methods
		// ----------------
		public void Open(string filePath)
		{
			// dispose last source
			if(this.mSource != null)
				{
				this.mSource.Close();
				this.mSource = null;
				}
		
			// open file for read/write/create and share only for read
			this.mSource = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read, 4096);

			// store path
			this.mLoadedFilePath = filePath;
		}

		/// <summary>
		/// The whole file is copied into memory and the file is closed, so later edits only reach
		/// disk through Save or SaveAs.
		/// </summary>
		public void LoadFromFile(string filePath)
		{
			FileStream tLoadedStream = null;

			try
				{
				// dispose last source
				if(this.mSource != null)
					{
					this.mSource.Close();
					this.mSource = null;
					}
		
				// load file
				tLoadedStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096);

				// create temp memory stream
				this.mSource = new MemoryStream();

				// alloc
				byte[] tFileContent = new byte[tLoadedStream.Length];

				// load data
				tLoadedStream.Read(tFileContent, 0, (int) tLoadedStream.Length);

				// write from file
				using(this.mWriteKey = new AccessKey(this, true))
				{
					// The key is needed because this write starts at offset 0, inside the locked
					// header.
					this.Write(tFileContent, 0, (int) tLoadedStream.Length);
				}

				// store path
				this.mLoadedFilePath = filePath;
				}
			finally
				{
				if(tLoadedStream != null)
					tLoadedStream.Close();
				}
		}

		/// <summary>
		/// Does nothing when no path was loaded or saved.
		/// </summary>
		public void Save()
		{
			// save as old file path if any
			if(this.mLoadedFilePath != String.Empty)
				this.SaveAs(this.mLoadedFilePath);
		}

		/// <summary>
		/// The full content is copied as one buffer, so Length must fit in an int. When the source
		/// is a file, the new file takes over as the source.
		/// </summary>
		public void SaveAs(string filePath)
		{
			FileStream tLoadedStream = null;

			// the source already is this file, its content only needs flushing
			FileStream tSourceFile = this.mSource as FileStream;
			if(tSourceFile != null && string.Compare(tSourceFile.Name, Path.GetFullPath(filePath), true) == 0)
				{
				tSourceFile.Flush();
				this.mLoadedFilePath = filePath;
				return;
				}

			try
				{
				// load file
				tLoadedStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, 4096);

				// alloc
				byte[] tFileContent = new byte[this.Length];

				// rewind
				this.Position = 0;
		
				// load data
				this.Read(tFileContent, 0, (int) this.Length);

				// rewind
				tLoadedStream.Position = 0;

				// write from file
				tLoadedStream.Write(tFileContent, 0, (int) this.Length);

				// store path
				this.mLoadedFilePath = filePath;

				// is it a file stream we are using ?
				if(this.mSource is FileStream)
					{
					// close this source
					this.mSource.Close();

					// get new one
					this.mSource = tLoadedStream;
					// Nulling the local keeps the finally block from closing the stream that has
					// just become the source.
					tLoadedStream = null;
					}
				}
			finally
				{
				if(tLoadedStream != null)
					tLoadedStream.Close();
				}
		}

		// ------------------
		//	Internal Methods
		// ------------------
		private static int GetHeaderLength(ushort magicNumber)
	{
			int result = 4;
			
			// does it require the revision ?
			switch(magicNumber)
				{
				case (ushort) FileTypes.ChannelPlanFile:
					result = 6;
					break;
				}

			// that's it
			return result;

	}

		/// <summary>
		/// The block size field is a ushort, so blockDataSize plus the block header must not exceed
		/// 65535 or the cast wraps.
		/// </summary>
		public Block AppendNewBlock(ushort blockType, ushort blockDataSize)
		{
			// no content for the moment
			Block result = null;

			// lock
			lock(this)
			{
			// block is to be added at end of file
			long blockOffset = this.AppendingPosition;

			// block length
			ushort blockStreamSize = (ushort) (blockDataSize + Block.HeaderLength);

			// reserve the memory
			this.mParser.Write(new byte[blockStreamSize], blockOffset, blockStreamSize, StreamParser.WriteModes.Insert);
		
			// write header values
			this.mParser.Write(BitConverter.GetBytes(blockType), blockOffset + (int) BlockHeaderValuesOffset.Type, 2, StreamParser.WriteModes.Replace);
			this.mParser.Write(BitConverter.GetBytes(blockDataSize), blockOffset + (int) BlockHeaderValuesOffset.Size, 2, StreamParser.WriteModes.Replace);

			// rewind for caller convenience
			this.Position = blockOffset;

			// construct return value
			result = new Block(this, blockOffset);
			}

			// ok
			return result;
	}

		/// <summary>
		/// Writes the block content and then each child in order, depth first.
		/// </summary>
		public void AppendBlock(Block block)
		{
		// append data
		this.AppendData(block.GetContent());
		
		// any child to handle ?
		int childCount = block.ChildCount;
		if(childCount > 0)
			{
			// handle child blocks
			Block[] childBlocks = block.Childs;

			foreach(Block child in childBlocks)
				this.AppendBlock(child);
			}
		}

		public long AppendData(Stream stream)
		{
			return this.AppendData(stream, 0, (uint) stream.Length);
		}

		public long AppendData(Stream stream, uint sourcePosition, uint dataLength)
		{
			// alloc
			byte[] content = new byte[dataLength];

			// read data
			stream.Position = sourcePosition;
			stream.Read(content, 0, (int) dataLength);

			// call
			return this.AppendData(content);
		}

		/// <summary>
		/// Returns the offset where the data starts. The offset is read before the lock is taken.
		/// </summary>
		public long AppendData(byte[] data)
		{
			// end of blockstream
			long blockOffset = this.Length - BlockStream.FooterLength;

			// lock
			lock(this)
			{
			// copy
			this.mParser.Write(data, blockOffset, data.Length, StreamParser.WriteModes.Insert);
			}

			// ok
			return blockOffset;
		}

		/// <summary>
		/// Data from enlargePosition onward is moved forward by enlargeCount; the gap keeps the old
		/// bytes and is not zeroed.
		/// </summary>
		public void EnlargeStream(long enlargePosition, long enlargeCount)
		{
		// Note : be carefull, this function keeps data that were after
		// insertion position at end of stream, it does not insert extra zeroing space

		// do enlargement
		using(this.mWriteKey = new AccessKey(this, true))
			{
			// do we have some data to read ?
			this.Position = enlargePosition;
			int dataToRead = (int) (this.Length - enlargePosition);

			// read
			byte[] preservedData = new byte[dataToRead];
			this.Read(preservedData, 0, dataToRead);

			// create new stream
			this.mSource.SetLength(this.Length + enlargeCount);

			// rewrite preserved data
			this.Position = enlargePosition + enlargeCount;
			this.Write(preservedData, 0, dataToRead);
			}
		}

	/// <summary>
	/// Without an activated key, a write may not start inside the header or run into the footer.
	/// </summary>
	public override void Write(byte[] buffer, int offset, int count)
	{
		// access control unless we test an internal (member only access) method
		if(this.mWriteKey == null || !this.mWriteKey.Activated)
			{
			// limits both header and footer
			if(this.Position < this.HeaderLength)
				throw new StorageException("BlockStream.Write: Cannot write over the stream header, section is locked.");
			else if(this.Position + count > (this.Length - FooterLength))
				throw new StorageException("BlockStream.Write: Cannot write over the stream footer, section is locked");
			}

		// write in stream
		this.mSource.Write(buffer, offset, count);
	}


		// ------------------
		//	Stream Override
		// ------------------
		public override IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
		{return this.mSource.BeginRead(buffer, offset, count, callback, state);}

		public override IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, Object state)
			{return this.mSource.BeginWrite(buffer, offset, count, callback, state);}

	public override bool CanRead{get {return this.mSource.CanRead;}}

	public override bool CanSeek{get {return this.mSource.CanSeek;}}
	
	public override bool CanWrite{get {return this.mSource.CanWrite;}}
	
	public override void Close()
		{this.mSource.Close();}

		public override int EndRead(IAsyncResult asyncResult)
			{return this.mSource.EndRead(asyncResult);}

		public override void EndWrite(IAsyncResult asyncResult)
			{this.mSource.EndWrite(asyncResult);}
	
	public override void Flush()
		{this.mSource.Flush();}
	
	public override long Length{get {return this.mSource.Length;}}
	
		public override long Position
		{
			get {return this.mSource.Position;}
			set {this.mSource.Position = value;}

		}

		public override int Read(byte[] buffer, int offset, int count)
			{return this.mSource.Read(buffer, offset, count);}
	
	public override int ReadByte()
		{return this.mSource.ReadByte();}
	
	public override long Seek(long offset, SeekOrigin origin)
		{return this.mSource.Seek(offset, origin);}

		/// <summary>
		/// Growing inserts the new space at the current Position instead of at the end.
		/// </summary>
		public override void SetLength(long value)
		{
			// enlargement
			if(value > this.Length)
				this.EnlargeStream(this.Position, value - this.Length);
			else
				this.mSource.SetLength(value);
	}

		public override void WriteByte(byte value)
			{this.mSource.WriteByte(value);}

		// ------------------
		//	IDisposable Part
		// ------------------
		public virtual void Dispose()
		{
		// clear file path
		this.mLoadedFilePath = string.Empty;


		// call stream override
		this.Close();
	}
}
}
