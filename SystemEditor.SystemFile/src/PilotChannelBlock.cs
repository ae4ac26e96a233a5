/*
 * Holds one pilot entry, a one-byte pilot type and a 4-byte frequency, as a fixed-size block.
 * SystemConfiguration fills these blocks for both the pilot and the DOCSIS lists, and Read, Write
 * and SkipBlock follow the same fixed-layout pattern as the other block types.
 */
namespace SystemEditor.SystemFile
{
    public class PilotChannelBlock : Block
    {
        public const ushort BLOCKTYPE = 8;
        /// <summary>
        /// 1 + 4 = 5 bytes of fields plus 4 for the base part.
        /// </summary>
        public const ushort BLOCKSIZE = 9;

        public PilotChannelBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        /// <summary>
        /// Generated DOCSIS entries use types 100–194; other pilots take their type from a
        /// configuration property tag.
        /// </summary>
        byte _PilotType = 0;
        [IdentifierAttribute("PL01")]
        public byte PilotType
        {
            get { return _PilotType; }
            set
            {
                if (_PilotType != value)
                {
                    _PilotType = value;
                    OnBlockChanged();
                }
            }
        }
        uint _Frequency = 0;
        [IdentifierAttribute("PL02")]
        public uint Frequency
        {
            get { return _Frequency; }
            set
            {
                if (_Frequency != value)
                {
                    _Frequency = value;
                    OnBlockChanged();
                }
            }
        }

        public override void Read(Reader r)
        {
            base.Read(r);
            PilotType = r.ReadByte();
            // The type byte comes before the frequency; Write must keep this order.
            Frequency = r.ReadUInt32();
        }

        public override void Write(Writer w)
        {
            base.Write(w);
            w.Write(this.PilotType);
            w.Write(Frequency);
        }

        public static bool SkipBlock(Reader r)
        {
            if (r != null && r.BaseStream.Position < r.BaseStream.Length)
            {
                if (r.PeekChar() == PilotChannelBlock.BLOCKTYPE)
                {
                    r.BaseStream.Position += PilotChannelBlock.BLOCKSIZE;
                    return true;
                }
            }
            return false;
        }
    }
}
