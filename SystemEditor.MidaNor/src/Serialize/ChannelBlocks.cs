/*
 * Serializes the channel records of a MidaNor document: a channel header block, a digital carrier
 * block and an other-carrier block, each a u16 type and a u16 size followed by a fixed payload.
 * Read takes the size from the stream and skips any payload bytes past the fields it knows, so the
 * next block starts aligned. Write always emits the class's own type and payload size. Property
 * setters mark the owning document modified only when the value really changes, while Read fills
 * the backing fields directly and so marks nothing.
 */
namespace SystemEditor.MidaNor.Serialize
{
    /// <summary>
    /// The header every channel starts with: its type (6 analog, 5 digital, 4 other), whether it
    /// is tested, its number and name. Layout after type and size: u16 type, byte test,
    /// char[11] number, char[21] name.
    /// </summary>
    public class ChannelHeaderBlock : Block
    {
        public static ushort CHANNELHEADERBLOCKTYPE = 3;
        /// <summary>
        /// Payload bytes after type and size: 2 + 1 + 11 + 21 = 35.
        /// </summary>
        public static ushort CHANNELHEADERBLOCKSIZE = 35;

        /// <summary>
        /// Filled by Read from the stream; Write ignores both and writes the class constants
        /// instead.
        /// </summary>
        public ushort BlockType;
        public ushort BlockSize;
        /// <summary>
        /// A new channel starts analog, tested, with empty number and name until it is edited or
        /// read.
        /// </summary>
        private ushort _ChannelType = (ushort)Serialize.ChannelType.Analog;
        private byte _Test = BlockHelper.TRUE;
        private string _ChannelNumber = string.Empty;
        private string _ChannelName = string.Empty;

        /// <summary>
        /// Only the setters use this; Read and Write work without it.
        /// </summary>
        private MidanorDocument doc;

        public ChannelHeaderBlock(MidanorDocument doc)
        {
            this.doc = doc;
        }

        public ushort ChannelType
        {
            get { return _ChannelType; }
            set { if (_ChannelType != value) { _ChannelType = value; doc.Modified = true; } }
        }
        public byte Test
        {
            get { return _Test; }
            set { if (_Test != value) { _Test = value; doc.Modified = true; } }
        }
        public string ChannelNumber
        {
            get { return _ChannelNumber; }
            set { if (_ChannelNumber != value) { _ChannelNumber = value; doc.Modified = true; } }
        }
        public string ChannelName
        {
            get { return _ChannelName; }
            set { if (_ChannelName != value) { _ChannelName = value; doc.Modified = true; } }
        }

        public void Read(Reader bR)
        {
            BlockType = bR.ReadUInt16();
            BlockSize = bR.ReadUInt16();
            _ChannelType = bR.ReadUInt16();
            _Test = bR.ReadByte();
            _ChannelNumber = BlockHelper.ReadString(bR, 11);
            _ChannelName = BlockHelper.ReadString(bR, 21);
            // A block written with a larger size, e.g. BlockSize 40, leaves 40 - 35 = 5 bytes
            // after the name; skipping them keeps the reader on the next block's type. Those bytes
            // are not kept, so Write emits only 35.
            BlockHelper.SkipBytes(bR, BlockSize - CHANNELHEADERBLOCKSIZE);
        }

        public void Write(Writer bW)
        {
            // The field order here must match Read exactly, since nothing else in the stream marks
            // where one field ends.
            bW.Write(CHANNELHEADERBLOCKTYPE);
            bW.Write(CHANNELHEADERBLOCKSIZE);
            bW.Write(_ChannelType);
            bW.Write(_Test);
            BlockHelper.WriteString(bW, _ChannelNumber, 11);
            BlockHelper.WriteString(bW, _ChannelName, 21);
        }
    }

    /// <summary>
    /// A digital (QAM) channel: u32 center frequency, u32 channel width, u32 symbol rate (Hz),
    /// u16 modulation (ModulationType 1-5), byte polarity (2 inverted), byte J.83 annex (0 A,
    /// 1 B, 2 C).
    /// </summary>
    public class DigitalChannelBlock : Block
    {
        public static ushort DIGITALCHANNELBLOCKTYPE = 5;
        /// <summary>
        /// Payload: 4 + 4 + 4 + 2 + 1 + 1 = 16 bytes.
        /// </summary>
        public static ushort DIGITALCHANNELBLOCKSIZE = 16;

        public ushort BlockType;
        public ushort BlockSize;
        /// <summary>
        /// New blocks default to 603 times MHZ_UNIT for the centre and 6 times MHZ_UNIT for the
        /// width, with modulation 5, polarity 1 and annex 1.
        /// </summary>
        private uint _CenterFrequency = 603 * MHZ_UNIT;
        private uint _ChannelWidth = 6 * MHZ_UNIT;
        private uint _SymbolRate = 5360537;
        private ushort _Modulation = 5;
        private byte _Polarity = 1;
        private byte _J83Annex = 1;

        private MidanorDocument doc;

        public DigitalChannelBlock(MidanorDocument doc)
        {
            this.doc = doc;
        }

