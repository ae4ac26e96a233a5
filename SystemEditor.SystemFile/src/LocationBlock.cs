/*
 * Stores a location's numeric ID and name as a fixed-size binary block, read and written after the
 * base part in one fixed order. SkipBlock jumps over a block of this type by its total size when
 * the next character matches its type.
 */
namespace SystemEditor.SystemFile
{
    public class LocationBlock : Block
    {
        public const ushort BLOCKTYPE = 5;
        /// <summary>
        /// ID (2 bytes) plus the 42-byte name slot give 44, so the total counts 4 more bytes for
        /// the base part.
        /// </summary>
        public const ushort BLOCKSIZE = 48;

        public LocationBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        ushort _ID = 0;
        [IdentifierAttribute("LC01")]
        public ushort ID
        {
            get { return _ID; }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                    OnBlockChanged();
                }
            }
        }
        string _Name = string.Empty;
        [IdentifierAttribute("LC02")]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnBlockChanged();
                }
            }
        }

        public override void Read(Reader r)
        {
            base.Read(r);
            ID = r.ReadUInt16();
            // The name is kept in a fixed 42-byte slot, and Write must use the same width so files
            // read back at the same offsets.
            Name = r.ReadString(42);
        }

        public override void Write(Writer w)
        {
            base.Write(w);
            w.Write(ID);
            w.Write(Name, 42);
        }

        public static bool SkipBlock(Reader r)
        {
            if (r != null && r.BaseStream.Position < r.BaseStream.Length)
            {
                // The position moves by the fixed BLOCKSIZE, so blocks of this type must always be
                // stored at exactly 48 bytes.
                if (r.PeekChar() == LocationBlock.BLOCKTYPE)
                {
                    r.BaseStream.Position += LocationBlock.BLOCKSIZE;
                    return true;
                }
            }
            return false;
        }
    }
}
