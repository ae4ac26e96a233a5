using System;
using System.Runtime.CompilerServices;
using System.IO;

namespace ObroTo.Storage
{
	/// <summary>
	/// A class that helps reading blocks into a stream representing a file.
	/// </summary>
	public class BlockReader: IDisposable
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockReader"/> class.
        /// </summary>
		public BlockReader(Stream stream)
		{
			// The stream is also used as the lock object, so every reader sharing this stream
			// serializes its seeks and reads.
			mStream = stream;
		}

		/// <summary>
		/// Gets the block at specified position if it is of expected type.
		/// </summary>
		public Block GetBlockAtPosition(long position, ushort expectedBlockType)
		{
			// The last read block changes only when the type matches, so a rejected block does not
			// move the cursor.
			Block block = null;

			lock(mStream)
			{
				// Save actual position
				long currentPosition = mStream.Position;

				// A position at or beyond the end of the stream returns null without touching the
				// stream.
				if(position < mStream.Length)
				{
					mStream.Position = position;

					try
					{
						Block readBlock = new Block(mStream, position);

						// Check if block type is expected
						if (readBlock.Type == expectedBlockType)
							block = mLastReadBlock = readBlock;
					}
					catch ( ApplicationException exception )
					{
						// a ApplicationException can be raised if this is
						// a block-format file whereas it is not
            LanneTro.WriteLine ( exception.Message ) ;
					}
					finally
					{
						// The caller's stream position is always restored, whether or not a block
						// was read.
						mStream.Position = currentPosition;
					}
				}
			}

			return block;
		}

		/// <summary>
		/// Gets the first block.
		/// </summary>
		/// <returns>Null if no file in file.</returns>
		public Block GetFirstBlock()
		{
			Block block = null;

			lock(mStream)
			{
				// Save actual position
				long currentPosition = mStream.Position;
				try
				{
          if ( mStream is BlockStream )
          {
            BlockStream blockStream = (BlockStream)mStream ;
            // For a BlockStream the first block follows the stream header; for any other stream it
            // starts at offset zero.
            mStream.Position = (long)blockStream.HeaderLength ;
          }
          else
          {
					  mStream.Position = 0;
          }
					// Any failure while reading the first block is swallowed and null is returned,
					// leaving the last read block unchanged.
					block = new Block(mStream, mStream.Position);
					mLastReadBlock = block;
				}
				catch (Exception)
				{
				}
				finally
				{
					mStream.Position = currentPosition;
				}
			}

			return block;
		}

		/// <summary>
		/// Gets the first matchin block.
		/// </summary>
		/// <param name="blockType">The block type.</param>
		/// <returns>Null if no such block is found.</returns>
		public Block GetFirstMatchingBlock(ushort blockType)
		{
			return GetFirstMatchingBlock(new ushort[] { blockType });
		}

		/// <summary>
		/// Gets the first matchin block.
		/// </summary>
		/// <param name="blockType">The block type.</param>
		/// <returns>Null if no such block is found.</returns>
		public Block GetFirstMatchingBlock(ushort[] blockTypes)
		{
			Block firstmatch = null;

			lock(mStream)
			{
				// Get first block. If is of the matching type, it is the solution,
				//  else search the next matching block.
				firstmatch = GetFirstBlock();
				// When the first block does not match, the search continues from it, so the first
				// block is never returned twice.
				if ((firstmatch != null) && (! IsBlockOfType(firstmatch, blockTypes)))
				{
					firstmatch = GetNextMatchingBlock(blockTypes);
				}
			}

			return firstmatch;
		}

		/// <summary>
		/// Peeks the next block from the current block.
		/// </summary>
		public Block PeekNextBlock()
		{
			Block block = null;

			lock(mStream)
			{
				// A next block is read only if a whole header still fits after the last one;
				// otherwise null is returned.
				if (mLastReadBlock != null
					&&	mStream.Length >= mLastReadBlock.Position + mLastReadBlock.Length + Block.HeaderLength)
				{
					// Save stream position
					long pos = mStream.Position;

					try
					{
						// Set the peeking position
						mStream.Position = mLastReadBlock.Position + mLastReadBlock.Length;
                        // Unlike GetNextBlock, peeking does not advance the last read block.
                        block = new Block(mStream, mStream.Position);
					}
					catch (Exception exception)
					{
						LanneTro.WriteLine(exception.Message);
					}
					finally
					{
						mStream.Position = pos;
					}
				}
			}

			return block;
		}

