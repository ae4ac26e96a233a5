/*
 * Loads a whole binary file into this memory stream and reads it as a chain of blocks that follows
 * a 4- or 6-byte file header. Each block starts with a 2-byte type and a 2-byte data length.
 * Container blocks are followed directly in the stream by their child blocks. The reader's
 * Position is the one walk cursor. mLastValidPosition records where the last walk step ended, so
 * that GetNextBlock can detect any other move of Position. Block objects keep the reader and their
 * start offset, and read fields by seeking the shared stream and then restoring Position. An
 * optional format definition gives the container rules and named properties for each block type;
 * without one, hard-coded tables per file type apply. Call order: LoadFile, optionally
 * LoadFormatFile, then a GetFirst method before any GetNext method.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Text;

namespace ObroTo.Storage
{
	/// <summary>
	/// Holds the entire file in memory and also serves as the cursor for walking blocks. Position
	/// is shared by the walk methods and by every block's field reads, which save and restore it,
	/// so only the walk methods move it for good.
	/// </summary>
	public class DrarorenFileReader : MemoryStream, IDisposable
	{
		/// <summary>
		/// Creates an empty stream; header properties read 0 and no block can be read until
		/// LoadFile has added data.
		/// </summary>
		public DrarorenFileReader()
		{
		}

		public DrarorenFileReader(string strFilePath):this()
		{
			// The result of LoadFile is dropped, so a missing or unreadable file leaves an empty
			// stream rather than throwing.
			LoadFile(strFilePath);
		}

		public DrarorenFileReader(string strFilePath, string strFormatFilePath):this(strFilePath)
		{
			// Both loads can fail silently; check Length and Definition afterwards.
			LoadFormatFile(strFormatFilePath);
		}

		/// <summary>
		/// Loads a file in the stream and set the stream position at the 1st byte of the file
		/// </summary>
		/// <param name="strPath">File path</param>
		/// <returns>True if sucess else false</returns>
		public bool LoadFile(string strPath)
		{
			bool bRetVal = true;
			FileStream fs = null;

			try
			{
				fs 	= new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096);
				byte[]	bRead = new byte[fs.Length];
				
				fs.Read(bRead,0,(int)fs.Length);
				// Writes at the current Position, so a second LoadFile call appends its bytes
				// after the first file's. Position is left after the written bytes, and the
				// GetFirst methods move it back to the block area.
				this.Write(bRead, 0, (int)fs.Length);
				
				fs.Close();
			}
			catch(Exception)
			{
				// Any exception from opening or reading gives false instead of propagating.
				bRetVal = false;
			}
			finally
			{
				// Close can run a second time here on success, which a FileStream accepts.
				if(fs != null)
				{
					fs.Close();
				}
			}
			return bRetVal;
		}

		public bool LoadFormatFile(string strPath)
		{
			bool bRetVal = false;
			

			// A new definition replaces any earlier one. If loading fails, the field becomes null,
			// so a failed call also discards a format loaded before, and block code falls back to
			// the built-in container rules.
			this.mFileDef = new BinaryFileFormatDefinition();
			if(!(bRetVal = mFileDef.Load(strPath)))
			{
				mFileDef = null;
			}
			return bRetVal;
		}

		//--------------------------
		//  Properties
		//--------------------------
		public FileTypes FileType
		{
			// Retrieves the file type from the first 2 bytes of the stream
			get
			{
				FileTypes type = FileTypes.Unknown;
				int iMagicNumber = MagicNumber;

				// Magic numbers not found in FileTypes give Unknown; an empty or one-byte stream
				// reads a magic number of 0.
				if(Enum.IsDefined(typeof(FileTypes), iMagicNumber))
				{
					type = (FileTypes)iMagicNumber;
				}					
	
				return type;
			}
		}

		public BinaryFileFormatDefinition Definition {get{return mFileDef;}}


		public ushort MagicNumber
		{
			get
			{
				return GetUInt16(0);
			}
		}
	
		public ushort Version
		{
			get
			{
				return GetUInt16(2);
			}
		}
	

		/// <summary>
		/// Reads two bytes at an absolute stream offset with BitConverter in machine byte order,
		/// then puts Position back, so inspecting the header never disturbs a block walk; with
		/// fewer than two bytes available it returns 0.
		/// </summary>
		private ushort GetUInt16(long lPosition)
		{
			ushort ret = 0;
			long	lCurPosition = this.Position;
			byte[] mb = new byte[2];

			this.Position = lPosition;
			if(Read(mb,0,2)==2)
			{
				ret = BitConverter.ToUInt16(mb,0);
			}	  
			this.Position = lCurPosition;
			return ret;
		}
	
		
		private int HeaderLen
		{
			get
			{
				// Data logging files have a 6-byte header before the first block; all other types
				// have 4 bytes, which hold the magic number at offset 0 and the version at offset
				// 2.
				int ret = 4;
				ushort uMagicNumber = MagicNumber;
				
				if(uMagicNumber == (ushort)FileTypes.DataLoggingFile)
				{
					ret = 6;
				}
				else
				{
					ret = 4;
				}
				return ret;
			}
		}
	

		/// <summary>
		/// True only for the performance and ingress monitoring types, the same pair that shares
		/// one set of container rules in IsContainer.
		/// </summary>
		public static bool IsMonitoringTestPlanFile(FileTypes type)
        {
			bool bRetVal = false;
			
			switch(type)
			{
				case FileTypes.PerformanceMonitoringFile:
				case FileTypes.IngressMonitoringFile:
					bRetVal = true;
					break;
			}		
			return bRetVal;

		}

		//-----------------------------------------------
		// File rading
		//-----------------------------------------------


		public DrarorenFileReaderBlock GetFirstBlock()
		{
			// Setting both fields together moves to the first block after the header and passes
			// the position check in GetNextBlock. This reset is needed before the first
			// GetNextBlock, because LoadFile leaves Position at the end of the data while
			// mLastValidPosition is still 0.
			this.mLastValidPosition = this.Position = this.HeaderLen;
			return GetNextBlock();
		}

		/// <summary>
		/// Does the same reset as GetFirstBlock, then scans forward to the first block of the given
		/// type.
		/// </summary>
		public DrarorenFileReaderBlock GetFirstMatchingBlock(ushort blockType)
		{
			this.mLastValidPosition = this.Position = this.HeaderLen;
			return GetNextMatchingBlock(blockType);
		}
	 
		public DrarorenFileReaderBlock GetFirstMatchingBlock(ushort[] blockTypes)
		{
			this.mLastValidPosition = this.Position = this.HeaderLen;
			return GetNextMatchingBlock(blockTypes);
		}

		public DrarorenFileReaderBlock GetNextBlock()
		{
			return GetNextBlock(null);
		}

		public DrarorenFileReaderBlock GetNextBlock(DrarorenFileReaderBlock block)
		{
			DrarorenFileReaderBlock ret = null;
			
			// Position must equal the point where the last successful walk step ended. Any other
			// Seek or Read on this stream between calls makes the method throw rather than read
			// from an arbitrary offset.
			if(this.mLastValidPosition == this.Position)
			{

				// At least a 4-byte block header must remain; otherwise the walk has reached the
				// end and null is returned.
				if(this.Length >= (this.Position + DrarorenFileReaderBlock.HeaderLength) )
				{
					try
					{
						// Passing in a block reuses that instance, so the caller's earlier
						// reference is moved to the new position instead of a new object being
						// created.
						if(block == null)
						{
							block = new DrarorenFileReaderBlock(this);
						}
						else
						{
							block.Init(this);
						}
						ret = block;
						// Example: a block at 4 whose length field holds 10 has Length 14, so
						// Position and mLastValidPosition become 18.
						this.Position += ret.Length;
						this.mLastValidPosition = this.Position;
					}
					catch(ApplicationException ex)
					{
						// A block that would run past the end of the stream is reported through
						// LanneTro.WriteLine and gives null, leaving Position and
						// mLastValidPosition unchanged.
						LanneTro.WriteLine(ex.Message);
					}
				}		
			}
			else
			{
				throw new ApplicationException("Position has been changed by another party");
			}
			// The returned block, or null, becomes the current block that GetNextSiblingBlock and
			// SeekOverDescendance start from.
			return this.mCurrentValidBlock = ret;
		}

		public DrarorenFileReaderBlock GetNextMatchingBlock(ushort blockType)
		{
			ushort[] tabBlockType = new ushort[1];
			tabBlockType[0] = blockType;
			return GetNextMatchingBlock(tabBlockType);
		}
	 
		/// <summary>
		/// Scans forward one block at a time, reusing a single block object, until a type in
		/// blockTypes is found. If nothing matches, the walk is left at the end or at the first
		/// unreadable block. A null or empty array returns null without moving.
		/// </summary>
		public DrarorenFileReaderBlock GetNextMatchingBlock(ushort[] blockTypes)
		{
			DrarorenFileReaderBlock ret = null;

			if(blockTypes != null && blockTypes.Length>0)
			{
				DrarorenFileReaderBlock curBlock = null;
	   
				while((curBlock = GetNextBlock(curBlock)) != null)
				{
					if(Array.IndexOf(blockTypes, curBlock.Type, 0, blockTypes.Length)>=0)
					{
						ret = curBlock;
						break;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Jumps to any offset, such as a stored PositionInFile, without the walk check. On a type
		/// match the walk continues right after that block; otherwise Position is restored. Either
		/// way the result becomes the current block, so a mismatch sets the current block to null.
		/// </summary>
		public DrarorenFileReaderBlock GetBlockAtPosition(long pos, ushort BlockType)
		{
			DrarorenFileReaderBlock ret = null;
	
			if((pos < this.Length) && (pos >= this.HeaderLen))
			{
				long lOldPosition = this.Position;
				this.Position = pos;
				try
				{
					DrarorenFileReaderBlock block = new DrarorenFileReaderBlock(this);
					if(block != null && block.Type == BlockType)
					{
						ret = block;
						this.Position += ret.Length;
						this.mLastValidPosition = this.Position;
					}
				}
				catch(ApplicationException ex)
				{
					LanneTro.WriteLine(ex.Message);
				}

				if(ret == null)
				{
					this.Position = lOldPosition;
				}
			}		
			return  this.mCurrentValidBlock = ret;
	
		}

		public DrarorenFileReaderBlock GetNextSiblingBlock()
		{
			DrarorenFileReaderBlock ret = null;
			// Proceeds whenever there is a current block. It skips all of that block's
			// descendants, then reads the block after them, which is its next sibling unless it
			// was the last child of its parent.
			if(mCurrentValidBlock != null || 
				(mCurrentValidBlock != null && mCurrentValidBlock.Type != (ushort)FileBlocksTypes.EndOfFile))
			{
				this.SeekOverDescendance();
				ret = this.GetNextBlock();
			}
			return ret;
		}

		private void SeekOverDescendance()
		{
			if(mCurrentValidBlock != null || 
				(mCurrentValidBlock != null && mCurrentValidBlock.Type != (ushort)FileBlocksTypes.EndOfFile))
			{
				DrarorenFileReaderBlock curBlock = null;
				// Counts blocks still to skip: each block read uses up one and adds its own
				// children. Example: 2 children, the first having 3, goes 2, then 4, then 3, 2, 1
				// over the grandchildren, then 0 after the second child.
				long lPendingCount = mCurrentValidBlock.ChildCount;

				while(lPendingCount > 0 && (curBlock = GetNextBlock(curBlock)) != null)
				{
					lPendingCount += (long)curBlock.ChildCount - 1;
				}
			}		
		
		}

		public void Dispose()
		{
			// Closes the memory stream; after this, blocks created from this reader can no longer
			// read their fields.
			this.Close();
		}


		//-----------------------------
		// Subclasses
		//-----------------------------
		
		public class DrarorenFileReaderBlock : IFileBlockControl
		{
			/// <summary>
			/// The reader this block reads through; every field read seeks this shared stream and
			/// restores its Position.
			/// </summary>
			private DrarorenFileReader mFile;
			/// <summary>
			/// Init replaces this with the stream offset of the block's first byte, its type field.
			/// </summary>
			private long mPosition = 0xFFFFFFFF;

			internal DrarorenFileReaderBlock(DrarorenFileReader file) : base()
			{
				this.Init(file);
			}
	 
			/// <summary>
			/// Takes the reader's current Position as the block start, so the reader must be
			/// positioned on a block header. mPosition is set before the bounds check because
			/// Length reads the data-length field at mPosition + 2.
			/// </summary>
			internal void Init(DrarorenFileReader file)
			{
				this.mFile  = file;
				this.mPosition = file.Position;

				if(this.mFile == null)
				{
					throw new ApplicationException("A block must be assigned to a stream (param = null)");
				}
				// Example: a block at 90 with data length 10 has Length 14 and ends at 104. In a
				// 100-byte stream it throws ApplicationException, which the walk methods catch.
				if((this.mPosition + this.Length) > this.mFile.Length)
				{
					throw new ApplicationException("A block cannot exists at this position (block size out of file bounds)");
				}
			}

			public long PositionInFile
			{
				get{return mPosition;}
			}

			public int Length
			{
				// Covers the 4-byte header plus the data, so it ranges from 4 to 65539.
				get{return this.DataLength + HeaderLength;}
			}
	
			public int DataLength
			{
				get
				{
					ushort retVal = 0;
					int	iLen = 2;
					long	lCurPosition = this.mFile.Position;
					byte[] mb = new byte[iLen];
					
					// Reads the data-length field at offset 2 directly rather than through
					// GetByteArray, whose bounds check itself depends on DataLength; with fewer
					// than two bytes available it gives 0.
					this.mFile.Position = mPosition + 2;
					if(this.mFile.Read(mb,0,iLen)==iLen)
					{
						retVal = BitConverter.ToUInt16(mb,0);
					}	  
					this.mFile.Position = lCurPosition;
					return retVal;
				}
			}

			public static int HeaderLength{get{return 4;}}

			private bool IsContainer()
			{
				bool bRetVal = false;
				BinaryBlockFormat blkDef = null;
				// A format definition entry for the type takes precedence; the hard-coded tables
				// for each file type below apply only when there is no entry.
				if((this.mFile.mFileDef!=null)&&((blkDef = mFile.mFileDef[this.Type])!=null))
				{
					bRetVal=((blkDef.Morphology == BlockMorphologies.Container) || 
						(blkDef.Morphology == BlockMorphologies.Composite));
				}
				else
				{
					switch(this.mFile.FileType)
					{
						case FileTypes.HardwareConfigFile:
							switch(this.Type)
							{
								case (ushort)HardwareFileBlockType.DeviceCollection:
								case (ushort)HardwareFileBlockType.PerformanceDevice:
									bRetVal = true;
									break;
							}
							break;
						case FileTypes.PerformanceMonitoringFile:
						case FileTypes.IngressMonitoringFile:
							switch(this.Type)
							{
								case (ushort)PerformanceFileBlockTypes.Test:
								case (ushort)PerformanceFileBlockTypes.Sequence:
								case (ushort)PerformanceFileBlockTypes.Stage:
								case (ushort)PerformanceFileBlockTypes.ScenarioCollection:
								case (ushort)PerformanceFileBlockTypes.Scenario:
								case (ushort)PerformanceFileBlockTypes.CycleCollection:
									bRetVal = true;
									break;
								case (ushort)PerformanceFileBlockTypes.SequenceCollection:
									// Here the file type is performance or ingress monitoring, so
									// a sequence collection counts as a container only in
									// performance monitoring files.
									if(this.mFile.FileType != FileTypes.IngressMonitoringFile)
									{
										bRetVal = true;
									}
									break;
							}
							break;
						case FileTypes.DataLoggingFile:
							switch(this.Type)
							{
								case (ushort)DataLoggingBlockTypes.ContainerHeader:
								case (ushort)DataLoggingBlockTypes.ContentHeader:
									bRetVal = true;
									break;
							}
							break;
					}
				}		
				return bRetVal;
			}

			/// <summary>
			/// The child count takes the last 4 bytes of a data logging container header and the
			/// last 2 bytes of every other container.
			/// </summary>
			private int ChildCountFieldLength()
			{
				int iRet = 2;
				switch(this.mFile.FileType)
				{
					case FileTypes.DataLoggingFile:
						if((ushort)this.Type == (ushort)DataLoggingBlockTypes.ContainerHeader)
						{
							iRet = 4;
						}
						break;
				}
				return iRet;
			}

			/// <summary>
			/// True when the loaded format has an entry for this block's type; false when no format
			/// is loaded.
			/// </summary>
			public bool IsDefined
			{
				get
				{
					bool ret = false;
		
					if(this.mFile.mFileDef != null)
					{
						if(this.mFile.mFileDef[this.Type] != null)
						{
							ret = true;
						}
					}
					return ret;
				}
			}
	

			/// <summary>
			/// Determines how many child blocks are included in this block
			/// Warning: only container and composite blocks have childs
			/// </summary>
			public uint ChildCount
			{
				get
				{
					uint	uChildCount = 0;

					if(this.IsContainer())
					{
						if(IsDefined)
						{
							BinaryBlockFormat bl = this.mFile.Definition.GetBlockFormatFromType(this.Type);
							switch(bl.Morphology)
							{
								case BlockMorphologies.Container:
									// The container's format names the property that holds the
									// count; that property must decode to ushort or uint.
									object o = this.GetPropertyValue(bl.ReferenceFieldName);
									uChildCount = (o.GetType()==typeof(ushort)) ? (ushort)o : (uint)o;
									break;
								case BlockMorphologies.Composite:
									// A composite block always has exactly one child.
									uChildCount = 1;
									break;
								default:
									break;
							}
						}
						else
						{
							int		iChildCountFieldLen = this.ChildCountFieldLength();
							// Without a format entry, the count is read from the end of the block.
							// For Length 14 and a 2-byte field, these are bytes 12 and 13 from the
							// block start.
							int		iOffset = this.Length - iChildCountFieldLen  ;

							switch(iChildCountFieldLen )
							{
								case 2:
									uChildCount = this.GetUInt16(iOffset);
									break;
								case 4:
									uChildCount = this.GetUInt32(iOffset);
									break;
							}
						}
					}
					return uChildCount;
				}
			}
	
			[System.ComponentModel.Browsable(false)]
			public DrarorenFileReaderBlock[] Childs
			{
				get
				{
					DrarorenFileReaderBlock[] childs = null;
					uint uChildCount = this.ChildCount;

					if(uChildCount > 0)
					{
						// Each child needs at least a 4-byte header after this block, which limits
						// the count. A block at 10 with Length 14 in a 100-byte stream allows at
						// most 76 / 4 = 19 children.
						long lMaxChildCount = (this.mFile.Length - (this.PositionInFile + this.Length)) / HeaderLength;
						if(uChildCount > lMaxChildCount)
						{
							throw new ApplicationException("Invalid file. (Child count out of file bounds)");
						}
						childs = new DrarorenFileReaderBlock[uChildCount];
			
						// Moves the reader's walk to just after this block so the first child can
						// be read. This changes Position and mLastValidPosition, so building
						// Childs also moves any walk in progress, leaving it right after the last
						// child's own bytes.
						this.mFile.GetBlockAtPosition(this.PositionInFile, this.Type);

						for(uint i = 0; i < uChildCount; i++)
						{
							DrarorenFileReaderBlock curBlock;
							if(i == 0)
							{
								curBlock = this.mFile.GetNextBlock();
							}
							else
							{
								// Each later child is found by skipping the whole subtree of the
								// child before it.
								curBlock = this.mFile.GetNextSiblingBlock();
							}
							if(curBlock == null)
							{
								// If the stream ends before the counted children are all found, an
								// ApplicationException is thrown.
								throw new ApplicationException("Invalid file. (Next slibing block not found)");
							}
							childs[i] = curBlock;
						}
					}
					return childs; 
				}
			}

	
			//-----------------------------
			// Data reading
			//-----------------------------
			private bool ReadIsPossible(int iPosition, int iLen, bool bThrowError)
			{
				bool ret = false;

				// Offsets count from the block start, header included: 0 is the type, 2 the data
				// length and 4 the first data byte. For Length 14, four bytes at 10 pass and four
				// at 11 throw. A failure throws ApplicationException instead of returning false,
				// so callers only ever see true.
				if((mFile != null)																		// file is available
					&& (iPosition + iLen <= this.DataLength + HeaderLength)		// not reading out of bound
					&&((this.mFile.Length) >= (this.mPosition + iPosition + iLen)))	   // stream position also out of the block
				{
					ret = true;
				}
				else
				{
					throw new ApplicationException("Out of bound access is not permitted or no file is opened");
				}
				return ret;
			}


			public byte GetByte(int iPosition)
			{
				byte ret = 0;
				byte[] mb;
				// Gives 0 only if the stream returns fewer bytes than asked for; an offset out of
				// range throws from ReadIsPossible.
				if((mb = GetByteArray(iPosition, 1))!=null)
				{
					ret = mb[0];
				}
				return ret;
			}

			public bool GetBool(int iPosition)
			{
				// Any nonzero byte reads as true.
				if(GetByte(iPosition)!=0)
					return true;
				else
					return false;
			}


			/// <summary>
			/// Each typed getter decodes with BitConverter in machine byte order at an offset from
			/// the block start, and throws for out-of-range reads through GetByteArray.
			/// </summary>
			public ushort GetUInt16(int iPosition)
			{
				ushort ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 2))!=null)
				{
					ret = BitConverter.ToUInt16(mb,0);
				}	  
				return ret;
			}
	
			public uint GetUInt32(int iPosition)
			{
				uint ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 4))!=null)
				{
					ret = BitConverter.ToUInt32(mb,0);
				}	  
				return ret;
			}

			public ulong GetUInt64(int iPosition)
			{
				ulong ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 8))!=null)
				{
					ret = BitConverter.ToUInt64(mb,0);
				}	  
				return ret;
			}

			public short GetInt16(int iPosition)
			{
				short ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 2))!=null)
				{
					ret = BitConverter.ToInt16(mb,0);
				}	  
				return ret;
			}
	
			public int GetInt32(int iPosition)
			{
				int ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 4))!=null)
				{
					ret = BitConverter.ToInt32(mb,0);
				}	  
				return ret;
			}

			public long GetInt64(int iPosition)
			{
				long ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 8))!=null)
				{
					ret = BitConverter.ToInt64(mb,0);
				}	  
				return ret;
			}
	
			public double GetDouble(int iPosition)
			{
				double ret = 0;
				byte[] mb;
				if((mb = GetByteArray(iPosition, 8))!=null)
				{
					ret = BitConverter.ToDouble(mb,0);
				}	  
				return ret;
			}

			public string GetString(int iPosition, int iLen)
			{
				string ret = "";
				byte[] mb;
				if((mb = GetByteArray(iPosition, iLen))!=null)
				{
					// Decodes iLen bytes as ASCII and removes every NUL character, not only the
					// trailing ones, so the bytes 'A', 'B', 0, 0 give "AB".
					ASCIIEncoding cvt = new ASCIIEncoding();
					StringBuilder	sb = new StringBuilder();

					sb.Append(cvt.GetChars(mb,0,iLen));
					ret = sb.ToString().Replace("\0","");
				}	  
				return ret;
			}

			public byte[] GetByteArray(int iPosition, int iLen)
			{
				byte[] ret = null;

				if(ReadIsPossible(iPosition, iLen, true))
				{
					// Saves and restores the reader's Position, so field reads between walk calls
					// do not trip the position check in GetNextBlock.
					long		lCurPosition = this.mFile.Position;
					byte[] rb = new byte[iLen];
				
					this.mFile.Position = mPosition + iPosition;
					if(this.mFile.Read(rb,0,iLen)==iLen)
					{
						ret = rb;
					}
					this.mFile.Position = lCurPosition;
				}
				return ret;
			}
		
			/// <summary>
			/// Copies the whole block, header included, with one checked byte read for each
			/// position.
			/// </summary>
			public byte[] GetContent()
			{
				int iLen = this.Length;
				byte[] rb = new byte[iLen];
				
				for(int i=0; i < iLen;i++)
				{
					rb[i] += GetByte(i);
				}
				return rb;
			}


			/// <summary>
			/// Gives the byte size for each element name that GetValueArray accepts; matching
			/// ignores case, and any other name gives 0.
			/// </summary>
			private int GetTypeSize(string strType)
			{
				int iRetVal = 0;
				switch(strType.ToLower())
				{
					case "uint16":
						iRetVal = 2;
						break;
					case "uint32":
						iRetVal = 4;
						break;
					case "uint64":
						iRetVal = 8;
						break;
					case "int16":
						iRetVal = 2;
						break;
					case "int32":
						iRetVal = 4;
						break;
					case "int64":
						iRetVal = 8;
						break;
					case "byte":
						iRetVal = 1;
						break;
					case "char":
						iRetVal = 1;
						break;
					case "boolean":
						iRetVal = 1;
						break;
					case "double":
						iRetVal = 8;
						break;
				}
				return iRetVal;
			}

			private object GetValueArray(int iPosition, int iTotalSize, string strType)
			{
				object ret = null;

				int iArrayDim = 0;
				int iTypeSize = GetTypeSize(strType);

				if(iTypeSize>0)
				{
					// The element count is rounded down: 10 bytes of uint32 give 2 elements and
					// the last 2 bytes are ignored. An unknown type, or a total smaller than one
					// element, leaves ret null, because the array is only created inside the loop
					// on the first element.
					iArrayDim = iTotalSize/iTypeSize;
				}

				for(int i=0;i<iArrayDim;i++)
				{
					switch(strType.ToLower())
					{
						case "uint16":
							if(i==0)
								ret = new ushort[iArrayDim];
							((ushort[])ret)[i] = GetUInt16(iPosition+(i*iTypeSize));
							break;
						case "uint32":
							if(i==0)
								ret = new uint[iArrayDim];
							((uint[])ret)[i] = GetUInt32(iPosition+(i*iTypeSize));
							break;
						case "uint64":
							if(i==0)
								ret = new ulong[iArrayDim];
							((ulong[])ret)[i] = GetUInt64(iPosition+(i*iTypeSize));
							break;
						case "int16":
							if(i==0)
								ret = new short[iArrayDim];
							((short[])ret)[i] = GetInt16(iPosition+(i*iTypeSize));
							break;
						case "int32":
							if(i==0)
								ret = new int[iArrayDim];
							((int[])ret)[i] = GetInt32(iPosition+(i*iTypeSize));
							break;
						case "int64":
							if(i==0)
								ret = new long[iArrayDim];
							((long[])ret)[i] = GetInt64(iPosition+(i*iTypeSize));
							break;
						case "byte":
							if(i==0)
								ret = new byte[iArrayDim];
							((byte[])ret)[i] = GetByte(iPosition+(i*iTypeSize));
							break;
						case "boolean":
							if(i==0)
								ret = new bool[iArrayDim];
							((bool[])ret)[i] = GetBool(iPosition+(i*iTypeSize));
							break;
						case "char":
							if(i==0)
								ret = new char[iArrayDim];
							((char[])ret)[i] = (char)GetByte(iPosition+(i*iTypeSize));
							break;
						case "double":
							if(i==0)
								ret = new double[iArrayDim];
							((double[])ret)[i] = GetDouble(iPosition+(i*iTypeSize));
							break;
					}	
				}
				return ret;
			}
			public object GetValue(int iPosition, int iSize, string strType)
			{
				object ret = null;
				// A "[]" suffix selects the array reader, with iSize as the total byte size.
				// Otherwise iSize matters only for strings, and scalar types read their fixed
				// width. The suffix test is case-sensitive while type names ignore case; an
				// unknown name, including a plain char, gives null.
				if(strType.EndsWith("[]"))
				{
					strType = strType.Replace("[]","");
					ret = GetValueArray(iPosition, iSize, strType);
				}
				else
				{
					switch(strType.ToLower())
					{
						case "string":
							ret = GetString(iPosition, iSize);
							break;
						case "uint16":
							ret = GetUInt16(iPosition);
							break;
						case "uint32":
							ret = GetUInt32(iPosition);
							break;
						case "uint64":
							ret = GetUInt64(iPosition);
							break;
						case "int16":
							ret = GetInt16(iPosition);
							break;
						case "int32":
							ret = GetInt32(iPosition);
							break;
						case "int64":
							ret = GetInt64(iPosition);
							break;
						case "byte":
							ret = GetByte(iPosition);
							break;
						case "boolean":
							ret = GetBool(iPosition);
							break;
						case "double":
							ret = GetDouble(iPosition);
							break;
					}	
				}
				return ret;
			}
			//---------------------
			// default properties
			//--------------------
			public ushort Type
			{
				// the block type is in the first 2 bytes
				get
				{
					return this.GetUInt16(0);
				}
			}
	

			public bool IsEndOfFileBlock()
			{
				// Compares the type field with FileBlocksTypes.EndOfFile. GetNextBlock does not
				// make this check, so callers stop at this block only if they test it.
				return (Type == (ushort)FileBlocksTypes.EndOfFile);
			}

			/// <summary>
			/// Lists each byte of the block, header included, as two hex digits and a space,
			/// iLineWidth bytes per line, with CRLF between lines but not after the last. Length 6
			/// with width 4 gives lines of 4 and 2 bytes. iLineWidth must be at least 1 for the
			/// loop to advance.
			/// </summary>
			public string GetHexaContent(int iLineWidth)
			{
				string strRet ="";
				int		iLen = this.Length;
				int		iCurLine = 0;
				int		iTotalPositionCount = 0;
				while(iTotalPositionCount < iLen)
				{
					for(iCurLine =0 ; ((iCurLine+iTotalPositionCount)<iLen) && (iCurLine < iLineWidth); iCurLine++)
					{
						strRet +=  String.Format("{0:X02} ",this.GetByte(iTotalPositionCount+iCurLine));
					}

					if((iTotalPositionCount+iCurLine)<iLen)
					{
						strRet += "\r\n";
					}
					iTotalPositionCount += iCurLine;
				}
				return strRet;
			}

			//---------------------------
			// High level read functions
			//---------------------------
			
			public object GetPropertyValue(string strPropertyName)
			{
				object oRetval = null;

				// Finds the first property with exactly this name in the format for this type and
				// decodes it at its Offset, Size and Type. It gives null when no format is loaded,
				// the type has no entry or the name is absent. Read errors propagate, unlike in
				// Properties.
				if(this.mFile.mFileDef != null)
				{
					BinaryBlockFormat bl = null;
					if((bl = mFile.mFileDef[this.Type])!=null)
					{
						foreach(BinaryBlockProperty field in bl.Properties)
						{
							if(field.Name == strPropertyName)
							{
								oRetval = GetValue(field.Offset, field.Size, field.Type);
								break;
							}
						}
					}
				
				}
				return oRetval;
			}

			//---------------------------
			// Retrieve associated blocks
			//---------------------------

			public DrarorenFileReaderBlock ComplementaryBlock
			{
				get
				{
					DrarorenFileReaderBlock ret = null;
					return ret;
				}
			}

			/// <summary>
			/// Null when the reader has no format loaded; otherwise the lookup result for this
			/// block's type.
			/// </summary>
			public BinaryBlockFormat Definition{get{
					BinaryBlockFormat blkDef = null;
					if(this.mFile.Definition != null)
						blkDef = this.mFile.Definition.GetBlockFormatFromType(this.Type);
					return blkDef;
				}}

			[System.ComponentModel.Browsable(false)]
			public Hashtable Properties
			{
				get
				{
					Hashtable ret = null;
					BinaryBlockFormat bl = null;
					if(this.mFile.mFileDef != null)
					{
						if((bl = mFile.mFileDef[this.Type])!=null)
						{
							// Keyed by property name. A property whose read throws
							// ApplicationException is left out rather than failing the whole
							// table, while a repeated name makes Hashtable.Add throw. Null when
							// there is no format or no entry for the type.
							ret = new Hashtable();
							foreach(BinaryBlockProperty field in bl.Properties)
							{
								try
								{
									ret.Add(field.Name, GetValue(field.Offset, field.Size, field.Type));
								}
								catch(ApplicationException)
								{
									// ignore property on invalid reading
								}
							}
						}
					}
					return ret;
				}
			}

			public XmlNode AppendToXml(XmlNode parentNode)
			{
				XmlNode node = null;
				if(this.Definition != null && this.Definition.XmlInfo != null && parentNode != null)
				{
					if((node = this.Definition.XmlInfo.AppendToNode(parentNode))!=null)
					{
						// Walks the subtree depth-first with a stack of block and XML node pairs.
						// Children are pushed in reverse so they pop in file order. Only Container
						// blocks expand, so a Composite block's child is not exported. A child
						// with no XmlInfo, or whose node could not be appended, is skipped along
						// with its descendants.
						Stack pending = new Stack();
						pending.Push(new DictionaryEntry(this, node));
						while(pending.Count > 0)
						{
							DictionaryEntry entry = (DictionaryEntry)pending.Pop();
							DrarorenFileReaderBlock block = (DrarorenFileReaderBlock)entry.Key;
							if(block.Definition.Morphology == BlockMorphologies.Container)
							{
								// Each Childs call moves the reader to that block, so the right
								// children are read whatever the expansion order, but the reader's
								// walk ends wherever the last expansion stopped.
								DrarorenFileReaderBlock[] childs = block.Childs;
								if(childs != null)
								{
									ArrayList childEntries = new ArrayList();
									foreach(DrarorenFileReaderBlock child in childs)
									{
										XmlNode childNode = null;
										if(child.Definition != null && child.Definition.XmlInfo != null
											&& (childNode = child.Definition.XmlInfo.AppendToNode((XmlNode)entry.Value)) != null)
										{
											childEntries.Add(new DictionaryEntry(child, childNode));
										}
									}
									for(int i = childEntries.Count - 1; i >= 0; i--)
									{
										pending.Push(childEntries[i]);
									}
								}
							}
						}
					}
				}
				return node;
			}

			#region IFileBlockControl Members

			/// <summary>
			/// Explicit implementation that never moves the block and always returns false.
			/// </summary>
			bool IFileBlockControl.SetPosition(long lPosition)
			{
				return false;
			}

		}
		#endregion

		//==================================
		// Class members
		//==================================
		private DrarorenFileReaderBlock	mCurrentValidBlock;

		/// <summary>
		/// The stream position where the last successful walk step ended; GetNextBlock refuses to
		/// read unless Position still equals it. mCurrentValidBlock, above, holds the block that
		/// step returned.
		/// </summary>
		private long			mLastValidPosition;
		/// <summary>
		/// Null when no format is loaded or the last LoadFormatFile failed; block code reads it
		/// directly to choose between format-driven and hard-coded rules.
		/// </summary>
		private BinaryFileFormatDefinition mFileDef;



		/// <summary>
		/// The block class implements this explicitly, and its only member there returns false.
		/// </summary>
		protected interface IFileBlockControl
		{
			bool SetPosition(long lPosition);
		}
	}

}
