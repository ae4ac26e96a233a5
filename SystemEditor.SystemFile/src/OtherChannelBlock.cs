/*
 * Describes a channel by its center frequency, width, modulation, symbol rate, burst and two TDMA
 * values, all kept as raw integers with no range checks. Read and Write carry the seven fields
 * back to back after the base part, in the same order as the properties are declared. SkipBlock
 * passes over a whole block when the next character in the stream matches this block's type. Each
 * setter fires OnBlockChanged only when the value actually changes.
 */
namespace SystemEditor.SystemFile
{
    public class OtherChannelBlock : Block
    {
        public const ushort BLOCKTYPE = 10;
        /// <summary>
        /// The fields total 4 + 4 + 2 + 4 + 1 + 4 + 4 = 23 bytes; the size adds 4 bytes for the
        /// base part.
        /// </summary>
        public const ushort BLOCKSIZE = 27;

        public OtherChannelBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;

        }

        uint _CenterFrequency = 0;
        [IdentifierAttribute("UC01")]
        public uint CenterFrequency
        {
            get { return _CenterFrequency; }
            set
            {
                if (_CenterFrequency != value)
                {
                    _CenterFrequency = value;
                    OnBlockChanged();
                }
            }
        }
        uint _ChannelWidth = 0;
        [IdentifierAttribute("UC02")]
        public uint ChannelWidth
        {
            get { return _ChannelWidth; }
            set
            {
                if (_ChannelWidth != value)
                {
                    _ChannelWidth = value;
                    OnBlockChanged();
                }
            }
        }
        /// <summary>
        /// Modulation is a 2-byte value sitting between 4-byte fields; changing its type would
        /// shift every later field in the file layout.
        /// </summary>
        ushort _Modulation = 0;
        [IdentifierAttribute("UC03")]
        public ushort Modulation
        {
            get { return _Modulation; }
            set
            {
                if (_Modulation != value)
                {
                    _Modulation = value;
                    OnBlockChanged();
                }
            }
        }

        uint _SymbolRate = 0;
        [IdentifierAttribute("UC04")]
        public uint SymbolRate
        {
            get { return _SymbolRate; }
            set
            {
                if (_SymbolRate != value)
                {
                    _SymbolRate = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// Burst is a single byte, so it holds 0–255 and is written as one byte between two 4-byte
        /// fields.
        /// </summary>
        byte _Burst = 0;
        [IdentifierAttribute("UC05")]
        public byte Burst
        {
            get { return _Burst; }
            set
            {
                if (_Burst != value)
                {
                    _Burst = value;
                    OnBlockChanged();
                }
            }
        }

        uint _TDMALength = 0;
        [IdentifierAttribute("UC06")]
        public uint TDMALength
        {
            get { return _TDMALength; }
            set
            {
                if (_TDMALength != value)
                {
                    _TDMALength = value;
                    OnBlockChanged();
                }
            }
        }

        uint _TDMARepeatRate = 0;
        [IdentifierAttribute("UC07")]
        public uint TDMARepeatRate
        {
            get { return _TDMARepeatRate; }
            set
            {
                if (_TDMARepeatRate != value)
                {
                    _TDMARepeatRate = value;
                    OnBlockChanged();
                }
            }
        }

        public override void Read(Reader r)
        {
            base.Read(r);

            // Fields are read back to back in exactly the order Write emits them; reading through
            // the properties raises a change event for each value that differs from the current
            // one.
            CenterFrequency = r.ReadUInt32();
            ChannelWidth = r.ReadUInt32();
            Modulation = r.ReadUInt16();
            SymbolRate = r.ReadUInt32();
            Burst = r.ReadByte();
            TDMALength = r.ReadUInt32();
            TDMARepeatRate = r.ReadUInt32();
        }

        public override void Write(Writer w)
        {
            base.Write(w);

            w.Write(CenterFrequency);
            w.Write(ChannelWidth);
            w.Write(Modulation);
            w.Write(SymbolRate);
            w.Write(Burst);
            w.Write(TDMALength);
            w.Write(TDMARepeatRate);
        }

        public static bool SkipBlock(Reader r)
        {
            if (r != null && r.BaseStream.Position < r.BaseStream.Length)
            {
                // Only the leading character is checked; the stream then advances by the fixed
                // BLOCKSIZE, so blocks of this type must always be stored at exactly 27 bytes.
                if (r.PeekChar() == OtherChannelBlock.BLOCKTYPE)
                {
                    r.BaseStream.Position += OtherChannelBlock.BLOCKSIZE;
                    return true;
                }
            }
            return false;
        }

    }
}