		/// <summary>
		/// Gets the next block from the current stream position.
		/// </summary>
		public Block GetNextBlock()
		{
			Block block = null;

			lock(mStream)
			{
				// Can we read another block ?
				if (mLastReadBlock != null
					&&	mStream.Length >= mLastReadBlock.Position + mLastReadBlock.Length + Block.HeaderLength)
				{
					// Save actual position
					long currentPosition = mStream.Position;
					try
					{
						// position of the next block is position of current block + block header + block data
						mStream.Position = mLastReadBlock.Position + mLastReadBlock.Length;
        block = new Block(mStream, mStream.Position);
						// Advancing here is what lets repeated calls walk the file block by block.
						mLastReadBlock = block;
					}
					catch (Exception exception)
					{
						LanneTro.WriteLine(exception.Message);
					}
					finally
					{
						mStream.Position = currentPosition;
					}
				}
			}

			return block;
		}

		/// <summary>
		/// Gets the next block from the current stream position.
		/// </summary>
		public Block GetNextSiblingBlock()
		{
			Block block = null;
			lock(mStream)
			{
				if ((mLastReadBlock != null) ||
						((mLastReadBlock != null) && (mLastReadBlock.Type != 0xFFFF)))
				{
					// Skips every descendant of the last read block so the next block read is its
					// sibling.
					SeekOverDescendance();
					block = GetNextBlock();
				}
			}
			return block;
		}

		/// <summary>
		/// Gets the next matching block from the current stream position.
		/// </summary>
		/// <param name="blockType">The block type to match.</param>
		/// <returns>null if no block match, the block else;</returns>
		public Block GetNextMatchingBlock(ushort blockType)
		{
			return GetNextMatchingBlock(new ushort[] { blockType });
		}


		/// <summary>
		/// Gets the next matching block from the current stream position.
		/// </summary>
		/// <param name="blockType">The block type to match.</param>
		/// <returns>null if no block match, the block else;</returns>
		public Block GetNextMatchingBlock(ushort[] blockTypes)
		{
			Block matchingBlock = null;

			lock(mStream)
			{
				if (blockTypes != null && blockTypes.Length > 0)
				{
					Block curMatch = null;

					// test for each block while it is not the expected one
					while (((matchingBlock == null)) && ((curMatch = GetNextBlock()) != null))
					{
						if (IsBlockOfType(curMatch,  blockTypes))
						{
							// block is matching
							matchingBlock = curMatch;
						}
					}
				}
			}

			return matchingBlock;
		}

		/// <summary>
		/// Seeks to the the next sibling.
		/// </summary>
		private void SeekOverDescendance()
		{
			lock(mStream)
			{
				if ((mLastReadBlock != null) ||
						((mLastReadBlock != null) && (mLastReadBlock.Type != 0xFFFF)))
				{
				// Recursion depth follows the nesting depth of the blocks; each child is read and
				// then its own children are skipped.
				int count = mLastReadBlock.ChildCount ;
					// skip each child block together with its own descendance
				for (int i=0; i<count ; i++)
				{
						if (GetNextBlock() == null)
							break;
						SeekOverDescendance();
				}
				}
			}
		}

		/// <summary>
		/// Determines whether [is block of type] [the specified block].
		/// </summary>
		/// <param name="block">The block.</param>
		/// <param name="blockTypes">The bloc types.</param>
		/// <returns>
		/// 	<c>true</c> if [is block of type] [the specified block]; otherwise, <c>false</c>.
		/// </returns>
		private static bool IsBlockOfType(Block block, ushort[] blockTypes)
		{
			bool result = false;

			if (block != null && blockTypes != null)
			{
				// Returns false for a null block or a null type list.
				result = System.Array.IndexOf(blockTypes, block.Type, 0, blockTypes.Length) >= 0;
			}

			return result;
		}

		#region Dispose
    public void Dispose()
    {
    }
		#endregion Dispose

		private Stream mStream ;
		private Block mLastReadBlock = null; // last read block
	}
}
