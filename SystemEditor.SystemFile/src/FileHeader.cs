/*
 * Holds the file's header block: a magic number and a version, each a ushort whose setter raises
 * OnBlockChanged only on change. Unlike ChannelPlanHeader, Read and Write handle just these two
 * values and do not call the base. The block is therefore BLOCKSIZE, 4 bytes, as two 16-bit
 * values. SkipBlock jumps those 4 bytes when the peeked value matches BLOCKTYPE.
 */
using System;

namespace SystemEditor.SystemFile
{
    public class FileHeader : Block
    {
        public const ushort BLOCKTYPE = 5632;
        public const ushort BLOCKSIZE = 4;

        # region Member

        private ushort _MagicNumber;
        private ushort _Version;

        #endregion


        #region ctor

        public FileHeader(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        [Identifier("FH01")]
        public ushort MagicNumber
        {
            get { return _MagicNumber; }
            set
            {
                if (_MagicNumber != value)
                {
                    _MagicNumber = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("FH02")]
        public ushort Version
        {
            get { return _Version; }
            set
            {
                if (_Version != value)
                {
                    _Version = value;
                    OnBlockChanged();
                }
            }
        }

        #endregion

        #region Method

        // Import
        public override void Read(Reader r)
        {
            // MagicNumber is read before Version, and Write keeps that order. Both values are
            // taken as read, with no check here against any expected number.
            MagicNumber = r.ReadUInt16();
            Version = r.ReadUInt16();
        }

        // Export
        public override void Write(Writer w)
        {
            w.Write(MagicNumber);
            w.Write(Version);
        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            if (r != null)
            {
                // Same guard as ChannelPlanHeader.SkipBlock: a false result leaves the stream
                // position where it was.
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
                    if ((ushort)r.PeekChar() == BLOCKTYPE)
                    {
                        r.BaseStream.Position = r.BaseStream.Position + BLOCKSIZE;
                        return (true);
                    }
                }
            }

            return (false);
        }

        #endregion
    }
}
