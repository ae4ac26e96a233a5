/*
 * Reads, validates and writes the header block at the start of the file. The header holds a magic
 * word, a version, a revision, a block type and size, a table count and a 21-byte default plan
 * name. The constructor supplies defaults for a new file. Read parses a stream and throws when
 * either the magic word or the block type differs from the expected value.
 */
using System;
using System.IO;
using SystemEditor.MidaNor.Serialize;

namespace SystemEditor.MidaNor.Serialize
{
    public class FileHeader
    {
        public static ushort MAGIC_NUMBER = 0x2169; //ASCII for !i 
        public static ushort HEADERBLOCKTYPE = 0x0001;       
        public static ushort HEADERBLOCKSIZE = 23;

        public ushort MagicNumber;
        public ushort FileVersion;
        public ushort FileRevision;
        public ushort TablesBlockType;
        public ushort TablesBlockSize;
        public ushort TablesCount;
        public string DefaultPlanName;

        public FileHeader()
        {
            MagicNumber = MAGIC_NUMBER;
            FileVersion = 3;;
            FileRevision = 0;
            TablesBlockType = HEADERBLOCKTYPE;
            TablesBlockSize = HEADERBLOCKSIZE;
            TablesCount = 0;
            DefaultPlanName = "MidaNor";
        }

        /// <summary>
        /// Read leaves this instance unchanged and builds and returns a new header, so callers must
        /// use the return value.
        /// </summary>
        public FileHeader Read(Reader bR)
        {
            FileHeader ufhBlock = new FileHeader();

            ufhBlock.MagicNumber = bR.ReadUInt16();
            if (ufhBlock.MagicNumber != MAGIC_NUMBER)
            {
               throw new Exception(Properties.Resources.InvalidMidaNor);
            }

            ufhBlock.FileVersion = bR.ReadUInt16();
            ufhBlock.FileRevision = bR.ReadUInt16();

            ufhBlock.TablesBlockType = bR.ReadUInt16();
            if (ufhBlock.TablesBlockType != HEADERBLOCKTYPE)
            {
                throw new Exception(Properties.Resources.InvalidMidaNor);
            }
            ufhBlock.TablesBlockSize = bR.ReadUInt16();
            ufhBlock.TablesCount = bR.ReadUInt16();
            ufhBlock.DefaultPlanName = BlockHelper.ReadString(bR, 21);

            // Extra declared bytes are skipped so that the stream sits at the next block, and a
            // size of 23 or less skips nothing.
            int skipBytes = ufhBlock.TablesBlockSize - HEADERBLOCKSIZE;
            BlockHelper.SkipBytes(bR, skipBytes);

            return ufhBlock;
        }

        public void Write(Writer bw)
        {            
            // The magic word, block type and block size are written from the constants, not from
            // the instance fields.
            bw.Write(MAGIC_NUMBER);
            bw.Write(this.FileVersion);
            bw.Write(this.FileRevision);
            bw.Write(HEADERBLOCKTYPE);
            bw.Write(HEADERBLOCKSIZE);
            bw.Write(this.TablesCount);            
            BlockHelper.WriteString(bw, this.DefaultPlanName, 21);
        }
    }
}
