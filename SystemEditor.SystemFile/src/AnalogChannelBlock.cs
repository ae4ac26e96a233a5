/*
 * Holds the settings of one analog channel as typed fields and moves them to and from a fixed
 * 100-byte record. Read first lets the base consume its 4 bytes, then fills each property in one
 * fixed order, and Write emits the same properties in the same order, so the two methods must
 * change together. Each setter raises OnBlockChanged only when the value really changes. Read goes
 * through the setters, so a load raises it once for each field whose stored value differs from the
 * current one. SkipBlock is static and steps over a whole record without building an object.
 */
using System;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// Analog channel settings: video and audio carriers, CSO, CTB and CCN gating and offsets, ICR,
    /// hum and DOM.
    /// </summary>
    public class AnalogChannelBlock : Block
    {

        /// <summary>
        /// SkipBlock compares this against the peeked value at the start of a record. SystemHeader,
        /// ChannelPlanHeader, ChannelHeaderBlock, DigitalChannelBlock and FileHeader use 0, 1, 2, 3
        /// and 5632, so a new block type needs a value none of these takes.
        /// </summary>
        public const ushort BLOCKTYPE = 4;
        /// <summary>
        /// Fields take 96 bytes: 24 carrier and dwell, 4 CSO gating, 20 for four tag-plus-value
        /// pairs, 7 CTB, 11 CCN, 24 ICR, 2 hum, 4 DOM. The other 4 of the 100 belong to base.Read
        /// and base.Write.
        /// </summary>
        public const ushort BLOCKSIZE = 100;   

        #region Member

        /// <summary>
        /// Field widths match the reads in Read: UInt32 is 4 bytes, UInt16 is 2 and byte is 1.
        /// After the base's 4 bytes, the first eight fields fill offsets 0 to 23. VideoFrequency is
        /// at 0–3, Modulation 4–5, VideoDwellTime 6–7, VA1Separation 8–11, Audio1DwellTime 12–13,
        /// VA2Separation 14–17, Audio2DwellTime 18–19 and Bandwidth 20–23.
        /// </summary>
        private UInt32 _VideoFrequency = 0;
        private UInt16 _Modulation = 0;
        private UInt16 _VideoDwellTime = 0;
        private UInt32 _VA1Separation = 0;
        private UInt16 _Audio1DwellTime = 0;
        private UInt32 _VA2Separation = 0;
        /// <summary>
        /// Has no explicit initialiser, unlike the other fields. It still starts at 0 as the
        /// default for UInt16.
        /// </summary>
        private UInt16 _Audio2DwellTime;
        private UInt32 _Bandwidth = 0;
        /// <summary>
        /// CSO gating starts at field offset 24, with the line at 24–25, the field byte at 26 and
        /// the flag at 27.
        /// </summary>
        private UInt16 _CSOGatedLine = 0;
        private byte _CSOGatedField = 0;
        private byte _CSOOffsetFlag = 0;
        /// <summary>
        /// Each of the four CSO offsets is a one-byte tag followed by a signed 32-bit value, 5
        /// bytes per pair with no padding.
        /// </summary>
        private byte _CSOFreqOffsetLower1Tag = 0;
        /// <summary>
        /// Signed, so offsets below the carrier can be stored as negative values.
        /// </summary>
        private Int32 _CSOFreqOffsetLower1Value = 0;
        /// <summary>
        /// After the lower 1 pair at 28–32, the lower 2 pair sits at 33–37, upper 1 at 38–42 and
        /// upper 2 at 43–47, each tag before its value.
        /// </summary>
        private byte _CSOFreqOffsetLower2Tag = 0;
        private Int32 _CSOFreqOffsetLower2Value = 0;
        private byte _CSOFreqOffsetUpper1Tag = 0;
        private Int32 _CSOFreqOffsetUpper1Value = 0;
        private byte _CSOFreqOffsetUpper2Tag = 0;
        private Int32 _CSOFreqOffsetUpper2Value = 0;
        /// <summary>
        /// The CTB group starts at field offset 48, right after the last CSO pair: line at 48–49,
        /// field at 50, offset at 51–54.
        /// </summary>
        private UInt16 _CTBGatedLine = 0;
        private byte _CTBGatedField = 0;
        /// <summary>
        /// Signed 32-bit offset, unlike the unsigned frequency fields.
        /// </summary>
        private Int32 _CTBFreqOffset = 0;
        private UInt16 _CCNGatedLine = 0;
        private byte _CCNGatedField = 0;
        private Int32 _CCNFreqOffsetLower = 0;
        private Int32 _CCNFreqOffsetUpper = 0;
        private UInt16 _ICRLine = 0;
        private byte _ICRField = 0;
        private byte _ICRSignalType = 0;
        /// <summary>
        /// Five separate ICR frequencies, 5 × 4 = 20 bytes, always all written even when unused.
        /// </summary>
        private UInt32 _ICRFreq1 = 0;
        /// <summary>
        /// The five frequencies sit at field offsets 70–73, 74–77, 78–81, 82–85 and 86–89.
        /// </summary>
        private UInt32 _ICRFreq2 = 0;
        private UInt32 _ICRFreq3 = 0;
        private UInt32 _ICRFreq4 = 0;
        private UInt32 _ICRFreq5 = 0;
        /// <summary>
        /// Hum and its frequency are single bytes at 90 and 91. DOM line, field and signal type
        /// then fill 92 to 95, the end of the 96 field bytes.
        /// </summary>
        private byte _Hum = 0;
        private byte _HumFrequency = 0;
        private UInt16 _DOMLine = 0;
        private byte _DOMField = 0;
        private byte _DOMSignalType = 0;

        #endregion


        #region ctor

        /// <summary>
        /// Stores this class's type and size in fields the base holds, so every instance carries
        /// BLOCKTYPE 4 and BLOCKSIZE 100. A new instance has every field zero until Read or the
        /// setters change it.
        /// </summary>
        public AnalogChannelBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        /// <summary>
        /// Every property follows one pattern. The getter returns the field, and the setter stores
        /// the value and calls OnBlockChanged only when it differs, so setting the same value twice
        /// gives one notification, not two. The identifiers run AC01 to AC39 in the same order that
        /// Read and Write use.
        /// </summary>
        [Identifier("AC01")]
        public UInt32 VideoFrequency
        {
            get { return _VideoFrequency; }
            set
            {
                if (_VideoFrequency != value)
                {
                    _VideoFrequency = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC02")]
        public UInt16 Modulation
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

        [Identifier("AC03")]
        public UInt16 VideoDwellTime
        {
            get { return _VideoDwellTime; }
            set
            {
                if (_VideoDwellTime != value)
                {
                    _VideoDwellTime = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC04")]
        public UInt32 VA1Separation
        {
            get { return _VA1Separation; }
            set
            {
                if (_VA1Separation != value)
                {
                    _VA1Separation = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC05")]
        public UInt16 Audio1DwellTime
        {
            get { return _Audio1DwellTime; }
            set
            {
                if (_Audio1DwellTime != value)
                {
                    _Audio1DwellTime = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC06")]
        public UInt32 VA2Separation
        {
            get { return _VA2Separation; }
            set
            {
                if (_VA2Separation != value)
                {
                    _VA2Separation = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC07")]
        public UInt16 Audio2DwellTime
        {
            get { return _Audio2DwellTime; }
            set
            {
                if (_Audio2DwellTime != value)
                {
                    _Audio2DwellTime = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC08")]
        public UInt32 Bandwidth
        {
            get { return _Bandwidth; }
            set
            {
                if (_Bandwidth != value)
                {
                    _Bandwidth = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC09")]
        public UInt16 CSOGatedLine
        {
            get { return _CSOGatedLine; }
            set
            {
                if (_CSOGatedLine != value)
                {
                    _CSOGatedLine = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC10")]
        public byte CSOGatedField
        {
            get { return _CSOGatedField; }
            set
            {
                if (_CSOGatedField != value)
                {
                    _CSOGatedField = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// Stored and written as given. Read and Write move all four tag-and-value pairs whatever
        /// this flag holds.
        /// </summary>
        [Identifier("AC11")]
        public byte CSOOffsetFlag
        {
            get { return _CSOOffsetFlag; }
            set
            {
                if (_CSOOffsetFlag != value)
                {
                    _CSOOffsetFlag = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// The tag byte is at field offset 28 and its value at 29 to 32. The next tag follows
        /// straight on at 33.
        /// </summary>
        [Identifier("AC12")]
        public byte CSOFreqOffsetLower1Tag
        {
            get { return _CSOFreqOffsetLower1Tag; }
            set
            {
                if (_CSOFreqOffsetLower1Tag != value)
                {
                    _CSOFreqOffsetLower1Tag = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC13")]
        public Int32 CSOFreqOffsetLower1Value
        {
            get { return _CSOFreqOffsetLower1Value; }
            set
            {
                if (_CSOFreqOffsetLower1Value != value)
                {
                    _CSOFreqOffsetLower1Value = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC14")]
        public byte CSOFreqOffsetLower2Tag
        {
            get { return _CSOFreqOffsetLower2Tag; }
            set
            {
                if (_CSOFreqOffsetLower2Tag != value)
                {
                    _CSOFreqOffsetLower2Tag = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC15")]
        public Int32 CSOFreqOffsetLower2Value
        {
            get { return _CSOFreqOffsetLower2Value; }
            set
            {
                if (_CSOFreqOffsetLower2Value != value)
                {
                    _CSOFreqOffsetLower2Value = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC16")]
        public byte CSOFreqOffsetUpper1Tag
        {
            get { return _CSOFreqOffsetUpper1Tag; }
            set
            {
                if (_CSOFreqOffsetUpper1Tag != value)
                {
                    _CSOFreqOffsetUpper1Tag = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC17")]
        public Int32 CSOFreqOffsetUpper1Value
        {
            get { return _CSOFreqOffsetUpper1Value; }
            set
            {
                if (_CSOFreqOffsetUpper1Value != value)
                {
                    _CSOFreqOffsetUpper1Value = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC18")]
        public byte CSOFreqOffsetUpper2Tag
        {
            get { return _CSOFreqOffsetUpper2Tag; }
            set
            {
                if (_CSOFreqOffsetUpper2Tag != value)
                {
                    _CSOFreqOffsetUpper2Tag = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC19")]
        public Int32 CSOFreqOffsetUpper2Value
        {
            get { return _CSOFreqOffsetUpper2Value; }
            set
            {
                if (_CSOFreqOffsetUpper2Value != value)
                {
                    _CSOFreqOffsetUpper2Value = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC20")]
        public UInt16 CTBGatedLine
        {
            get { return _CTBGatedLine; }
            set
            {
                if (_CTBGatedLine != value)
                {
                    _CTBGatedLine = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC21")]
        public byte CTBGatedField
        {
            get { return _CTBGatedField; }
            set
            {
                if (_CTBGatedField != value)
                {
                    _CTBGatedField = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC22")]
        public Int32 CTBFreqOffset
        {
            get { return _CTBFreqOffset; }
            set
            {
                if (_CTBFreqOffset != value)
                {
                    _CTBFreqOffset = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC23")]
        public UInt16 CCNGatedLine
        {
            get { return _CCNGatedLine; }
            set
            {
                if (_CCNGatedLine != value)
                {
                    _CCNGatedLine = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC24")]
        public byte CCNGatedField
        {
            get { return _CCNGatedField; }
            set
            {
                if (_CCNGatedField != value)
                {
                    _CCNGatedField = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC25")]
        public Int32 CCNFreqOffsetLower
        {
            get { return _CCNFreqOffsetLower; }
            set
            {
                if (_CCNFreqOffsetLower != value)
                {
                    _CCNFreqOffsetLower = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC26")]
        public Int32 CCNFreqOffsetUpper
        {
            get { return _CCNFreqOffsetUpper; }
            set
            {
                if (_CCNFreqOffsetUpper != value)
                {
                    _CCNFreqOffsetUpper = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC27")]
        public UInt16 ICRLine
        {
            get { return _ICRLine; }
            set
            {
                if (_ICRLine != value)
                {
                    _ICRLine = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC28")]
        public byte ICRField
        {
            get { return _ICRField; }
            set
            {
                if (_ICRField != value)
                {
                    _ICRField = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC29")]
        public byte ICRSignalType
        {
            get { return _ICRSignalType; }
            set
            {
                if (_ICRSignalType != value)
                {
                    _ICRSignalType = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// The first of five fixed slots. The file has no count field, so every slot is always read
        /// and written.
        /// </summary>
        [Identifier("AC30")]
        public UInt32 ICRFreq1
        {
            get { return _ICRFreq1; }
            set
            {
                if (_ICRFreq1 != value)
                {
                    _ICRFreq1 = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC31")]
        public UInt32 ICRFreq2
        {
            get { return _ICRFreq2; }
            set
            {
                if (_ICRFreq2 != value)
                {
                    _ICRFreq2 = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC32")]
        public UInt32 ICRFreq3
        {
            get { return _ICRFreq3; }
            set
            {
                if (_ICRFreq3 != value)
                {
                    _ICRFreq3 = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC33")]
        public UInt32 ICRFreq4
        {
            get { return _ICRFreq4; }
            set
            {
                if (_ICRFreq4 != value)
                {
                    _ICRFreq4 = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC34")]
        public UInt32 ICRFreq5
        {
            get { return _ICRFreq5; }
            set
            {
                if (_ICRFreq5 != value)
                {
                    _ICRFreq5 = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// A single byte, so the stored range is 0 to 255. Nothing here scales or checks it.
        /// </summary>
        [Identifier("AC35")]
        public byte Hum
        {
            get { return _Hum; }
            set
            {
                if (_Hum != value)
                {
                    _Hum = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC36")]
        public byte HumFrequency
        {
            get { return _HumFrequency; }
            set
            {
                if (_HumFrequency != value)
                {
                    _HumFrequency = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// A 16-bit line number, so 0 to 65535, while DOMField and DOMSignalType beside it are
        /// single bytes.
        /// </summary>
        [Identifier("AC37")]
        public UInt16 DOMLine
        {
            get { return _DOMLine; }
            set
            {
                if (_DOMLine != value)
                {
                    _DOMLine = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC38")]
        public byte DOMField
        {
            get { return _DOMField; }
            set
            {
                if (_DOMField != value)
                {
                    _DOMField = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("AC39")]
        public byte DOMSignalType
        {
            get { return _DOMSignalType; }
            set
            {
                if (_DOMSignalType != value)
                {
                    _DOMSignalType = value;
                    OnBlockChanged();
                }
            }
        }


        #endregion

        #region Method

        // Import
        public override void Read(Reader r)
        {
            // The block's own 4 bytes come first, then 96 bytes of fields.
            base.Read(r);

            // Each assignment goes through a setter, so every field that changes raises
            // OnBlockChanged during the load. If a read fails part way, the fields already
            // assigned keep their new values, because nothing here restores them.
            VideoFrequency = r.ReadUInt32();
            Modulation = r.ReadUInt16();
            VideoDwellTime = r.ReadUInt16();
            VA1Separation = r.ReadUInt32();
            Audio1DwellTime = r.ReadUInt16();
            VA2Separation = r.ReadUInt32();
            Audio2DwellTime = r.ReadUInt16();
            // Bandwidth fills field offsets 20 to 23, so the CSO reads start at 24.
            Bandwidth = r.ReadUInt32();
            // Fields here change from 16 to 8 to 32 bits with no alignment, so the order of the
            // reads is what fixes each offset.
            CSOGatedLine = r.ReadUInt16();
            // CSOGatedField and CSOOffsetFlag take one byte each at 26 and 27, so the first CSO
            // tag lands at 28.
            CSOGatedField = r.ReadByte();
            CSOOffsetFlag = r.ReadByte();
            // Each tag is read just before its value, and the four pairs go lower 1, lower 2,
            // upper 1, upper 2.
            CSOFreqOffsetLower1Tag = r.ReadByte();
            CSOFreqOffsetLower1Value = r.ReadInt32();
            CSOFreqOffsetLower2Tag = r.ReadByte();
            CSOFreqOffsetLower2Value = r.ReadInt32();
            CSOFreqOffsetUpper1Tag = r.ReadByte();
            CSOFreqOffsetUpper1Value = r.ReadInt32();
            CSOFreqOffsetUpper2Tag = r.ReadByte();
            CSOFreqOffsetUpper2Value = r.ReadInt32();
            // After the four pairs the reader is at field offset 48.
            CTBGatedLine = r.ReadUInt16();
            CTBGatedField = r.ReadByte();
            // Read as signed to match its Int32 field, so a stored negative offset comes back
            // negative.
            CTBFreqOffset = r.ReadInt32();
            CCNGatedLine = r.ReadUInt16();
            CCNGatedField = r.ReadByte();
            CCNFreqOffsetLower = r.ReadInt32();
            CCNFreqOffsetUpper = r.ReadInt32();
            ICRLine = r.ReadUInt16();
            ICRField = r.ReadByte();
            ICRSignalType = r.ReadByte();
            // Always five reads, 20 bytes, whatever ICRSignalType holds.
            ICRFreq1 = r.ReadUInt32();
            ICRFreq2 = r.ReadUInt32();
            ICRFreq3 = r.ReadUInt32();
            ICRFreq4 = r.ReadUInt32();
            ICRFreq5 = r.ReadUInt32();
            // After the five frequencies the reader is at field offset 90, and the last six bytes
            // are hum and DOM.
            Hum = r.ReadByte();
            HumFrequency = r.ReadByte();
            DOMLine = r.ReadUInt16();
            DOMField = r.ReadByte();
            // This is the last read of the record. With the base's 4 bytes it makes 100, equal to
            // BLOCKSIZE, which SkipBlock relies on.
            DOMSignalType = r.ReadByte();
        }

        // Export
        public override void Write(Writer w)
        {
            // The base writes its 4 bytes first, as in Read, so both sides see the same layout.
            base.Write(w);
            
            // The Writer overload is chosen by each property's declared type, so the width written
            // is the property's width. Changing a property's type changes the file layout and must
            // be matched in Read.
            w.Write(VideoFrequency);
            w.Write(Modulation);
            w.Write(VideoDwellTime);
            w.Write(VA1Separation);
            w.Write(Audio1DwellTime);
            w.Write(VA2Separation);
            w.Write(Audio2DwellTime);
            w.Write(Bandwidth);
            w.Write(CSOGatedLine);
            w.Write(CSOGatedField);
            w.Write(CSOOffsetFlag);
            // Each tag is written before its value, in the same order Read expects.
            w.Write(CSOFreqOffsetLower1Tag);
            w.Write(CSOFreqOffsetLower1Value);
            w.Write(CSOFreqOffsetLower2Tag);
            w.Write(CSOFreqOffsetLower2Value);
            w.Write(CSOFreqOffsetUpper1Tag);
            w.Write(CSOFreqOffsetUpper1Value);
            w.Write(CSOFreqOffsetUpper2Tag);
            w.Write(CSOFreqOffsetUpper2Value);
            // CTB, CCN, ICR, hum and DOM follow in the same order as Read. Swapping any two calls
            // would shift every later field for the next reader.
            w.Write(CTBGatedLine);
            w.Write(CTBGatedField);
            w.Write(CTBFreqOffset);
            w.Write(CCNGatedLine);
            w.Write(CCNGatedField);
            w.Write(CCNFreqOffsetLower);
            w.Write(CCNFreqOffsetUpper);
            w.Write(ICRLine);
            w.Write(ICRField);
            w.Write(ICRSignalType);
            w.Write(ICRFreq1);
            w.Write(ICRFreq2);
            w.Write(ICRFreq3);
            w.Write(ICRFreq4);
            w.Write(ICRFreq5);
            w.Write(Hum);
            w.Write(HumFrequency);
            w.Write(DOMLine);
            w.Write(DOMField);
            // The final byte, with nothing after it, so the record is exactly 100 bytes.
            w.Write(DOMSignalType);

        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            // Returns false for a null reader, at or past the end of the stream, or when the next
            // value is not BLOCKTYPE. In each of those cases the position is left where it was.
            if (r != null)
            {
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
                    // PeekChar looks ahead without consuming anything, and its result is cast to
                    // ushort before the compare against 4.
                    if ((ushort)r.PeekChar() == BLOCKTYPE)
                    {
                        // The jump starts from the record's first byte, so it covers the whole
                        // record. For example, from position 200 it lands at 300.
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
