/*
 * Reads and writes channel definitions as fixed-layout binary blocks and keeps them editable in
 * memory. ChannelBlock reads a header first, then uses the header's integer channel type to pick
 * one of three payloads, and writes them back in the same order. AnalogChannelBlock holds the
 * analog settings. Its property setters clamp some values and set Modified on the shared
 * MidanorDocument. Read fills the fields directly and normalises a few codes. Write emits the
 * static type and size, followed by the property values. FileFooterBlock writes a marker of type
 * 0xFFFF and size 0, and on read it skips whatever size it finds.
 */
#region using directives

using System;
using System.IO;							// for File and Stream
using System.Text;							// for ASCII encoding
using System.Collections;					// for ArrayList
using System.Drawing;						// for Rectange/Point

#endregion

namespace SystemEditor.MidaNor.Serialize
{
    #region enum ChannelType

    /// <summary>
    /// ChannelBlock compares these values against the header's integer ChannelType, so they must
    /// match the codes stored in the file. A header value outside these three still parses, and it
    /// is routed to the Other payload.
    /// </summary>
    public enum ChannelType
    {
        Other = 4,
        Digital = 5,
        Analog = 6
    }

    #endregion // enum ChannelType

    #region class AnalogChannelBlock

    /// <summary>
    /// Fixed-layout binary block for one analog channel. Read and Write must visit the fields in
    /// the same order and with the same widths, or every later field and the next block in the
    /// stream will be misaligned.
    /// </summary>
    public class AnalogChannelBlock: Block
    {
        #region fields

        /// <summary>
        /// The constructor sets these to the static type and size, and Read overwrites them with
        /// the values found in the stream. Write ignores them and emits the statics instead.
        /// </summary>
        public ushort BlockType = 0;
        public ushort BlockSize = 0;

        /// <summary>
        /// Counting 2 bytes per ReadUInt16, 4 per ReadUInt32 or ReadInt32 and 1 per ReadByte, the
        /// fields after the type and size words add up to 121 bytes. The size therefore excludes
        /// its own 4-byte header. Read compares BlockSize with this value to decide whether the
        /// test flags are present and how much to skip.
        /// </summary>
        public static ushort ANALOGCHANNELBLOCKTYPE = 6;
        public static ushort ANALOGCHANNELBLOCKSIZE = 121;
        /// <summary>
        /// The constructor defaults and setter caps express frequencies and offsets as multiples of
        /// MHZ_UNIT. HumFrequency is the exception: after a Read it holds a plain 50 or 60.
        /// </summary>
        private uint   _VideoFrequency = 0;
        private uint _Audio1Frequency = 0;
        private uint _Audio2Frequency = 0;
        private uint _Audio2Bandwidth = 0;
        private byte   _Audio2Type = 0;
        private int _ChannelWidthLower = 0;
        private int _ChannelWidthUpper = 0;
        private ushort _Modulation = 0;
        private byte   _Scrambling = 0;
        private byte   _Hum = 0;
        private uint _HumFrequency = 0;
        private ushort _CCNGatedLine = 0;
        private byte   _CCNGatedField = 0;
        private int _CCNFreqOffsetLower = 0;
        private int _CCNFreqOffsetUpper = 0;
        private uint _VideoNoiseBandwidth = 0;
        private ushort _CTBGatedLine = 0;
        private byte   _CTBGatedField = 0;
        private int _CTBFreqOffset = 0;
        private ushort _CSOGatedLine = 0;
        private byte   _CSOGatedField = 0;
        /// <summary>
        /// Each CSO offset pairs a tag byte with an int value. The IsCSO wrappers read the tag as a
        /// boolean by comparing it with BlockHelper.TRUE.
        /// </summary>
        private byte _CSOFreqOffsetLower1Tag = 0;
        private int _CSOFreqOffsetLower1Value = 0;
        private byte _CSOFreqOffsetLower2Tag = 0;
        private int _CSOFreqOffsetLower2Value = 0;
        private byte _CSOFreqOffsetUpper1Tag = 0;
        private int _CSOFreqOffsetUpper1Value = 0;
        private byte _CSOFreqOffsetUpper2Tag = 0;
        private int _CSOFreqOffsetUpper2Value = 0;
        private ushort _ICRLine = 0;
        private byte   _ICRField = 0;
        private byte   _ICRSignalType = 0;
        private uint _ICRFreq1 = 0;
        private uint _ICRFreq2 = 0;
        private uint _ICRFreq3 = 0;
        private uint _ICRFreq4 = 0;
        private uint _ICRFreq5 = 0;
        private ushort _DOMLine = 0;
        private byte   _DOMField = 0; 
        private byte   _DOMSignalType = 0;
        private ushort _VideoDiffGainPhaseLine = 0;
        private byte    _VideoDiffGainPhaseField = 0;
        private byte    _VideoDiffGainPhaseSignalType = 0;
        private ushort  _VideoYCLine = 0;
        private byte    _VideoYCField = 0;
        private byte    _VideoYCSignalType = 0;
        private ushort  _VideoSNLine = 0;
        private byte    _VideoSNField = 0;
        private byte    _VideoSNSignalType = 0;
        /// <summary>
        /// These three have no initializer. The constructor sets them to BlockHelper.FALSE, and
        /// Read replaces them only when the block is long enough to carry them.
        /// </summary>
        private byte  _HumTest;
        private byte  _CCNGatedTest;
        private byte  _DOMTest;

        #endregion fields

        /// <summary>
        /// This is the shared owning document. Every property setter below sets its Modified flag
        /// when the value changes, so it must be non-null before any setter runs, or the setter
        /// throws NullReferenceException. Read and the constructor assign fields directly and leave
        /// the flag untouched.
        /// </summary>
        private MidanorDocument doc;

