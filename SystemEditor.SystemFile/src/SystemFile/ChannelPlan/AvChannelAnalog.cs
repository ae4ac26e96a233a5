using System;
using System.Text;

using ObroTo;
using ObroTo.Attributes;

namespace SystemFile.ChannelPlan {
	/// <summary>
	/// One analog channel entry in a channel plan. Each property reads or writes its own fixed
	/// offset in DataBlock and keeps no other state. The fields sit back to back from offset 4
	/// through 99 with no padding, so multi-byte values often start at odd offsets (33, 55, 59).
	/// Changing any width or offset shifts every field after it and breaks existing data.
	/// </summary>
	public class AvChannelAnalog : AvSystemData {

		public AvChannelAnalog() {
        }
		/// <summary>
		/// The encoding is handed to the base class, and CreateNewInstance passes it on, so a new
		/// instance keeps the same text encoding.
		/// </summary>
		public AvChannelAnalog(Encoding enc) : base(enc) {	// string 에 대한 Encoding 설정(supplementary 바이트의 byte[] 크기가 변경되면 정상적인 값이 Dump 됨)
		}

		#region 속성 (Properties)
		// ==========================================================================================
		// 해당 채널의 Video Frequency [4 bytes, Hz]
		[CaptionAttribute("Video Frequency")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[OrderAttribute(2)]
		public UInt32 VideoFrequency {
			// Stored in Hz and shown in MHz. For example, a stored 55250000 shows as 55.25 MHz.
			get { return DataBlock.GetUInt32(4); }
			set { DataBlock.SetUInt32(4, value); }
		}

		// 해당 채널의 Banwidth Upper
		[VisibleAttribute(false)]
		public Int32 BandwidthUpper {
			// Not backed by DataBlock. It always reads 0, and any value written to it is thrown
			// away.
			get{ return 0;} set{}
		}

		// 해당 채널의 Banwidth Lower
		[VisibleAttribute(false)]
		public Int32 BandwidthLower {
			// Like BandwidthUpper, it always reads 0 and ignores writes.
			get{ return 0;} set{}
		}

		// 해당 채널의 Modulation [2 bytes, enum]
		[CaptionValueListAttribute(
			new string[] { "Unknown", "NTSC", "PAL-B", "PAL-G/H", "PAL-I", "PAL-M", "PAL-N", "SECAM-B", "SECAM-G/H", "SECAM-K/L", "Analog First", "Analog Last" },
			new object[] { AvType.ModulationType.Unknown, AvType.ModulationType.Ntsc, AvType.ModulationType.Pal_b, AvType.ModulationType.Pal_gh, AvType.ModulationType.Pal_i, AvType.ModulationType.Pal_m, AvType.ModulationType.Pal_n,
							 AvType.ModulationType.Secam_b, AvType.ModulationType.Secam_gh, AvType.ModulationType.Secam_kl, AvType.ModulationType.Ntsc, AvType.ModulationType.Secam_kl})]
		[OrderAttribute(0)]
		public AvType.ModulationType Modulation {
			// Only 2 bytes are stored. A ModulationType value is narrowed to ushort on write, so a
			// value above 65535 loses its high bits.
			get { return (AvType.ModulationType)DataBlock.GetUInt16(8); }
			set { DataBlock.SetUInt16(8, (ushort)value); }
		}

		// 해당 채널의 Video Dwell Time [2 bytes, enum]
		[CaptionAttribute("Video Dwell Time")]
		[CaptionValueListAttribute(
			new string[] { "Zero", "Standard", "Vertical", "Horizontal" },
			new object[] { VideoDwellTimeType.Zero, VideoDwellTimeType.Standard, VideoDwellTimeType.Vertical, VideoDwellTimeType.Horizontal })]
		[OrderAttribute(3)]
		public VideoDwellTimeType VideoDwellTime {
			// The enum is an int but only 2 bytes are stored. Only values up to 65535 survive a
			// write and read back.
			get { return (VideoDwellTimeType)DataBlock.GetUInt16(10); }
			set { DataBlock.SetUInt16(10, (ushort)value); }
		}

		// 해당 채널의 V/A 1 Separation [4 bytes, Hz]
		[CaptionAttribute("V/A 1 Separation")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[ModifierAttribute(typeof(double), 1d, 3d, 7d)]
		[OrderAttribute(6)]
		public UInt32 VA1Separation {
			// Offsets 12 to 15. Audio 1 Dwell Time follows right after at 16, so this field must
			// stay 4 bytes wide.
			get { return DataBlock.GetUInt32(12); }
			set { DataBlock.SetUInt32(12, value); }
		}

		// 해당 채널의 Audio 1 Dwell Time [2 bytes, usec]
		[CaptionAttribute("Audio 1 Dwell Time")]
		[UnitAttribute("Microsecond", "µsec")]
		[ModifierAttribute(typeof(ushort), 1, 1, 1000)]
		[OrderAttribute(4)]
		public UInt16 Audio1DwellTime {
			// The value is a raw count in microseconds. Only 2 bytes are stored, so the largest
			// value is 65535 µs.
			get { return DataBlock.GetUInt16(16); }
			set { DataBlock.SetUInt16(16, value); }
		}

		// 해당 채널의 V/A 2 Separation [4 bytes, Hz]
		[CaptionAttribute("V/A 2 Separation")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[ModifierAttribute(typeof(double), 1d, 3d, 7d)]
		[OrderAttribute(7)]
		public UInt32 VA2Separation {
			get { return DataBlock.GetUInt32(18); }
			set { DataBlock.SetUInt32(18, value); }
		}

		// 해당 채널의 Audio 2 Dwell Time [2 bytes, usec]
		[CaptionAttribute("Audio 2 Dwell Time")]
		[UnitAttribute("Microsecond", "µsec")]
		[ModifierAttribute(typeof(int), 1, 1, 1000)]
		[OrderAttribute(5)]
		public UInt16 Audio2DwellTime {
			get { return DataBlock.GetUInt16(22); }
			set { DataBlock.SetUInt16(22, value); }
		}

		// 해당 채널의 Video Bandwidth [4 bytes, Hz]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[ModifierAttribute(typeof(double), 1d, 1E-6, 10d)]
		[OrderAttribute(1)]
		public UInt32 Bandwidth {
			// The video bandwidth is in Hz at offsets 24 to 27. It is a separate field from the
			// hidden BandwidthUpper and BandwidthLower.
			get { return DataBlock.GetUInt32(24); }
			set { DataBlock.SetUInt32(24, value); }
		}

		// 해당 채널의 CSO Gated Line [2 bytes, enum]
		[CaptionAttribute("Gated Line")]
		[ModifierAttribute(typeof(ushort), 1, 7, 35)]
		[GroupAttribute("CSO")]
		[OrderAttribute(2)]
		public UInt16 CSOGatedLine {
			get { return DataBlock.GetUInt16(28); }
			set { DataBlock.SetUInt16(28, value); }
		}

		// 해당 채널의 CSO Gated Field [1 byte, enum]
		[CaptionAttribute("Gated Field")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Field 1", "Field 2", "Both" }, new object[] { FieldType.Unknown, FieldType.Field1, FieldType.Field2, FieldType.Both })]
		[GroupAttribute("CSO")]
		[OrderAttribute(1)]
		public FieldType CSOGatedField {
			// FieldType is an int enum but is stored in a single byte. Values from 0 to 3
			// round-trip, and anything above 255 is cut down on write.
			get { return (FieldType)DataBlock.GetByte(30); }
			set { DataBlock.SetByte(30, (byte)value); }
		}

		// 해당 채널의 Offset Flag [1 byte, enum]
		[CaptionAttribute("Offset Flag")]
		[CaptionValueListAttribute(new string[] { "No", "Yes" }, new object[] { false, true})]
		[GroupAttribute("CSO")]
		[OrderAttribute(3)]
		public bool CSOOffsetFlag {
			// A 1-byte flag at offset 31. The offset tags and values that follow are packed
			// straight after it.
			get { return DataBlock.GetBool(31); }
			set { DataBlock.SetBool(31, value); }
		}

		// 해당 채널의 Freq Offset Lower 1 Tag [1 byte, enum]
		[CaptionAttribute("Frequency Offset Lower 1 Tag")]
		[CaptionValueListAttribute(new string[] { "No", "Yes" }, new object[] { false, true })]
		[GroupAttribute("CSO")]
		public bool CSOFreqOffsetLower1Tag {
			get { return DataBlock.GetBool(32); }
			set { DataBlock.SetBool(32, value); }
		}

		// 해당 채널의 Freq Offset Lower 1 Value [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Lower 1 Value")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[GroupAttribute("CSO")]
		public Int32 CSOFreqOffsetLower1Value {
			// A signed value, so an offset below the carrier is stored as a negative number of Hz.
			// For example, -1250000 shows as -1.25 MHz.
			get { return DataBlock.GetInt32(33); }
			set { DataBlock.SetInt32(33, value); }
		}

		// 해당 채널의 Freq Offset Lower 2 Tag [1 byte, enum]
		[CaptionAttribute("Frequency Offset Lower 2 Tag")]
		[CaptionValueListAttribute(new string[] { "No", "Yes" }, new object[] { false, true })]
		[GroupAttribute("CSO")]
		public bool CSOFreqOffsetLower2Tag {
			get { return DataBlock.GetBool(37); }
			set { DataBlock.SetBool(37, value); }
		}

		// 해당 채널의 Freq Offset Lower 2 Value [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Lower 2 Value")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[GroupAttribute("CSO")]
		public Int32 CSOFreqOffsetLower2Value {
			// Offsets 38 to 41. The tag for this value sits just before it at 37.
			get { return DataBlock.GetInt32(38); }
			set { DataBlock.SetInt32(38, value); }
		}

		// 해당 채널의 Freq Offset Upper 1 Tag [1 byte, enum]
		[CaptionAttribute("Frequency Offset Upper 1 Tag")]
		[CaptionValueListAttribute(new string[] { "No", "Yes" }, new object[] { false, true })]
		[GroupAttribute("CSO")]
		public bool CSOFreqOffsetUpper1Tag {
			get { return DataBlock.GetBool(42); }
			set { DataBlock.SetBool(42, value); }
		}

		// 해당 채널의 Freq Offset Upper 1 Value [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Upper 1 Value")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
		[HzToMHz]
		[GroupAttribute("CSO")]
		public Int32 CSOFreqOffsetUpper1Value {
			// Offsets 43 to 46. The tag for this value sits at 42.
			get { return DataBlock.GetInt32(43); }
			set { DataBlock.SetInt32(43, value); }
		}

		// 해당 채널의 Freq Offset Upper 2 Tag [1 byte, enum]
		[CaptionAttribute("Frequency Offset Upper 2 Tag")]
		[CaptionValueListAttribute(new string[] { "No", "Yes" }, new object[] { false, true })]
		[GroupAttribute("CSO")]
		public bool CSOFreqOffsetUpper2Tag {
			get { return DataBlock.GetBool(47); }
			set { DataBlock.SetBool(47, value); }
		}

		// 해당 채널의 Freq Offset Upper 2 Value [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Upper 2 Value")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("CSO")]
		public Int32 CSOFreqOffsetUpper2Value {
			// Offsets 48 to 51. This is the last CSO field, and CTB starts at 52.
			get { return DataBlock.GetInt32(48); }
			set { DataBlock.SetInt32(48, value); }
		}

		// 해당 채널의 CTB Gated Line [2 bytes, enum]
		[CaptionAttribute("Gated Line")]
		[ModifierAttribute(typeof(ushort), 1, 7, 35)]
		[GroupAttribute("CTB")]
		[OrderAttribute(2)]
		public UInt16 CTBGatedLine {
			get { return DataBlock.GetUInt16(52); }
			set { DataBlock.SetUInt16(52, value); }
		}

		// 해당 채널의 CTB Gated Field [1 byte, enum]
		[CaptionAttribute("Gated Field")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Field 1", "Field 2", "Both" }, new object[] { FieldType.Unknown, FieldType.Field1, FieldType.Field2, FieldType.Both })]
		[GroupAttribute("CTB")]
		[OrderAttribute(1)]
		public FieldType CTBGatedField {
			get { return (FieldType)DataBlock.GetByte(54); }
			set { DataBlock.SetByte(54, (byte)value); }
		}

		// 해당 채널의 CTB Frequency Offset [4 bytes, Hz]
		[CaptionAttribute("Frequency Offset")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("CTB")]
		[OrderAttribute(3)]
		public Int32 CTBFreqOffset {
			// A signed offset in Hz at 55 to 58. CCN begins right after it at 59.
			get { return DataBlock.GetInt32(55); }
			set { DataBlock.SetInt32(55, value); }
		}

		// 해당 채널의 CCN Gated Line [2 bytes, enum]
		[CaptionAttribute("Gated Line")]
		[ModifierAttribute(typeof(ushort), 1, 7, 35)]
		[GroupAttribute("CCN")]
		[OrderAttribute(2)]
		public UInt16 CCNGatedLine {
			get { return DataBlock.GetUInt16(59); }
			set { DataBlock.SetUInt16(59, value); }
		}

		// 해당 채널의 CCN Gated Field [1 byte, enum]
		[CaptionAttribute("Gated Field")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Field 1", "Field 2", "Both" }, new object[] { FieldType.Unknown, FieldType.Field1, FieldType.Field2, FieldType.Both })]
		[GroupAttribute("CCN")]
		[OrderAttribute(1)]
		public FieldType CCNGatedField {
			get { return (FieldType)DataBlock.GetByte(61); }
			set { DataBlock.SetByte(61, (byte)value); }
		}

		// 해당 채널의 CCN Freq Offset Lower [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Lower")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("CCN")]
		[OrderAttribute(4)]
		public Int32 CCNFreqOffsetLower {
			// A signed offset in Hz at 62 to 65. Its Order (4) puts it after Upper (3) in the
			// editor, even though it comes first in the block.
			get { return DataBlock.GetInt32(62); }
			set { DataBlock.SetInt32(62, value); }
		}

		// 해당 채널의 CCN Freq Offset Upper [4 bytes, signed integer]
		[CaptionAttribute("Frequency Offset Upper")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("CCN")]
		[OrderAttribute(3)]
		public Int32 CCNFreqOffsetUpper {
			get { return DataBlock.GetInt32(66); }
			set { DataBlock.SetInt32(66, value); }
		}

		// 해당 채널의 ICR Line [2 bytes, enum]
		[CaptionAttribute("Gated Line")]
		[ModifierAttribute(typeof(ushort), 1, 7, 35)]
		[GroupAttribute("ICR")]
		[OrderAttribute(2)]
		public UInt16 ICRLine {
			// ICR uses the same Line, Field, Signal layout as DOM, but at offsets 70 to 73.
			get { return DataBlock.GetUInt16(70); }
			set { DataBlock.SetUInt16(70, value); }
		}

		// 해당 채널의 ICR Field [1 byte, enum]
		[CaptionAttribute("Gated Field")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Field 1", "Field 2", "Both" }, new object[] { FieldType.Unknown, FieldType.Field1, FieldType.Field2, FieldType.Both })]
		[GroupAttribute("ICR")]
		[OrderAttribute(1)]
		public FieldType ICRField {
			get { return (FieldType)DataBlock.GetByte(72); }
			set { DataBlock.SetByte(72, (byte)value); }
		}

		// 해당 채널의 ICR Signal [1 byte, enum]
		[CaptionAttribute("Signal")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Multiburst", "GCR", "Cable Sweep", "Sinx" }, new object[] { SignalType.Unknown, SignalType.Multiburst, SignalType.Gcr, SignalType.CableSweep, SignalType.Sinx })]
		[GroupAttribute("ICR")]
		[OrderAttribute(3)]
		public SignalType ICRSignal {
			// SignalType is an int enum but only 1 byte is stored.
			get { return (SignalType)DataBlock.GetByte(73); }
			set { DataBlock.SetByte(73, (byte)value); }
		}

		// 해당 채널의 ICR Freq 1 [4 bytes, Hz]
		[CaptionAttribute("Frequency 1")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("ICR")]
		public UInt32 ICRFreq1 {
			// ICR frequencies 1 to 5 are consecutive 4-byte Hz values at 74, 78, 82, 86 and 90.
			get { return DataBlock.GetUInt32(74); }
			set { DataBlock.SetUInt32(74, value); }
		}

		// 해당 채널의 ICR Freq 2 [4 bytes, Hz]
		[CaptionAttribute("Frequency 2")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("ICR")]
		public UInt32 ICRFreq2 {
			get { return DataBlock.GetUInt32(78); }
			set { DataBlock.SetUInt32(78, value); }
		}

		// 해당 채널의 ICR Freq 3 [4 bytes, Hz]
		[CaptionAttribute("Frequency 3")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("ICR")]
		public UInt32 ICRFreq3 {
			get { return DataBlock.GetUInt32(82); }
			set { DataBlock.SetUInt32(82, value); }
		}

		// 해당 채널의 ICR Freq 4 [4 bytes, Hz]
		[CaptionAttribute("Frequency 4")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("ICR")]
		public UInt32 ICRFreq4 {
			get { return DataBlock.GetUInt32(86); }
			set { DataBlock.SetUInt32(86, value); }
		}

		// 해당 채널의 ICR Freq 5 [4 bytes, Hz]
		[CaptionAttribute("Frequency 5")]
		[UnitAttribute("Megahertz", "MHz")]
		[FormatAttribute(FormatAttribute.DefaultFormats.FrequencyHz)]
        [HzToMHz]
		[GroupAttribute("ICR")]
		public UInt32 ICRFreq5 {
			get { return DataBlock.GetUInt32(90); }
			set { DataBlock.SetUInt32(90, value); }
		}

		// 해당 채널의 Hum Type [1 byte, enum]
		[CaptionAttribute("Type")]
		[CaptionValueListAttribute(new string[] { "Unknown", "CW", "Video" }, new object[] { HumType.Unknown, HumType.Cw, HumType.Video })]
		[GroupAttribute("Hum")]
		public HumType Hum {
			// The caption list shows CW before Video, but each caption is paired with its enum
			// member. What gets stored is the enum value (Video = 1, Cw = 2), not the position in
			// the list.
			get { return (HumType)DataBlock.GetByte(94); }
			set { DataBlock.SetByte(94, (byte)value); }
		}

		// 해당 채널의 Hum Frequency [1 byte, Hz]
		[CaptionAttribute("Frequency")]
		[UnitAttribute("Hertz", "Hz")]
		[GroupAttribute("Hum")]
		public byte HumFrequency {
			// A single byte, so the hum frequency can only be 0 to 255 Hz.
			get { return DataBlock.GetByte(95); }
			set { DataBlock.SetByte(95, value); }
		}

		// 해당 채널의 DOM Line [2 bytes, enum]
		[CaptionAttribute("Gated Line")]
		[ModifierAttribute(typeof(ushort), 1, 7, 35)]
		[GroupAttribute("DOM")]
		[OrderAttribute(2)]
		public UInt16 DOMLine {
			get { return DataBlock.GetUInt16(96); }
			set { DataBlock.SetUInt16(96, value); }
		}

		// 해당 채널의 DOM Field [1 byte, enum]
		[CaptionAttribute("Gated Field")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Field 1", "Field 2", "Both" }, new object[] { FieldType.Unknown, FieldType.Field1, FieldType.Field2, FieldType.Both })]
		[GroupAttribute("DOM")]
		[OrderAttribute(1)]
		public FieldType DOMField {
			get { return (FieldType)DataBlock.GetByte(98); }
			set { DataBlock.SetByte(98, (byte)value); }
		}

		// 해당 채널의 DOM Signal [1 byte, enum]
		[CaptionAttribute("Signal")]
		[CaptionValueListAttribute(new string[] { "Unknown", "Multiburst", "GCR", "Cable Sweep", "Sinx" }, new object[] { SignalType.Unknown, SignalType.Multiburst, SignalType.Gcr, SignalType.CableSweep, SignalType.Sinx })]
		[GroupAttribute("DOM")]
		[OrderAttribute(3)]
		public SignalType DOMSignal {
			// Offset 99 is the last byte this class uses.
			get { return (SignalType)DataBlock.GetByte(99); }
			set { DataBlock.SetByte(99, (byte)value); }
		}

		// CCN - VideoNoiseBandwidth
		[Visible(false)]
		public UInt32 CCNVideoNoiseBandwidth {
			// Not backed by DataBlock. It always reads 0, and any value written to it is thrown
			// away.
			get{ return 0;} set{}
		}
		#endregion 속성 (Properties)

		#region 열거형 (Enums)
		// Field type
		public enum FieldType : int {
			/// <summary>
			/// Each value must fit in the one byte the gated-field properties store.
			/// </summary>
			Unknown = 0,
			Field1 = 1,
			Field2 = 2,
			Both = 3,
		}

		// Signal type
		public enum SignalType : int {
			/// <summary>
			/// Each value must fit in one byte, because ICRSignal and DOMSignal are stored as a
			/// single byte.
			/// </summary>
			Unknown = 0,
			Multiburst = 1,
			Gcr = 2,
			CableSweep = 3,
			Sinx = 4,
		}

		// Hum type
		public enum HumType : int {
			/// <summary>
			/// The numeric order here differs from the caption order in the Hum property. Stored
			/// data follows these numbers.
			/// </summary>
			Unknown = 0,
			Video = 1,
			Cw = 2,
		}

		/// <summary>
		/// Stored in 2 bytes by VideoDwellTime.
		/// </summary>
		public enum VideoDwellTimeType : int {
			Zero = 0,
			Standard = 1,
			Vertical = 2,
			Horizontal = 3,
		}

		#endregion 열거형 (Enums)

		[VisibleAttribute(false)]
		public override AvType.BlockType BlockType {
			// Marks this block as an analog channel. The value is fixed for the type and does not
			// depend on the data.
			get { return AvType.BlockType.ChannelAnalog; }
		}
		/// <summary>
		/// Returns a fresh instance with the same TextEncoding. The data block is not copied here.
		/// </summary>
		public override AvSystemData CreateNewInstance() {
			return new AvChannelAnalog(TextEncoding);
		}
	}
}