        public uint CenterFrequency
        {
            get { return _CenterFrequency; }
            set { if (_CenterFrequency != value) { _CenterFrequency = value; doc.Modified = true; } }
        }
        public uint ChannelWidth
        {
            get { return _ChannelWidth; }
            set { if (_ChannelWidth != value) { _ChannelWidth = value; doc.Modified = true; } }
        }
        public uint SymbolRate
        {
            get { return _SymbolRate; }
            set { if (_SymbolRate != value) { _SymbolRate = value; doc.Modified = true; } }
        }
        public ushort Modulation
        {
            get { return _Modulation; }
            set { if (_Modulation != value) { _Modulation = value; doc.Modified = true; } }
        }
        public byte Polarity
        {
            get { return _Polarity; }
            set { if (_Polarity != value) { _Polarity = value; doc.Modified = true; } }
        }
        public byte J83Annex
        {
            get { return _J83Annex; }
            set { if (_J83Annex != value) { _J83Annex = value; doc.Modified = true; } }
        }
        public string J83AnnexText
        {
            // Maps the annex byte to a letter by offset from 'A': 0 gives "A", 1 "B", 2 "C";
            // larger values map to later characters the same way.
            get { return ((char)('A' + _J83Annex)).ToString(); }
        }

        public void Read(Reader bR)
        {
            BlockType = bR.ReadUInt16();
            BlockSize = bR.ReadUInt16();
            _CenterFrequency = bR.ReadUInt32();
            _ChannelWidth = bR.ReadUInt32();
            _SymbolRate = bR.ReadUInt32();
            _Modulation = bR.ReadUInt16();
            _Polarity = bR.ReadByte();
            _J83Annex = bR.ReadByte();
            // Same alignment rule as the header, e.g. a BlockSize of 20 skips the 4 bytes after
            // the annex.
            BlockHelper.SkipBytes(bR, BlockSize - DIGITALCHANNELBLOCKSIZE);
        }

        public void Write(Writer bW)
        {
            bW.Write(DIGITALCHANNELBLOCKTYPE);
            bW.Write(DIGITALCHANNELBLOCKSIZE);
            bW.Write(_CenterFrequency);
            bW.Write(_ChannelWidth);
            bW.Write(_SymbolRate);
            bW.Write(_Modulation);
            bW.Write(_Polarity);
            bW.Write(_J83Annex);
        }
    }

    /// <summary>
    /// Any other carrier: u32 center frequency, u32 channel width, u32 symbol rate (Hz), u16
    /// modulation (ModulationType minus 99).
    /// </summary>
    public class OtherChannelBlock : Block
    {
        public static ushort OTHERCHANNELBLOCKTYPE = 4;
        /// <summary>
        /// Payload: three u32 and one u16, 4 + 4 + 4 + 2 = 14 bytes, with no polarity or annex byte
        /// as in the digital block.
        /// </summary>
        public static ushort OTHERCHANNELBLOCKSIZE = 14;

        public ushort BlockType;
        public ushort BlockSize;
        private uint _CenterFrequency = 603 * MHZ_UNIT;
        private uint _ChannelWidth = 6 * MHZ_UNIT;
        /// <summary>
        /// Symbol rate defaults to 0 here, where the digital block starts with a non-zero default.
        /// </summary>
        private uint _SymbolRate = 0;
        private ushort _Modulation = 1;

        private MidanorDocument doc;

        public OtherChannelBlock(MidanorDocument doc)
        {
            this.doc = doc;
        }

        public uint CenterFrequency
        {
            get { return _CenterFrequency; }
            set { if (_CenterFrequency != value) { _CenterFrequency = value; doc.Modified = true; } }
        }
        public uint ChannelWidth
        {
            get { return _ChannelWidth; }
            set { if (_ChannelWidth != value) { _ChannelWidth = value; doc.Modified = true; } }
        }
        public uint SymbolRate
        {
            get { return _SymbolRate; }
            set { if (_SymbolRate != value) { _SymbolRate = value; doc.Modified = true; } }
        }
        public ushort Modulation
        {
            get { return _Modulation; }
            set { if (_Modulation != value) { _Modulation = value; doc.Modified = true; } }
        }

        public void Read(Reader bR)
        {
            BlockType = bR.ReadUInt16();
            BlockSize = bR.ReadUInt16();
            _CenterFrequency = bR.ReadUInt32();
            _ChannelWidth = bR.ReadUInt32();
            _SymbolRate = bR.ReadUInt32();
            _Modulation = bR.ReadUInt16();
            // E.g. a block declared 16 bytes long has its trailing 2 bytes skipped.
            BlockHelper.SkipBytes(bR, BlockSize - OTHERCHANNELBLOCKSIZE);
        }

        public void Write(Writer bW)
        {
            bW.Write(OTHERCHANNELBLOCKTYPE);
            bW.Write(OTHERCHANNELBLOCKSIZE);
            bW.Write(_CenterFrequency);
            bW.Write(_ChannelWidth);
            bW.Write(_SymbolRate);
            bW.Write(_Modulation);
        }
    }
}