        #region properties
        /// <summary>
        /// Every setter in this region follows one pattern. It compares the new value with the
        /// stored field, and only on a change does it store the value, clamped where shown, and set
        /// doc.Modified. Reassigning an equal value leaves the document unmodified.
        /// </summary>
        public uint VideoFrequency 
        { 
            get { return _VideoFrequency; } 
            set 
            {
                if (_VideoFrequency != value)
                {
                    // Values are capped at 1500 MHz. The inequality test runs before clamping, so
                    // assigning an over-range value when the field already holds the cap still
                    // sets Modified.
                    _VideoFrequency = (value > (1500*MHZ_UNIT)) ? 1500*MHZ_UNIT : value;
                    doc.Modified = true;
                }
            }
        }
        public uint Audio1Frequency 
        { 
            get { return _Audio1Frequency; } 
            set 
            {
                if (_Audio1Frequency != value)
                {
                    // Capped at 10 MHz. The constructor default of 4.5 MHz is within range.
                    _Audio1Frequency = (value > 10*MHZ_UNIT) ? 10*MHZ_UNIT: value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Audio2Frequency and Audio2Bandwidth share the 10 MHz cap of Audio1Frequency, and their
        /// constructor defaults of 0 are within range.
        /// </summary>
        public uint Audio2Frequency 
        { 
            get { return _Audio2Frequency; } 
            set 
            {
                if (_Audio2Frequency != value)
                {
                    _Audio2Frequency = (value > 10*MHZ_UNIT) ? 10*MHZ_UNIT: value;
                    doc.Modified = true;
                }
            }
        }
        public uint Audio2Bandwidth 
        { 
            get { return _Audio2Bandwidth; } 
            set 
            {
                if (_Audio2Bandwidth != value)
                {
                    _Audio2Bandwidth = (value > 10*MHZ_UNIT) ? 10*MHZ_UNIT: value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// A file value of 1 is read into the field, reported as 0 and saved as 0, so one load and
        /// save turns 1 into 0. The values 0 and 2 or more round-trip unchanged.
        /// </summary>
        public byte Audio2Type 
        { 
            // A stored value of 1 reads back as 0. The setter keeps 1, so the getter and the field
            // can disagree, and Write saves the getter's value.
            get { return (byte)((_Audio2Type == 1)?0:_Audio2Type); } 
            set 
            {
                if (_Audio2Type != value)
                {
                    _Audio2Type = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Read writes the field directly without this clamp. A value loaded from a file keeps
        /// whatever the stream held until it is next assigned through this property.
        /// </summary>
        public int ChannelWidthLower 
        { 
            get { return _ChannelWidthLower; } 
            set 
            {
                if (_ChannelWidthLower != value)
                {
                    // Clamped to the range from -2 MHz to -1 MHz. For example, -3 MHz becomes -2
                    // MHz and -0.5 MHz becomes -1 MHz. The constructor default of -1.25 MHz is
                    // within range.
                    _ChannelWidthLower = (int)((value < (-2 * MHZ_UNIT)) ?
                       -2 * MHZ_UNIT :
                          (value > (-1 * MHZ_UNIT)) ?
                          -1 * MHZ_UNIT : value);
                    doc.Modified = true;
                }
            }

        }
        /// <summary>
        /// For example, 7 MHz is stored as 6.75 MHz and 3 MHz as 4 MHz. The 6.75 MHz bound is
        /// computed in double and truncated by the int cast.
        /// </summary>
        public int ChannelWidthUpper 
        { 
            get { return _ChannelWidthUpper; } 
            set 
            {
                if (_ChannelWidthUpper != value)
                {
                    // Clamped to the range from 4 MHz to 6.75 MHz. The constructor default of 4.75
                    // MHz is within range.
                    _ChannelWidthUpper = (value < (4*MHZ_UNIT)) ?
                        4*(int)MHZ_UNIT :
                          (value > (int)(6.75 * (int)MHZ_UNIT)) ?
                          (int)(6.75 * (int)MHZ_UNIT) : (int)value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// The setter stores any ushort. Read limits loaded codes to the range 0 to 9, and
        /// ChannelBlock.GetCenterFrequency treats codes 1 and 5 differently from every other code.
        /// </summary>
        public ushort Modulation 
        { 
            get { return _Modulation; } 
            set 
            {
                if (_Modulation != value)
                {
                    _Modulation = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Assignment accepts any byte, while Read caps loaded values at 2.
        /// </summary>
        public byte Scrambling 
        { 
            get { return _Scrambling; } 
            set 
            {
                if (_Scrambling != value)
                {
                    _Scrambling = value;
                    doc.Modified = true;
                }
            }
        }
        public byte Hum 
        { 
            get { return _Hum; } 
            set 
            {
                if (_Hum != value)
                {
                    _Hum = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Assignment stores any value as given, so an in-memory 55 is written to the file as 55.
        /// It becomes 60 only on the next Read.
        /// </summary>
        public uint HumFrequency 
        { 
            get { return _HumFrequency; } 
            set 
            {
                if (_HumFrequency != value)
                {
                    _HumFrequency = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort CCNGatedLine 
        { 
            get { return _CCNGatedLine; } 
            set 
            {
                if (_CCNGatedLine != value)
                {
                    _CCNGatedLine = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Unlike ICRField and the Field properties after it, this getter returns the stored byte
        /// unchanged, so a 1 is saved as 1. CTBGatedField and CSOGatedField behave the same way.
        /// </summary>
        public byte CCNGatedField 
        { 
            get { return _CCNGatedField; } 
            set 
            {
                if (_CCNGatedField != value)
                {
                    _CCNGatedField = value;
                    doc.Modified = true;
                }
            }
        }
        public int CCNFreqOffsetLower 
        { 
            get { return _CCNFreqOffsetLower; } 
            set 
            {
                if (_CCNFreqOffsetLower != value)
                {
                    // Clamped to plus or minus 9900 times MHZ_UNIT/1000, which is ±9.9 MHz when
                    // MHZ_UNIT is divisible by 1000. The integer division happens first, so a
                    // remainder would be lost.
                    _CCNFreqOffsetLower = (value > 9900*(int)(MHZ_UNIT/1000)) ? 
                        9900 * (int)(MHZ_UNIT / 1000) : 
                           (value < -9900 * (int)(MHZ_UNIT / 1000)) ?
                           -9900 * (int)(MHZ_UNIT / 1000) : value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Unlike the lower offset, the upper CCN offset is stored without any clamp.
        /// </summary>
        public int CCNFreqOffsetUpper 
        { 
            get { return _CCNFreqOffsetUpper; } 
            set 
            {
                if (_CCNFreqOffsetUpper != value)
                {
                    _CCNFreqOffsetUpper = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Stored as given, with no cap. The constructor default is 0.4 MHz.
        /// </summary>
        public uint VideoNoiseBandwidth 
        { 
            get { return _VideoNoiseBandwidth; } 
            set 
            {
                if (_VideoNoiseBandwidth != value)
                {
                    _VideoNoiseBandwidth = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// The CTB and CSO gated line and field values, like the CCN ones, are stored without
        /// limits. Read and Write carry each group in line-then-field order.
        /// </summary>
        public ushort CTBGatedLine 
        { 
            get { return _CTBGatedLine; } 
            set 
            {
                if (_CTBGatedLine != value)
                {
                    _CTBGatedLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CTBGatedField 
        { 
            get { return _CTBGatedField; } 
            set 
            {
                if (_CTBGatedField != value)
                {
                    _CTBGatedField = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// This is a signed offset with a default of 0, and it is stored without the clamp that the
        /// CCN lower offset gets.
        /// </summary>
        public int CTBFreqOffset 
        { 
            get { return _CTBFreqOffset; } 
            set 
            {
                if (_CTBFreqOffset != value)
                {
                    _CTBFreqOffset = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort CSOGatedLine 
        { 
            get { return _CSOGatedLine; } 
            set 
            {
                if (_CSOGatedLine != value)
                {
                    _CSOGatedLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CSOGatedField 
        { 
            get { return _CSOGatedField; } 
            set 
            {
                if (_CSOGatedField != value)
                {
                    _CSOGatedField = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// The four CSO tag properties accept any byte. Their IsCSO wrappers return true only for
        /// BlockHelper.TRUE, so every other stored value reads as false.
        /// </summary>
        public byte CSOFreqOffsetLower1Tag 
        { 
            get { return _CSOFreqOffsetLower1Tag; } 
            set 
            {
                if (_CSOFreqOffsetLower1Tag != value)
                {
                    _CSOFreqOffsetLower1Tag = value;
                    doc.Modified = true;
                }
            }
        }
        public int CSOFreqOffsetLower1Value 
        { 
            get { return _CSOFreqOffsetLower1Value; } 
            set 
            {
                if (_CSOFreqOffsetLower1Value != value)
                {
                    _CSOFreqOffsetLower1Value = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CSOFreqOffsetLower2Tag 
        { 
            get { return _CSOFreqOffsetLower2Tag; } 
            set 
            {
                if (_CSOFreqOffsetLower2Tag != value)
                {
                    _CSOFreqOffsetLower2Tag = value;
                    doc.Modified = true;
                }
            }
        }
        public int CSOFreqOffsetLower2Value 
        { 
            get { return _CSOFreqOffsetLower2Value; } 
            set 
            {
                if (_CSOFreqOffsetLower2Value != value)
                {
                    _CSOFreqOffsetLower2Value = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CSOFreqOffsetUpper1Tag 
        { 
            get { return _CSOFreqOffsetUpper1Tag; } 
            set 
            {
                if (_CSOFreqOffsetUpper1Tag != value)
                {
                    _CSOFreqOffsetUpper1Tag = value;
                    doc.Modified = true;
                }
            }
        }
        public int CSOFreqOffsetUpper1Value 
        { 
            get { return _CSOFreqOffsetUpper1Value; } 
            set 
            {
                if (_CSOFreqOffsetUpper1Value != value)
                {
                    _CSOFreqOffsetUpper1Value = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CSOFreqOffsetUpper2Tag 
        { 
            get { return _CSOFreqOffsetUpper2Tag; } 
            set 
            {
                if (_CSOFreqOffsetUpper2Tag != value)
                {
                    _CSOFreqOffsetUpper2Tag = value;
                    doc.Modified = true;
                }
            }
        }
        public int CSOFreqOffsetUpper2Value 
        { 
            get { return _CSOFreqOffsetUpper2Value; } 
            set 
            {
                if (_CSOFreqOffsetUpper2Value != value)
                {
                    _CSOFreqOffsetUpper2Value = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort ICRLine 
        { 
            get { return _ICRLine; } 
            set 
            {
                if (_ICRLine != value)
                {
                    _ICRLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte ICRField 
        { 
            // A stored 1 is reported as 0. The same mapping applies to the other Field getters,
            // and Write saves the mapped value.
            get { return (byte)((_ICRField == 1) ? 0 : _ICRField); } 
            set 
            {
                if (_ICRField != value)
                {
                    _ICRField = value;
                    doc.Modified = true;
                }
            }
        }
        public byte ICRSignalType 
        { 
            get { return _ICRSignalType; } 
            set 
            {
                if (_ICRSignalType != value)
                {
                    _ICRSignalType = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// The five ICR frequencies are stored as given, with no cap or ordering check, so nothing
        /// keeps ICRFreq1 below ICRFreq2.
        /// </summary>
        public uint ICRFreq1 
        { 
            get { return _ICRFreq1; } 
            set 
            {
                if (_ICRFreq1 != value)
                {
                    _ICRFreq1 = value;
                    doc.Modified = true;
                }
            }
        }
        public uint ICRFreq2 
        { 
            get { return _ICRFreq2; } 
            set 
            {
                if (_ICRFreq2 != value)
                {
                    _ICRFreq2 = value;
                    doc.Modified = true;
                }
            }
        }
        public uint ICRFreq3 
        { 
            get { return _ICRFreq3; } 
            set 
            {
                if (_ICRFreq3 != value)
                {
                    _ICRFreq3 = value;
                    doc.Modified = true;
                }
            }
        }
        public uint ICRFreq4 
        { 
            get { return _ICRFreq4; } 
            set 
            {
                if (_ICRFreq4 != value)
                {
                    _ICRFreq4 = value;
                    doc.Modified = true;
                }
            }
        }
        public uint ICRFreq5 
        { 
            get { return _ICRFreq5; } 
            set 
            {
                if (_ICRFreq5 != value)
                {
                    _ICRFreq5 = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// The DOM, VideoDiffGainPhase, VideoYC and VideoSN groups each hold a ushort line, a field
        /// byte and a signal-type byte. Read and Write visit them in that order within each group.
        /// </summary>
        public ushort DOMLine 
        { 
            get { return _DOMLine; } 
            set 
            {
                if (_DOMLine != value)
                {
                    _DOMLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte DOMField 
        { 
            get { return (byte)((_DOMField == 1) ? 0 : _DOMField); } 
            set 
            {
                if (_DOMField != value)
                {
                    _DOMField = value;
                    doc.Modified = true;
                }
            }
        }
        public byte DOMSignalType 
        { 
            get { return _DOMSignalType; } 
            set 
            {
                if (_DOMSignalType != value)
                {
                    _DOMSignalType = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort VideoDiffGainPhaseLine 
        { 
            get { return _VideoDiffGainPhaseLine; } 
            set 
            {
                if (_VideoDiffGainPhaseLine != value)
                {
                    _VideoDiffGainPhaseLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte VideoDiffGainPhaseField 
        { 
            get { return (byte)((_VideoDiffGainPhaseField == 1) ? 0 : _VideoDiffGainPhaseField); } 
            set 
            {
                if (_VideoDiffGainPhaseField != value)
                {
                    _VideoDiffGainPhaseField = value;
                    doc.Modified = true;
                }
            }
        }
        public byte VideoDiffGainPhaseSignalType 
        { 
            get { return _VideoDiffGainPhaseSignalType; } 
            set 
            {
                if (_VideoDiffGainPhaseSignalType != value)
                {
                    _VideoDiffGainPhaseSignalType = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort VideoYCLine 
        { 
            get { return _VideoYCLine; } 
            set 
            {
                if (_VideoYCLine != value)
                {
                    _VideoYCLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte VideoYCField 
        { 
            get { return (byte)((_VideoYCField == 1) ? 0 : _VideoYCField); } 
            set 
            {
                if (_VideoYCField != value)
                {
                    _VideoYCField = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// Assignment accepts any byte. Write replaces 3 and above with 6, and Read folds anything
        /// above 3 down to 3. So 0, 1 and 2 survive a save and reload, and every higher value comes
        /// back as 3.
        /// </summary>
        public byte VideoYCSignalType 
        { 
            get { return _VideoYCSignalType; } 
            set 
            {
                if (_VideoYCSignalType != value)
                {
                    _VideoYCSignalType = value;
                    doc.Modified = true;
                }
            }
        }
        public ushort VideoSNLine 
        { 
            get { return _VideoSNLine; } 
            set 
            {
                if (_VideoSNLine != value)
                {
                    _VideoSNLine = value;
                    doc.Modified = true;
                }
            }
        }
        public byte VideoSNField 
        { 
            get { return (byte)((_VideoSNField == 1) ? 0 : _VideoSNField); } 
            set 
            {
                if (_VideoSNField != value)
                {
                    _VideoSNField = value;
                    doc.Modified = true;
                }
            }
        }
        public byte VideoSNSignalType 
        { 
            get { return _VideoSNSignalType; } 
            set 
            {
                if (_VideoSNSignalType != value)
                {
                    _VideoSNSignalType = value;
                    doc.Modified = true;
                }
            }
        }
        /// <summary>
        /// These three test bytes are the last ones written. They are the trailing bytes that Read
        /// treats as optional in a shorter block.
        /// </summary>
        public byte HumTest 
        { 
            get { return _HumTest; } 
            set 
            {
                if (_HumTest != value)
                {
                    _HumTest = value;
                    doc.Modified = true;
                }
            }
        }
        public byte CCNGatedTest 
        { 
            get { return _CCNGatedTest; } 
            set 
            {
                if (_CCNGatedTest != value)
                {
                    _CCNGatedTest = value;
                    doc.Modified = true;
                }
            }
        }
        public byte DOMTest 
        { 
            get { return _DOMTest; } 
            set 
            {
                if (_DOMTest != value)
                {
                    _DOMTest = value;
                    doc.Modified = true;
                }
            }
        }

        #endregion properties

        #region constructors-destructor
        /// <summary>
        /// Sets a default analog channel, with video at 552 MHz and audio 1 at 4.5 MHz. Fields are
        /// assigned directly, so constructing a block does not mark the document as modified.
        /// </summary>
        public AnalogChannelBlock(MidanorDocument doc)
        {
            this.doc = doc;
            // The block starts with the current type and size, so a block that is never read
            // reports the full 121-byte size.
            BlockType = ANALOGCHANNELBLOCKTYPE;
            BlockSize = ANALOGCHANNELBLOCKSIZE;
            _VideoFrequency				= (uint)(552 * (int)MHZ_UNIT);
            // Fractional defaults such as 4.5 and -1.25 are computed in double and truncated by
            // the cast. They are exact only when MHZ_UNIT times the fraction is a whole number.
            _Audio1Frequency			= (uint)(4.5 * MHZ_UNIT);
            _Audio2Frequency			= (uint)0;
            _Audio2Bandwidth			= (uint)0;
            _Audio2Type					= (byte)0;
            _ChannelWidthLower			= (int)(-1.25 * MHZ_UNIT);
            _ChannelWidthUpper			= (int)(4.75 * MHZ_UNIT);
            // Modulation 1 is one of the two codes for which GetCenterFrequency adds 1750000
            // rather than 2750000.
            _Modulation					= (ushort)1;
            _Scrambling					= (byte)0;
            _Hum						= (byte)0;
            // This is a raw 60, not scaled by MHZ_UNIT, and it matches the 50/60 normalisation
            // applied in Read.
            _HumFrequency				= 60;
            _CCNGatedLine				= (ushort)(15);
            _CCNGatedField				= (byte)(0);
            _CCNFreqOffsetLower			= (int)(0.200*MHZ_UNIT);
            _CCNFreqOffsetUpper			= (int)(0.400*MHZ_UNIT);
            _VideoNoiseBandwidth		= (uint)(0.4*MHZ_UNIT);
            _CTBGatedLine				= (ushort)(15);
            _CTBGatedField				= (byte)(0);
            _CTBFreqOffset				= 0;
            _CSOGatedLine				= (ushort)(15);
            _CSOGatedField				= (byte)(0);
            _CSOFreqOffsetLower1Tag		= (byte)0;
            // The tags here are raw 0 and 1, while the IsCSO wrappers test against
            // BlockHelper.TRUE. Whether these defaults read as true therefore depends on that
            // constant.
            _CSOFreqOffsetLower1Value	= (int)(-1.25 * MHZ_UNIT);
            _CSOFreqOffsetLower2Tag		= (byte)1;
            _CSOFreqOffsetLower2Value	= (int)(-0.75 * MHZ_UNIT);
            _CSOFreqOffsetUpper1Tag		= (byte)1;
            _CSOFreqOffsetUpper1Value	= (int)(0.75 * MHZ_UNIT);
            _CSOFreqOffsetUpper2Tag		= (byte)1;
            _CSOFreqOffsetUpper2Value	= (int)(1.25 * MHZ_UNIT);
            _ICRLine					= (ushort)19;
            _ICRField					= (byte)0;
            _ICRSignalType				= (byte)0;
            _ICRFreq1					= (uint)(0.5 * MHZ_UNIT);
            _ICRFreq2					= (uint)(1.25 * MHZ_UNIT);
            _ICRFreq3					= (uint)2*MHZ_UNIT;
            _ICRFreq4					= (uint)3*MHZ_UNIT;
            _ICRFreq5					= (uint)4*MHZ_UNIT;
            _DOMLine					= (ushort)17;
            _DOMField					= (byte)0;
            _DOMSignalType				= (byte)0;
            _VideoDiffGainPhaseLine		= (ushort)17;
            _VideoDiffGainPhaseField	= (byte)0;
            _VideoDiffGainPhaseSignalType = (byte)0;
            _VideoYCLine				= (ushort)17;
            _VideoYCField				= (byte)0;
            _VideoYCSignalType			= (byte)0;
            _VideoSNLine				= (ushort)17;
            _VideoSNField				= (byte)0;
            _VideoSNSignalType			= (byte)0;
            // The test flags use the same BlockHelper constants that the boolean wrappers compare
            // against and write.
            _HumTest					= (byte)(BlockHelper.FALSE);
            _CCNGatedTest				= (byte)(BlockHelper.FALSE);
            _DOMTest					= (byte)(BlockHelper.FALSE);
        }

        #region Boolen Properties
        public bool IsCSOLower1Tag 
        { 
            get	{return (CSOFreqOffsetLower1Tag ==	BlockHelper.TRUE); } 
            // Routed through the byte property, so toggling the flag also marks the document as
            // modified. The same holds for the other boolean wrappers below.
            set { CSOFreqOffsetLower1Tag =	(byte)(value?	BlockHelper.TRUE:	BlockHelper.FALSE);
			} 
        }
        public bool IsCSOLower2Tag 
        { 
            get	{return (CSOFreqOffsetLower2Tag ==	BlockHelper.TRUE); } 
            set { CSOFreqOffsetLower2Tag =	(byte)(value?	BlockHelper.TRUE:	BlockHelper.FALSE);
			} 
        }        
        public bool IsCSOUpper1Tag 
        { 
            get	{return (CSOFreqOffsetUpper1Tag ==	BlockHelper.TRUE); } 
            set { CSOFreqOffsetUpper1Tag =	(byte)(value?	BlockHelper.TRUE:	BlockHelper.FALSE);
			} 
        }
        public bool IsCSOUpper2Tag 
        { 
            get	{return (CSOFreqOffsetUpper2Tag ==	BlockHelper.TRUE); } 
            set { CSOFreqOffsetUpper2Tag =	(byte)(value?	BlockHelper.TRUE:	BlockHelper.FALSE);
			} 
        }

        /// <summary>
        /// IsCCNGatedTest, IsHumTest and IsDOMTest follow the same pattern over the three trailing
        /// test bytes. Any stored byte other than BlockHelper.TRUE reads as false, and setting
        /// false writes BlockHelper.FALSE.
        /// </summary>
        public bool IsCCNGatedTest
        {
            get { return (CCNGatedTest == BlockHelper.TRUE); }
            set
            {
                CCNGatedTest = (byte)(value ? BlockHelper.TRUE : BlockHelper.FALSE);
            }
        }
        public bool IsHumTest
        {
            get { return (HumTest == BlockHelper.TRUE); }
            set
            {
                HumTest = (byte)(value ? BlockHelper.TRUE : BlockHelper.FALSE);
            }
        }
        public bool IsDOMTest
        {
            get { return (DOMTest == BlockHelper.TRUE); }
            set
            {
                DOMTest = (byte)(value ? BlockHelper.TRUE : BlockHelper.FALSE);
            }
        }
        #endregion

        #region Access Functions
        /// <summary>
        /// Upper minus lower edge. With the defaults, 4.75 - (-1.25) gives a width of 6 MHz.
        /// </summary>
        public int BandWith
        {
            get
            {
                
                // Read does not clamp the edges, so a loaded block can give any width. After
                // assignment through the clamped setters, the width lies between 5 MHz (4 minus
                // -1) and 8.75 MHz (6.75 minus -2).
                return (int)(ChannelWidthUpper - ChannelWidthLower);
            }
         }
        
        #endregion //Access Functions
        #endregion // constructors-destructor

        #region Data Acess Functions
        /// <summary>
        /// Read the current AnalogChannelBlock from the stream.
        /// </summary>
        /// <param name="bR">Reading stream.</param>
        public void Read(Reader bR)
        {
            // The fields are read in exactly the order and widths in which Write emits them.
            // BlockType is stored without checking that it is the analog type. When Read is called
            // from ChannelBlock.Read, the header has already chosen this payload.
            BlockType = bR.ReadUInt16();
            BlockSize = bR.ReadUInt16();
            // Fields are assigned directly, bypassing the property setters. No cap or clamp is
            // applied here, and loading does not set doc.Modified.
            _VideoFrequency = bR.ReadUInt32();
            _Audio1Frequency = bR.ReadUInt32();
            _Audio2Frequency = bR.ReadUInt32();
            _Audio2Bandwidth = bR.ReadUInt32();
            _Audio2Type = bR.ReadByte();
            _ChannelWidthLower = bR.ReadInt32();
            _ChannelWidthUpper = bR.ReadInt32();
            _Modulation = bR.ReadUInt16();
            // Codes of 100 or more are moved down by 99, so 100 becomes 1 and 108 becomes 9.
            // Anything still above 9 falls back to 0.
            if (_Modulation >= 100)
                _Modulation -= 99;
            if (_Modulation > 9)
                _Modulation = 0;
            _Scrambling = bR.ReadByte();
            // A loaded scrambling code above 2 becomes 2; for example, 5 is kept as 2.
            if (_Scrambling > 2)
                _Scrambling = 2;
            _Hum = bR.ReadByte();
            _HumFrequency = bR.ReadUInt32();
            
            // Only 50 and 60 survive a read. Any stored value above 50 becomes 60, and everything
            // else, including 0, becomes 50.
            if (_HumFrequency > 50)
                _HumFrequency = 60;
            else
                _HumFrequency = 50;
            _CCNGatedLine = bR.ReadUInt16();
            _CCNGatedField = bR.ReadByte();
            _CCNFreqOffsetLower = bR.ReadInt32();
            _CCNFreqOffsetUpper = bR.ReadInt32();
            _VideoNoiseBandwidth = bR.ReadUInt32();
            
            _CTBGatedLine = bR.ReadUInt16();
            _CTBGatedField = bR.ReadByte();
            _CTBFreqOffset = bR.ReadInt32();
            _CSOGatedLine = bR.ReadUInt16();
            _CSOGatedField = bR.ReadByte();
            _CSOFreqOffsetLower1Tag = bR.ReadByte();
            _CSOFreqOffsetLower1Value = bR.ReadInt32();
            _CSOFreqOffsetLower2Tag = bR.ReadByte();
            _CSOFreqOffsetLower2Value = bR.ReadInt32();
            _CSOFreqOffsetUpper1Tag = bR.ReadByte();
            _CSOFreqOffsetUpper1Value = bR.ReadInt32();
            _CSOFreqOffsetUpper2Tag = bR.ReadByte();
            _CSOFreqOffsetUpper2Value = bR.ReadInt32();
            _ICRLine = bR.ReadUInt16();
            _ICRField = bR.ReadByte();
            _ICRSignalType = bR.ReadByte();
            
            _ICRFreq1 = bR.ReadUInt32();
            _ICRFreq2 = bR.ReadUInt32();
            _ICRFreq3 = bR.ReadUInt32();
            _ICRFreq4 = bR.ReadUInt32();
            _ICRFreq5 = bR.ReadUInt32();
            _DOMLine = bR.ReadUInt16();
            _DOMField = bR.ReadByte();
            _DOMSignalType = bR.ReadByte();
            _VideoDiffGainPhaseLine = bR.ReadUInt16();
            _VideoDiffGainPhaseField = bR.ReadByte();
            _VideoDiffGainPhaseSignalType = bR.ReadByte();
            
            _VideoYCLine = bR.ReadUInt16();
            _VideoYCField = bR.ReadByte();
            _VideoYCSignalType = bR.ReadByte();           
            // On read, signal types above 3 are clamped to 3.
            if (_VideoYCSignalType > 3)
                _VideoYCSignalType = 3;
            _VideoSNLine = bR.ReadUInt16();
            _VideoSNField = bR.ReadByte();
            // VideoSNSignalType is kept exactly as read, without the clamp applied to
            // VideoYCSignalType.
            _VideoSNSignalType = bR.ReadByte();
            // The three test flags are read only when the block has at least the current size. A
            // shorter block leaves them at the values set by the constructor.
            if (BlockSize >= ANALOGCHANNELBLOCKSIZE)
            {
                _HumTest = bR.ReadByte();
                _CCNGatedTest = bR.ReadByte();
                _DOMTest = bR.ReadByte();
            }
            // This skips trailing bytes from a larger block so the reader lands on the next block.
            // When BlockSize is smaller than 121 the result is negative, and its handling depends
            // on SkipBytes.
            int skip = BlockSize - ANALOGCHANNELBLOCKSIZE;
            // For example, a 130-byte block skips 9 bytes, and a 121-byte block skips 0.
            BlockHelper.SkipBytes(bR, skip);
        }
        /// <summary>
        /// Write the current AnalogChannelBlock to the stream.
        /// </summary>
        /// <param name="bW">Writing stream.</param>
        public void Write(Writer bW)
        {
            // The static type and size are written, not the BlockType and BlockSize that were
            // read, so a block loaded at a larger size is saved at 121 bytes without its extra
            // trailing data.
            bW.Write(ANALOGCHANNELBLOCKTYPE);
            bW.Write(ANALOGCHANNELBLOCKSIZE);
            // The public properties are written rather than the fields. This matters for the Field
            // properties and Audio2Type, whose getters report a stored 1 as 0.
            bW.Write(VideoFrequency);
            bW.Write(Audio1Frequency);
            bW.Write(Audio2Frequency);
            bW.Write(Audio2Bandwidth);

            bW.Write(Audio2Type);
            bW.Write(ChannelWidthLower);
            bW.Write(ChannelWidthUpper);
            // Modulation is written in its normalised form, so a file code of 100 or more is saved
            // in reduced form. For example, 108 is read as 9 and saved as 9.
            bW.Write(Modulation);

            bW.Write(Scrambling);
            bW.Write(Hum);
            bW.Write(HumFrequency);
            bW.Write(CCNGatedLine);

            bW.Write(CCNGatedField);
            bW.Write(CCNFreqOffsetLower);
            bW.Write(CCNFreqOffsetUpper);
            bW.Write(VideoNoiseBandwidth);

            bW.Write(CTBGatedLine);
            bW.Write(CTBGatedField);
            bW.Write(CTBFreqOffset);
            bW.Write(CSOGatedLine);

            bW.Write(CSOGatedField);
            bW.Write(CSOFreqOffsetLower1Tag);
            bW.Write(CSOFreqOffsetLower1Value);
            bW.Write(CSOFreqOffsetLower2Tag);

            bW.Write(CSOFreqOffsetLower2Value);
            bW.Write(CSOFreqOffsetUpper1Tag);
            bW.Write(CSOFreqOffsetUpper1Value);
            bW.Write(CSOFreqOffsetUpper2Tag);

            bW.Write(CSOFreqOffsetUpper2Value);
            bW.Write(ICRLine);
            // ICRField is written through its getter, so a stored 1 is saved as 0, while the gated
            // Field bytes above are saved unchanged.
            bW.Write(ICRField);
            bW.Write(ICRSignalType);

            bW.Write(ICRFreq1);
            bW.Write(ICRFreq2);
            bW.Write(ICRFreq3);
            bW.Write(ICRFreq4);
            bW.Write(ICRFreq5);

            bW.Write(DOMLine);
            bW.Write(DOMField);
            bW.Write(DOMSignalType);
            bW.Write(VideoDiffGainPhaseLine);

            bW.Write(VideoDiffGainPhaseField);
            bW.Write(VideoDiffGainPhaseSignalType);
            bW.Write(VideoYCLine);

            bW.Write(VideoYCField);
            // On write, 3 or more is stored as 6. Because this goes through the property, it
            // changes the in-memory value and sets doc.Modified during a save.
            if (VideoYCSignalType >= 3)
                VideoYCSignalType = 6;
            bW.Write(VideoYCSignalType);
            bW.Write(VideoSNLine);
            bW.Write(VideoSNField);

            bW.Write(VideoSNSignalType);
            // Counting bytes as in Read, these three bytes complete the 121-byte payload announced
            // by the size word written first.
            bW.Write(HumTest);
            bW.Write(CCNGatedTest);
            bW.Write(DOMTest);
        }
        #endregion // Data Access Functions
    }
    #endregion // class AnalogChannelBlock

    #region class FileFooterBlock

    /// <summary>
    /// End-of-file marker written with type 0xFFFF and size 0. Read skips BlockSize bytes, because
    /// the expected size here is 0.
    /// </summary>
    public class FileFooterBlock
    {
        #region fields

        /// <summary>
        /// Only Read fills these. Write ignores them and emits the statics.
        /// </summary>
        public ushort BlockType = 0;
        public ushort BlockSize = 0;

        /// <summary>
        /// These statics belong to the footer and are separate from the identically named fields of
        /// AnalogChannelBlock. Here they hold type 0xFFFF and size 0.
        /// </summary>
        public static ushort ANALOGCHANNELBLOCKTYPE = 0xFFFF;
        public static ushort ANALOGCHANNELBLOCKSIZE = 0; 

        #endregion fields

        #region constructors-destructor
        public FileFooterBlock()
        {
        }

        #region Data Acess Functions
        /// <summary>
        /// Read the file footer block from the stream.
        /// </summary>
        /// <param name="bR">Reading stream.</param>
        public void Read(Reader bR)
        {
            // The type word is stored but not checked against 0xFFFF. Because the expected size is
            // 0, skip equals BlockSize, so a footer that declares 6 bytes has all 6 skipped.
            BlockType = bR.ReadUInt16();
            BlockSize = bR.ReadUInt16();
            int skip = BlockSize - ANALOGCHANNELBLOCKSIZE;
            BlockHelper.SkipBytes(bR, skip);
        }
        /// <summary>
        /// Write the file footer block to the stream.
        /// </summary>
        /// <param name="bW">Writing stream.</param>
        public void Write(Writer bW)
        {
            // Only the two ushort words are written, with no payload after them, which matches the
            // declared size of 0.
            bW.Write(ANALOGCHANNELBLOCKTYPE);
            bW.Write(ANALOGCHANNELBLOCKSIZE);
        }

        #endregion // Data Access Functions

        #endregion // constructors-destructor

    }
    #endregion FileFooterBlock

    #region class ChannelBlock

    /// <summary>
    /// Holds all three payload kinds at once. Only the one selected by the header's ChannelType is
    /// read or written, and the others keep their defaults.
    /// </summary>
    public class ChannelBlock: ICloneable
    {
        /// <summary>
        /// The constructor creates all four against the same document, so every payload object
        /// exists even though only the one matching the header is read or written.
        /// </summary>
        public ChannelHeaderBlock ChannelHeader;
        public AnalogChannelBlock Analog;
        public DigitalChannelBlock Digital;
        public OtherChannelBlock Other;

        /// <summary>
        /// Clone uses this reference to build its copy against the same document.
        /// </summary>
        private MidanorDocument doc;

        #region constructors-destructor

        /// <summary>
        /// The analog block's constructor assigns fields directly, so building a ChannelBlock
        /// leaves that block's doc.Modified untouched.
        /// </summary>
        public ChannelBlock(MidanorDocument doc)
        {
            this.doc = doc;
            ChannelHeader = new ChannelHeaderBlock(doc);
            Analog = new AnalogChannelBlock(doc);
            Digital = new DigitalChannelBlock(doc);
            Other = new OtherChannelBlock(doc);
        }

        #endregion constructors-destructor

        #region members

        /// <summary>
        /// Read the current channel from the input data stream.
        /// </summary>
        /// <param name="bR">The input data stream</param>
        public void Read(Reader bR)
        {
            // The header must be read first, because its ChannelType decides which payload
            // follows.
            ChannelHeader.Read(bR);
            // Any type other than Analog or Digital is handled by the Other block, including
            // values outside the ChannelType enum.
            if (IsAnalog)
                Analog.Read(bR);
            else if (IsDigital)
                Digital.Read(bR);
            else
                Other.Read(bR);
        }
        /// <summary>
        /// Write the current channel to the output data stream.
        /// </summary>
        /// <param name="bW">The output data stream.</param>
        public void Write(Writer bW)
        {
            // Write repeats Read's dispatch, so the header's ChannelType at save time decides
            // which payload is saved. Changing the type switches which stored payload reaches the
            // file, and the other two are left out.
            ChannelHeader.Write(bW);
            if (IsAnalog)
                Analog.Write(bW);
            else if (IsDigital)
                Digital.Write(bW);
            else
                Other.Write(bW);
        }  

        #endregion members

        #region properties

        #region types

        /// <summary>
        /// This is a direct cast of the header's integer, so a stored code other than 4, 5 or 6
        /// yields an unnamed ChannelType value rather than an error.
        /// </summary>
        public ChannelType channelType
        {
            get { return (ChannelType)this.ChannelHeader.ChannelType; }
        }

        #endregion types

        #region accessors

        /// <summary>
        /// These three tests compare the header's integer with the enum codes. A code that matches
        /// none makes all three false, yet Read, Write and the frequency accessors still route it
        /// to the Other block.
        /// </summary>
        public bool IsAnalog
        {
            get { return this.ChannelHeader.ChannelType == (int)ChannelType.Analog; }
        }
        public bool IsDigital
        {
            get { return this.ChannelHeader.ChannelType == (int)ChannelType.Digital; }
        }
        public bool IsOther
        {
            get { return this.ChannelHeader.ChannelType == (int)ChannelType.Other; }
        }
        /// <summary>
        /// Any header byte other than BlockHelper.TRUE reads as false, and assigning writes one of
        /// the two BlockHelper constants.
        /// </summary>
        public bool Test
        {
            get { return this.ChannelHeader.Test == BlockHelper.TRUE; }
            set { this.ChannelHeader.Test = (byte)(value ? BlockHelper.TRUE : BlockHelper.FALSE); }
        }
        /// <summary>
        /// ChannelNumber and ChannelName pass straight through to the header, with no handling
        /// here.
        /// </summary>
        public string ChannelNumber
        {
            get { return this.ChannelHeader.ChannelNumber; }
            set 
            {
                this.ChannelHeader.ChannelNumber = value;
            }
        }
        public string ChannelName
        {
            get { return this.ChannelHeader.ChannelName; }
            set { this.ChannelHeader.ChannelName = value; }
        }
        public uint Frequency
        {
            get
            {
                // This follows the same routing as Read and Write: analog exposes VideoFrequency,
                // and the other types expose their CenterFrequency. The meaning of the value
                // therefore differs by type, and GetVideoFrequency and GetCenterFrequency convert
                // between the two.
                return (IsAnalog ? Analog.VideoFrequency : IsDigital ? Digital.CenterFrequency : Other.CenterFrequency);
            }
            set
            {
                // Assignment goes through the payload's property, so for analog the 1500 MHz cap
                // applies and doc.Modified is set when the value changes.
                if (IsAnalog) Analog.VideoFrequency = value;
                else if(IsDigital) Digital.CenterFrequency = value;
                else Other.CenterFrequency = value;
            }
        }
        public uint BandWith
        {
            // The analog width is an int difference cast to uint. If a loaded block had its upper
            // edge below its lower edge, the negative difference would wrap to a large uint.
            get { return (IsAnalog ? (uint)Analog.BandWith : IsDigital ? Digital.ChannelWidth : Other.ChannelWidth); }
        }

        #endregion accessors

        #endregion properties

        #region helper functions

        /// <summary>
        /// Replaces the payloads with clones of the source. The doc reference stays unchanged.
        /// </summary>
        public void CloneFrom(ChannelBlock ch)
        {
            // All four parts are replaced whatever the current channel type, so each mirrors the
            // source. A null source member throws here, whereas Clone below checks for null. A
            // Clone result of another type becomes null through the as cast.
            this.Analog = ch.Analog.Clone () as AnalogChannelBlock ;
            this.Digital = ch.Digital.Clone() as DigitalChannelBlock ;
            this.Other = ch.Other.Clone() as OtherChannelBlock ;
            this.ChannelHeader = ch.ChannelHeader.Clone() as ChannelHeaderBlock ;
        }

        /// <summary>
        /// For non-analog channels, this works back from the center frequency to the video carrier.
        /// A width of 8 MHz or more subtracts 2.75 MHz, and a narrower width subtracts 1.75 MHz.
        /// For example, a 600 MHz center with a 6 MHz width gives 598.25 MHz. A center below the
        /// offset wraps, because the arithmetic is unsigned.
        /// </summary>
        public uint GetVideoFrequency()
        {
            if (IsAnalog)
                return Analog.VideoFrequency;
            
            // The 8000000 threshold and the 2750000 and 1750000 offsets are literal numbers, not
            // multiples of MHZ_UNIT.
            uint bw =( IsDigital)?Digital.ChannelWidth : Other.ChannelWidth;
            if (bw >= 8000000)
                return (IsDigital)?
                    Digital.CenterFrequency - 2750000 :Other.CenterFrequency - 2750000;
            return (IsDigital) ?
                    Digital.CenterFrequency - 1750000 : Other.CenterFrequency - 1750000;
        }
        public uint GetCenterFrequency()
        {
            if (IsAnalog)
            {
                // Modulation 1 or 5 uses a 1.75 MHz offset from video to center, and every other
                // value uses 2.75 MHz. This is the inverse of GetVideoFrequency.
                if (Analog.Modulation == 0x1 || Analog.Modulation == 0x5)
                {
                    // For example, a video value of 552000000 with the default Modulation 1
                    // returns 553750000, and with Modulation 2 it returns 554750000.
                    return Analog.VideoFrequency + 1750000;
                }
                return Analog.VideoFrequency + 2750000;
            }
            
            // For digital and other channels, the stored center frequency is returned directly,
            // with no width-based adjustment.
            return (IsDigital) ?
                    Digital.CenterFrequency : Other.CenterFrequency;
        }
        #endregion // helper functions

        #region ICloneable Members

        /// <summary>
        /// The constructor creates default payloads first, and each one is replaced only when the
        /// source member is non-null.
        /// </summary>
        public object Clone()
        {
            // Passing this.doc means the copy reports its changes to the same document as the
            // original.
            ChannelBlock c = new ChannelBlock(this.doc);
            if (Analog != null)
                c.Analog = Analog.Clone() as AnalogChannelBlock;
            if (Digital != null)
                c.Digital = Digital.Clone() as DigitalChannelBlock;
            if (ChannelHeader != null)
                c.ChannelHeader = ChannelHeader.Clone() as ChannelHeaderBlock;
            if (Other != null)
                c.Other = Other.Clone() as OtherChannelBlock;
            return c;
        }

        #endregion
    }

    #endregion // ChannelBlock
}
