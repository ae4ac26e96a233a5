/*
 * Holds the settings and per-channel carrier measurements for measurement mode 7. The scalar
 * settings live at fixed offsets of the DataBuffer inherited from BaseSettings, and the channels
 * live in a 250-slot array of SMnXRecordsElement records counted by NumberOfChannels. LoadFromXML
 * fills the records from Carrier elements, and WriteToXml emits the same element layout.
 * ExporttoXBinFile and WriteAT2000StatusUnion write binary blocks through BinExportHelper.
 * WriteToTSD walks the channels with the m_nCurrentChannelForTSDExport field, which ChannelName
 * and Frequency read. RawMeasurement either swaps in a whole array or merges MeasurementChannel
 * data into records by channel index.
 */
using System;
using System.Xml;
using AvDataFormats.AvTSDExport;
using AvDataFormats.SettingsInterfaces;
using ObroTo;
using ObroTo.BufferParser;
using ObroTo.Xml;
using AvSettings;

namespace AvDataFormats
{
    public class SMnSettings : BaseSettings, ITSDWriter, IScanChannelSettings, IRawMeasurement
    {
        /// <summary>
        /// Bit-field view over the 8 bytes at offset 8 of the buffer passed at construction. This
        /// is the same storage that EnabledMeasuresBitField reads and writes, so a change made
        /// through either one shows in the other.
        /// </summary>
        private MeasureBitFieldBuffer mBitFieldEnabledMeasures;
        private BinExportHelper m_Helper = new BinExportHelper();
        /// <summary>
        /// Index of the channel that WriteToTSD is currently writing. ChannelName and Frequency
        /// read the record at this index, so they follow the loop.
        /// </summary>
        private int m_nCurrentChannelForTSDExport;
        /// <summary>
        /// Loaded from the SubModeNbr attribute of Status, with a default of 2. WriteToTSD uses it
        /// to choose branches: VSL needs 1 or more, and ACF needs exactly 2. It is also written by
        /// WriteAT2000StatusUnion and WriteToXml.
        /// </summary>
        private short m_nSubMode;
		public bool Active;
        /// <summary>
        /// Number of used entries at the start of m_Channels. The NumberOfChannels setter keeps it
        /// at 250 or below.
        /// </summary>
        private byte m_nNumberChannels;
        /// <summary>
        /// Written back as the SubModeName attribute. LoadFromXML defaults it to "none" when the
        /// attribute is absent.
        /// </summary>
        private string m_nSubModeName = "";
        /// <summary>
        /// Round-trips through the VerticalScale node of Status, with a default of 10.
        /// </summary>
        public short mVerticalScale = 10;
		/// <summary>
		/// Fixed at 250 slots, addressed by channel position. Slots at or past NumberOfChannels may
		/// be null.
		/// </summary>
		private SMnXRecordsElement[] m_Channels = new SMnXRecordsElement[250];

        public SMnSettings()
        {
            // Binds the bit-field view to offset 8 of the current DataBuffer. This must run after
            // the base class has created the buffer.
            mBitFieldEnabledMeasures = new MeasureBitFieldBuffer(DataBuffer, 8);
            FrontEndOutput = eFrontEndOutput.OUTPUT_LOGAMP;
        }

        public byte NumberOfChannels
        {
            get { return m_nNumberChannels; }
            set
            {
                // The check is strictly greater-than, so 250 is accepted and 251 to 255 throw.
                if (value > 250)
                    throw (new Exception("Unable to set the number of channels to more than 250"));
                m_nNumberChannels = value;
            }
        }

        /// <summary>
        /// Forwards to Attenution, so the base-class property and this class share the short at
        /// offset 6.
        /// </summary>
        public override short Attenuator
        {
            get { return Attenution; }
            set { Attenution = value; }
        }

        private short SubMode
        {
            get { return m_nSubMode; }
            set { m_nSubMode = value; }
        }

        /// <summary>
        /// The offsets used here span bytes 6 to 22: a short at 6, an 8-byte mask at 8, a byte at
        /// 16, and three ushorts at 17, 19 and 21. All of these fit inside the 500 bytes required.
        /// </summary>
        protected override int MinimalDataBufferLength
        {
            get { return 500; }
        }

        public short Attenution
        {
            get { return DataBuffer.GetShort(6); }
            set { DataBuffer.SetShort(value, 6); }
        }

        public MeasureBitFieldBuffer EnabledMeasures => mBitFieldEnabledMeasures;

        /// <summary>
        /// Bit n corresponds to eMeasureNumbers value n through the MeasureBitField indexer. For
        /// example, HUM (6) is the mask 0x40.
        /// </summary>
        public ulong EnabledMeasuresBitField
        {
            get { return DataBuffer.GetUInt64(8); }
            set { DataBuffer.SetUInt64(value, 8); }
        }

        public eChannelTypes ChannelTypes
        {
            get
            {
                // Casting any byte to this enum succeeds, so None is returned only when the buffer
                // read itself throws.
                try
                {
                    return (eChannelTypes) DataBuffer.GetByte(16);
                }
                catch (Exception)
                {
                    return eChannelTypes.None;
                }
            }
            set { DataBuffer.SetByte((byte) value, 16); }
        }


        public ushort QamMeasureDwellSeconds
        {
            get { return DataBuffer.GetUInt16(17); }
            set { DataBuffer.SetUInt16(value, 17); }
        }


        /// <summary>
        /// LoadFromXML fills this from StartChannel with a default of 0. StopChannelIndex gets a
        /// default of 255.
        /// </summary>
        public ushort StartChannelIndex
        {
            get { return DataBuffer.GetUInt16(19); }
            set { DataBuffer.SetUInt16(value, 19); }
        }

        public ushort StopChannelIndex
        {
            get { return DataBuffer.GetUInt16(21); }
            set { DataBuffer.SetUInt16(value, 21); }
        }


        #region Channel definitions

        /// <summary>
        /// Throws only when Position exceeds NumberOfChannels. Position equal to the count is
        /// allowed, which lets LoadFromXML write the next free slot before it increments the count.
        /// </summary>
        public SMnXRecordsElement this[byte Position]
        {
            get
            {
                if (Position > NumberOfChannels)
                    throw (new Exception("Illegal attempt to read a channel higher than the number of channels"));
                return m_Channels[Position];
            }
            set
            {
                if (Position > NumberOfChannels)
                    throw (new Exception("Illegal attempt to write a channel higher than the number of channels"));
                m_Channels[Position] = value;
            }
        }
        #endregion

        /// <summary>
        /// ExporttoXBinFile writes this value with bit 15 set.
        /// </summary>
        public override short Mode => 7;


        /// <summary>
        /// Reads GlobalStatus and Status under SettingsNode, with fallbacks such as an attenuator
        /// of 30 and a sub mode of 2. It then reads the Carrier list from Record/Measure under the
        /// parent of SettingsNode. Each carrier becomes one channel record, and carriers beyond the
        /// 250th are ignored.
        /// </summary>
        public override void LoadFromXML(XmlNode SettingsNode)
        {
            base.LoadFromXML(SettingsNode);
            XmlNode prgNode = SettingsNode.GetNodeRef("GlobalStatus");
            Attenuator = (short) prgNode.GetNodePropertyLong("Attenuator", 30L);
            XmlNode subNode = SettingsNode.GetNodeRef("Status");
            m_nSubMode = (short) subNode.GetNodeAttributeLong("SubModeNbr", 2L);
            m_nSubModeName = subNode.GetNodeAttributeString("SubModeName", "none");
            mVerticalScale = subNode.GetNodePropertyInt16("VerticalScale", 10);
            StartChannelIndex = subNode.GetNodePropertyUInt16("StartChannel", 0);
            StopChannelIndex = subNode.GetNodePropertyUInt16("StopChannel", 255);
            // Measure sits under a Record element that is a sibling of the settings node, reached
            // through ParentNode. This is the same placement that WriteToXml produces by writing
            // Record after closing Settings.
            XmlNode CarrierListNode = SettingsNode.ParentNode.GetNodeRef("Record")
                .GetNodeRef("Measure");
            Active = CarrierListNode.GetNodeAttributeBool("Active", true);
            var ChannelList = CarrierListNode.SelectNodes("Carrier");
            // Resetting the count before the loop makes each new channel land at index
            // NumberOfChannels. A fresh array is taken first, so no entries from an earlier load remain.
            m_Channels = new SMnXRecordsElement[250];
            NumberOfChannels = 0;
            foreach (XmlNode ChannelNode in ChannelList)
            {
                if (NumberOfChannels < 250)
                {
                    // Slot numbers are 1-based, and the default label is the count plus 2 as text.
                    // For example, the third carrier (count 2) gets slot 3 and, with no ID
                    // attribute, the label "4".
                    this[NumberOfChannels] = new SMnXRecordsElement
                    {
                        label = ChannelNode.GetNodeAttributeString("ID", $"{NumberOfChannels + 2}"),
                        slot = (byte) (NumberOfChannels + 1),
                        type = 1,
                        active = true
                    };


                    // A SubCarrier with ID 0 supplies the first tone and ID 1 the second. Other
                    // IDs are ignored, and a later duplicate ID replaces an earlier one.
                    XmlNode subCarrierChannel1Node = null, subCarrierChannel2Node = null;
                    var subCarrierList = ChannelNode.SelectNodes("SubCarrier");
                    foreach (XmlNode subCarrierNode in subCarrierList)
                    {
                        var id = subCarrierNode.GetNodeAttributeLong("ID", -1);
                        if (id >= 0 && id <= 1)
                            switch (id)
                            {
                                case 0:
                                    subCarrierChannel1Node = subCarrierNode;
                                    break;
                                case 1:
                                    subCarrierChannel2Node = subCarrierNode;
                                    break;
                            }
                    }

                    this[NumberOfChannels].frequency = (uint)subCarrierChannel1Node.GetNodePropertyLong("ReferenceFrequency", 0);
                    // The offset is the second reference frequency minus the first, in unsigned
                    // arithmetic. For example, 55250000 and 59750000 give 4500000. A lower second
                    // value wraps, and the addition in WriteToXml wraps back to the original
                    // value.
                    this[NumberOfChannels].offset = (uint)subCarrierChannel2Node.GetNodePropertyLong("ReferenceFrequency", 0) -
                                                    this[NumberOfChannels].frequency;

                    // Falls back to the carrier label when ChannelNumber is absent.
                    this[NumberOfChannels].ChannelName = subCarrierChannel1Node.GetNodePropertyString("ChannelNumber",
                        this[NumberOfChannels].label);
                    this[NumberOfChannels].first_amplitude_measured = (short)subCarrierChannel1Node.GetNodePropertyLong("Amplitude", 0);
                    this[NumberOfChannels].second_amplitude_measured = (short)subCarrierChannel2Node.GetNodePropertyLong("Amplitude", 0);
                    this[NumberOfChannels].first_frequency_measured = (uint)subCarrierChannel1Node.GetNodePropertyLong("Frequency", 0);
                    this[NumberOfChannels].second_frequency_measured = (uint)subCarrierChannel2Node.GetNodePropertyLong("Frequency", 0);

                    // The Hum, DepthOfModulation and NoiseAndInterference elements use the same
                    // names and Valid attributes that WriteToXml writes.
                    XmlNode humNode = ChannelNode.GetNodeRef("Hum");
                    this[NumberOfChannels].HumValid = humNode.GetNodeAttributeBool("Valid");
                    this[NumberOfChannels].HumPercent = humNode.GetNodePropertyDouble("Percentage");
                    this[NumberOfChannels].HumMeasure = humNode.GetNodePropertyDouble("Measure");

                    XmlNode dmNode = ChannelNode.GetNodeRef("DepthOfModulation");
                    this[NumberOfChannels].DepthOfModulationValid = dmNode.GetNodeAttributeBool("Valid");
                    this[NumberOfChannels].ModulationPercent = dmNode.GetNodePropertyDouble("ModulationPercentage");
                    this[NumberOfChannels].ModulationRatio = dmNode.GetNodePropertyDouble("Ratio");

                    XmlNode cCnNode = ChannelNode.GetNodeRef("NoiseAndInterference");
                    this[NumberOfChannels].NoiseAndInterferanceValid = cCnNode.GetNodeAttributeBool("Valid");
                    this[NumberOfChannels].NoiseCorrection = cCnNode.GetNodePropertyDouble("NoiseCorrection");
                    this[NumberOfChannels].NoiseRatio = cCnNode.GetNodePropertyDouble("Ratio");
                    this[NumberOfChannels].NoiseFrequencyOffset = cCnNode.GetNodePropertyDouble("FrequencyOffset");

                    // Incremented only after the record is filled, so every property above writes
                    // into the same slot.
                    NumberOfChannels++;
                }
            }
        }

        /// <summary>
        /// Maps 0 to 1.5 GHz linearly onto trace positions 0 to 500, truncating. Because uint times
        /// int is computed as long, the product cannot overflow before the division. For example,
        /// 750000000 * 500 / 1.5e9 = 250.
        /// </summary>
        private short GetXFromFreq(uint Frequency)
        {
            return (short) (Frequency*500/1500000000.0);
        }

        /// <summary>
        /// For each channel, writes the two measured amplitudes into the trace buffer at the x
        /// positions of the reference frequency and of frequency plus offset. This puts the marker
        /// levels into the displayed trace.
        /// </summary>
        public override void CorrectDataBuffer(ushort[] Buffer)
        {
            // SPR2659 : Get markers levels from Measured values
            for (var i = 0; i < m_nNumberChannels; i++)
            {
                var m_nXposForMarker = GetXFromFreq(m_Channels[i].frequency);
                Buffer[m_nXposForMarker] = (ushort) m_Channels[i].first_amplitude_measured;

                var m_nXposForOffsetMarker = GetXFromFreq(m_Channels[i].frequency + m_Channels[i].offset);
                // When both tones map to the same x, the second moves one position right so that
                // neither overwrites the other. For example, 55250000 gives 18.42, truncated to
                // 18, and 56250000 gives 18.75, also 18, so the second goes to 19.
                if (m_nXposForOffsetMarker == m_nXposForMarker)
                    m_nXposForOffsetMarker++;
                Buffer[m_nXposForOffsetMarker] = (ushort) m_Channels[i].second_amplitude_measured;
            }
        }


        /// <summary>
        /// Writes attenuation, sub mode and the byte 15 in that order, then calls FillBalance once
        /// every field is written. The order of these calls is the layout of the block.
        /// </summary>
        public override void WriteAT2000StatusUnion(System.IO.FileStream fs)
        {
            var helper = new BinExportHelper();
            helper.File = fs;
            helper.WriteShort(Attenution);
            helper.WriteShort(SubMode);
            helper.WriteByte(15);
            helper.FillBalance();
        }

        /// <summary>
        /// Fixed at 750 MHz, which GetXFromFreq places at x = 250, the middle of the 500-position
        /// trace.
        /// </summary>
        public override double CenterFrequency => 750000000;

        /// <summary>
        /// Writes a header, then all 250 record slots: real records below NumberOfChannels and
        /// placeholders after them, so the slot count never varies. FillBalance follows. Then come
        /// 250 further blocks, one per slot, holding the hum, modulation and noise values.
        /// </summary>
        public override void ExporttoXBinFile(System.IO.FileStream fs)
        {
            var helper = new BinExportHelper();
            helper.File = fs;
            helper.TargetPosition = 0;

            // Mode 7 with bit 15 set is 0x8007, which is 32775 as ushort and -32761 once cast to
            // short.
            helper.WriteShort((short) ((ushort) Mode | 0x8000));
            helper.WriteShort(250);
            for (var i = 0; i < 250; i++)
                if (i < m_nNumberChannels)
                    m_Channels[i].WriteToFile(helper);
                else
                    SMnXRecordsElement.WriteEmptyRecord(helper);

            helper.FillBalance();

            // Each slot gets its own helper with TargetPosition 149 before FillBalance. A
            // populated block holds three bools and seven doubles, while slots at or past
            // NumberOfChannels write nothing before FillBalance.
            for (var i = 0; i < 250; i++)
            {
                var helper2 = new BinExportHelper();
                helper2.File = fs;
                helper2.TargetPosition = 149;
                if (i < m_nNumberChannels)
                {
                    helper2.WriteBool(m_Channels[i].HumValid);
                    helper2.WriteDouble(m_Channels[i].HumPercent);
                    helper2.WriteDouble(m_Channels[i].HumMeasure);
                    helper2.WriteBool(m_Channels[i].DepthOfModulationValid);
                    helper2.WriteDouble(m_Channels[i].ModulationPercent);
                    helper2.WriteDouble(m_Channels[i].ModulationRatio);
                    helper2.WriteBool(m_Channels[i].NoiseAndInterferanceValid);
                    helper2.WriteDouble(m_Channels[i].NoiseCorrection);
                    helper2.WriteDouble(m_Channels[i].NoiseRatio);
                    helper2.WriteDouble(m_Channels[i].NoiseFrequencyOffset);
                }

                helper2.FillBalance();
            }
        }


        /// <summary>
        /// For each channel, the test id derived from PassNumber and the sub mode choose what to
        /// write. Pass 0 (VSL, sub mode 1 or more) writes both amplitudes converted to dBmV with
        /// one decimal, "-999", and the date and time. Pass 1 (ACF, sub mode 2) writes both
        /// measured frequencies divided by 1000000 with "-999".
        /// </summary>
        public void WriteToTSD(TSDWriterClass wc, byte PassNumber)
        {
            // The field itself serves as the loop counter, because ChannelName and Frequency read
            // it while WriteDataString runs.
            for (m_nCurrentChannelForTSDExport = 0; m_nCurrentChannelForTSDExport < m_nNumberChannels; m_nCurrentChannelForTSDExport++)
            {
                if ((GetTestId(PassNumber) == "VSL") && (SubMode >= 1))
                {
                    var d1 =
                        TraceInfo.GetdBmVFromAmplitude((ushort)
                            m_Channels[m_nCurrentChannelForTSDExport].first_amplitude_measured);
                    var d2 =
                        TraceInfo.GetdBmVFromAmplitude((ushort)
                            m_Channels[m_nCurrentChannelForTSDExport].second_amplitude_measured);
                    wc.WriteDataString(this, PassNumber, d1.ToString("#0.0"), d2.ToString("#0.0"), "-999",
                        wc.GetDateString(Time), wc.GetTimeString(Time));
                }
                else if ((GetTestId(PassNumber) == "ACF") && (SubMode == 2))
                {
                    // Format "#0.00#" keeps two to three decimals. For example, 55250000 gives
                    // "55.25" and 55262500 gives "55.263".
                    var d1 = m_Channels[m_nCurrentChannelForTSDExport].first_frequency_measured/1000000.0;
                    var d2 = m_Channels[m_nCurrentChannelForTSDExport].second_frequency_measured/1000000.0;
                    wc.WriteDataString(this, PassNumber, d1.ToString("#0.00#"), d2.ToString("#0.00#"), "-999");
                }
                else if ((GetTestId(PassNumber) == "HUM") && m_Channels[m_nCurrentChannelForTSDExport].HumValid)
                {
                    // Identifier lives in TraceInfo, so it is shortened to its first four
                    // characters only for this call and then restored. Substring throws if the
                    // identifier is shorter than four characters.
                    var ft2500Type = Identifier;
                    Identifier = ft2500Type.Substring(0, 4);
                    wc.WriteDataString(this, PassNumber,
                        m_Channels[m_nCurrentChannelForTSDExport].HumMeasure.ToString());
                    Identifier = ft2500Type;
                }
                else if ((GetTestId(PassNumber) == "C/N") &&
                         m_Channels[m_nCurrentChannelForTSDExport].NoiseAndInterferanceValid)
                {
                    // Same save, shorten and restore of Identifier as the HUM branch, with
                    // NoiseRatio written instead.
                    var ft2500Type = Identifier;
                    Identifier = ft2500Type.Substring(0, 4);
                    wc.WriteDataString(this, PassNumber,
                        m_Channels[m_nCurrentChannelForTSDExport].NoiseRatio.ToString());
                    Identifier = ft2500Type;
                }
            }
        }

        public string Identifier
        {
            get { return TraceInfo.Identifier; }
            set { TraceInfo.Identifier = value; }
        }

        /// <summary>
        /// Pass 0 maps to "VSL" and pass 1 to "ACF". Any other pass returns null, which matches
        /// none of the WriteToTSD branches, so nothing is written for it.
        /// </summary>
        public string GetTestId(byte PassNumber)
        {
            if (PassNumber == 0)
                return "VSL";
            if (PassNumber == 1)
                return "ACF";
            return null;
        }

        public DateTime Time => TraceInfo.Time;

        /// <summary>
        /// Reads the record at the current export index. Outside a WriteToTSD loop, that is
        /// wherever the last loop left the counter.
        /// </summary>
        public string ChannelName => m_Channels[m_nCurrentChannelForTSDExport].ChannelName;

        /// <summary>
        /// The stored reference frequency of the current export channel, converted from uint to
        /// double.
        /// </summary>
        public double Frequency => m_Channels[m_nCurrentChannelForTSDExport].frequency;

        public override AT2500RawMeasurementsType GetRawMeasurementsType()
        {
            return AT2500RawMeasurementsType.AutoTest;
        }

        #region Units
        public override long HorizontalDivider => 1;

        public override long VerticalDivider => 10;
        #endregion Units

        /// <summary>
        /// Writes Settings (base content, then Status with Version 300, VerticalScale and the
        /// channel range), and after it a sibling Record with an empty Trace and a Measure element.
        /// LoadFromXML reads back this same structure.
        /// </summary>
        public override void WriteToXml(DalraNixWriter writer)
        {
            writer.OpenTag("Settings");
            base.WriteToXml(writer);
            writer.OpenTag("Status", true, new DalraNixAttribute("SubModeName", m_nSubModeName),
                new DalraNixAttribute("SubModeNbr", SubMode),
                new DalraNixAttribute("Version", "300"));
			writer.WriteNode("VerticalScale", mVerticalScale);
            // The ushort values are cast to int before they are passed to WriteNode.
            writer.WriteNode("StartChannel", (int)StartChannelIndex);
            writer.WriteNode("StopChannel", (int)StopChannelIndex);
            writer.CloseTag("Status");
            writer.CloseTag("Settings");
            writer.OpenTag("Record");
            writer.WriteEmptyNode("Trace");
            if (Active == true)
            {
                writer.OpenTag("Measure", true, new DalraNixAttribute("Active", 1));
                // Every non-null entry is written, not just those below NumberOfChannels. Stale
                // entries left in the array therefore still appear.
                foreach (var Channel in m_Channels)
                {
					if(Channel != null)
					{
						// Each carrier writes SubCarrier 0 with the reference frequency and
						// SubCarrier 1 with frequency plus offset, so that reloading recomputes
						// the same offset.
						writer.OpenTag("Carrier", true, new DalraNixAttribute("ID", Channel.label));
						writer.OpenTag("SubCarrier", true, new DalraNixAttribute("ID", 0));
						writer.WriteNode("Amplitude", Channel.first_amplitude_measured);
						writer.WriteNode("ReferenceFrequency", Channel.frequency);
						writer.WriteNode("Frequency", Channel.first_frequency_measured);
						writer.CloseTag("SubCarrier");
						writer.OpenTag("SubCarrier", true, new DalraNixAttribute("ID", 1));
						writer.WriteNode("Amplitude", Channel.second_amplitude_measured);
						writer.WriteNode("ReferenceFrequency", Channel.frequency + Channel.offset);
						writer.WriteNode("Frequency", Channel.second_frequency_measured);
						writer.CloseTag("SubCarrier");
						writer.OpenTag("Hum", true, new DalraNixAttribute("Valid", Channel.HumValid));
						writer.WriteNode("Percentage", Channel.HumPercent);
						writer.WriteNode("Measure", Channel.HumMeasure);
						writer.CloseTag("Hum");
						writer.OpenTag("DepthOfModulation", true, new DalraNixAttribute("Valid", Channel.DepthOfModulationValid));
						writer.WriteNode("ModulationPercentage", Channel.ModulationPercent);
						writer.WriteNode("Ratio", Channel.ModulationRatio);
						writer.CloseTag("DepthOfModulation");
						writer.OpenTag("NoiseAndInterference", true, new DalraNixAttribute("Valid", Channel.NoiseAndInterferanceValid));
						writer.WriteNode("NoiseCorrection", Channel.NoiseCorrection);
						writer.WriteNode("Ratio", Channel.NoiseRatio);
						writer.WriteNode("FrequencyOffset", Channel.NoiseFrequencyOffset);
						writer.CloseTag("NoiseAndInterference");
						writer.CloseTag("Carrier");
					}
                }
                writer.CloseTag("Measure");
            }
            else
            {
                // When Active is false, Measure is written empty with Active 0 and no carriers.
                // LoadFromXML then finds no Carrier elements and loads zero channels.
                writer.WriteEmptyNode("Measure", new DalraNixAttribute("Active", 0));
            }
            writer.CloseTag("Record");
        }

        #region SMnSettings Classes, enums...

        /// <summary>
        /// Stored in the byte at offset 16. All (3) equals Analog (1) OR Digital (2) numerically.
        /// </summary>
        public enum eChannelTypes : byte
        {
            None = 0,
            Analog = 1,
            Digital = 2,
            All = 3
        }


        #region IScanChannelSettings


        /// <summary>
        /// The explicit interface members map onto the same buffer offsets as StartChannelIndex and
        /// StopChannelIndex.
        /// </summary>
        ushort IScanChannelSettings.StartChannelNumber
        {
            get { return StartChannelIndex; }
            set { StartChannelIndex = value ; }
        }

        ushort IScanChannelSettings.StopChannelNumber
        {
            get { return StopChannelIndex; }
            set { StopChannelIndex = value ; }
        }

        #endregion

        #region IRawMeasurement
        /// <summary>
        /// The getter returns the live array, not a copy. The setter replaces the array when given
        /// an SMnXRecordsElement[], merges when given an ISMnMeasureSupplier, and ignores any other
        /// value, including null.
        /// </summary>
        public object RawMeasurement
        {
            get
            {
                return (m_Channels);
            }
            set
            {
                // The as-cast yields null for anything that is not this array type, so only a real
                // array takes this branch.
                if (value as SMnXRecordsElement[] != null)
                {
                    m_Channels = value as SMnXRecordsElement[];
                }
                else if (value is ISMnMeasureSupplier)
                {
                    // An exception stops the merge and is only logged. Channels merged before the
                    // failure keep their changes.
                    try
                    {
                        ISMnMeasureSupplier ISMn = value as ISMnMeasureSupplier;
                        foreach (MeasurementChannel MC in ISMn)
                        {
                            // The count becomes one more than the highest channel index seen. The
                            // byte setter rejects anything over 250, and a count of 256 or more
                            // wraps when cast to byte.
                            NumberOfChannels = (byte) Math.Max((ushort) NumberOfChannels, MC.ChannelIndex + 1);
                            // Records are created on first use for each index. The slot here is
                            // the 0-based channel index, whereas LoadFromXML uses 1-based slots.
                            if (m_Channels[MC.ChannelIndex] == null)
                            {
                                m_Channels[MC.ChannelIndex] = new SMnXRecordsElement();
                                m_Channels[MC.ChannelIndex].slot = (byte) (MC.ChannelIndex);
                                m_Channels[MC.ChannelIndex].active = true;
                            }
                            if (m_Channels[MC.ChannelIndex].Measurement == null)
                            {
                                m_Channels[MC.ChannelIndex].Measurement = new MeasurementChannel();
                            }
                            // Measures with a number already present overwrite the existing entry
                            // in place, and new numbers are appended.
                            m_Channels[MC.ChannelIndex].Measurement.MergeMeasures(MC);
                        }
                    }
                    catch (Exception E)
                    {
                        LanneTro.WriteLine("Set RawMeasurement Exception:" + E.Message);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Treats a 64-bit value as one flag per bit number. The enum indexer casts to byte and
        /// uses the same bits. Subclasses can move the storage by overriding BitField.
        /// </summary>
        public class MeasureBitField
        {
            public virtual ulong BitField { get; set; }

            public bool this[eMeasureNumbers Measure]
            {
                get { return this[(byte) Measure]; }
                set { this[(byte) Measure] = value; }
            }

            public bool this[byte BitNumber]
            {
                get
                {
                    // A ulong shift uses only the low six bits of the count, so bit numbers 0 to
                    // 63 are distinct and 64 acts like 0.
                    var bit2Test = (ulong) 1 << BitNumber;
                    var Result = BitField & bit2Test;
                    return Result != 0;
                }
                set
                {
                    // Sets or clears a single bit and leaves the other 63 bits unchanged.
                    var bit2Test = (ulong) 1 << BitNumber;
                    if (value)
                        BitField |= bit2Test;
                    else
                        BitField &= ~bit2Test;
                }
            }
        }

        /// <summary>
        /// Stores the bit field in a BufferParser at a fixed byte position. Each bit change
        /// therefore reads and rewrites those 8 bytes in the buffer.
        /// </summary>
        public class MeasureBitFieldBuffer : MeasureBitField
        {
            public override ulong BitField
            {
                get { return mBuffer.GetUInt64(mPosition); }
                set { mBuffer.SetUInt64(value, mPosition); }
            }

            private BufferParser mBuffer;
            private int mPosition;

            public MeasureBitFieldBuffer(BufferParser buffer, int Position)
            {
                mPosition = Position;
                mBuffer = buffer;
            }
        }
        /// <summary>
        /// The values skip 19 to 50. The largest value, 63, is the top bit of the 64-bit mask.
        /// </summary>
        public enum eMeasureNumbers : byte
        {
            ChannelFrequency = 0,
            ChannelLevel = 1,
            Audio1Frequency = 2,
            Audio1Level = 3,
            Audio2Frequency = 4,
            Audio2Level = 5,
            HUM = 6,
            CCNNoise = 7,
            CCNRatio = 8,
            CCNFrequencyNormalization = 9,
            CSONoise = 10,
            CSORatio = 11,
            CSOFrequencyNormalization = 12,
            CTBNoise = 13,
            CTBRatio = 14,
            CTBFrequencyNormalization = 15,
            DepthOfModulation = 16,
            InChannelFrequencyResponse = 17,
            Unknown = 18,
            DigitalChannelPower = 51,
            QAM_StreamLock = 52,
            QAM_FECLock = 53,
            QAM_SymbolLock = 54,
            QAM_MER = 55,
            QAM_BERPre = 56,
            QAM_BERPost = 57,
            QAM_ENM = 58,
            QAM_EVM = 59,
            QAM_ES = 60,
            QAM_SES = 61,
            QAM_FLS = 62,
            QAM_Unav = 63
        }

        /// <summary>
        /// One measured value with its measure number and a tag for the data type. The measure
        /// number defaults to Unknown.
        /// </summary>
        public class Measurement
        {
            public enum eDataType {Invalid = 0, Char, Byte, SWord16, UWord16, SWord32, UWord32, SWord64, UWord64, Float, Double};

            public virtual eMeasureNumbers measure
            {
                get
                {
                    try
                    {
                        return (mMeasure);
                    }
                    catch (Exception)
                    {
                        return (eMeasureNumbers.Unknown);
                    }
                }
                set { mMeasure = value; }
            }


            public virtual eDataType DataType { 
                get
                {
                    try
                    {
                        return (mDataType);
                    }
                    catch (Exception)
                    {
                        return (eDataType.Invalid);
                    }
                }
                set { mDataType = value; }
            }

            eMeasureNumbers mMeasure = eMeasureNumbers.Unknown;
            private object mData;
            private eDataType mDataType;

            public virtual object Data
            {
                get
                {
                    try
                    {
                        return (mData);
                    }
                    catch (Exception E)
                    {
                        return (E);
                    }
                }
                set { mData = value; }
            }
        }
        /// <summary>
        /// An ordered list of Measurement entries for one channel index. The indexers lock
        /// mMeasures while they search or modify the list, and enumeration returns the list's own
        /// enumerator.
        /// </summary>
        public class MeasurementChannel
            : System.Collections.IEnumerable
        {
            public virtual ushort ChannelIndex
            {
                get { return (mChannelIndex); }
                set { mChannelIndex = value; }
            }

            /// <summary>
            /// The count is cast to byte, and the setter discards its value.
            /// </summary>
            public virtual byte NumberOfMeasures 
            { 
                get {return (byte) mMeasures.Count; }
                set{}
            }

            /// <summary>
            /// An out-of-range position raises inside the try and yields null.
            /// </summary>
            public virtual Measurement this[byte Position] 
            { 
                get 
                { 
                    Measurement aRetMeasure; 
                    try 
                    { 
                        lock (mMeasures) 
                        { 
                            aRetMeasure = mMeasures[Position] as Measurement; 
                        } 
                    } 
                    catch (Exception) 
                    { 
                        aRetMeasure = null; 
                    }  
                    return (aRetMeasure); 
                }
            }

            /// <summary>
            /// Returns the first entry whose measure number matches, or null when none matches.
            /// </summary>
            public virtual Measurement this[eMeasureNumbers MeasureNumber]
            {
                get
                {
                    Measurement aRetMeasure = null;
                    try
                    {
                        lock (mMeasures)
                        {
                            foreach (Measurement aMeasure in mMeasures)
                            {
                                if (aMeasure.measure == MeasureNumber)
                                {
                                    aRetMeasure = aMeasure;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        aRetMeasure = null;
                    }
                    return (aRetMeasure);
                }
                // Copies the type, number and data into the existing entry with that number, or
                // into a new entry that is then appended. Setting only through here keeps at most
                // one entry per number. A null value throws before any change, and the exception
                // is swallowed.
                set 
                {
                    try
                    {
                        Measurement aMeasure = null;
                        lock (mMeasures)
                        {
                            foreach (Measurement aTmpMeasurement in mMeasures)
                            {
                                if (aTmpMeasurement.measure == MeasureNumber)
                                {
                                    aMeasure = aTmpMeasurement;
                                    break;
                                }
                            }
                            if ( aMeasure == null )
                            {
                                aMeasure = new Measurement();
                            }
                            aMeasure.DataType = value.DataType;
                            aMeasure.measure = value.measure;
                            aMeasure.Data = value.Data;
                            if (!mMeasures.Contains(aMeasure))
                                mMeasures.Add(aMeasure);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }
            }

            protected System.Collections.ArrayList mMeasures = new System.Collections.ArrayList();
            private ushort mChannelIndex;

            /// <summary>
            /// Each measure of the other channel is applied through the number indexer, so values
            /// are copied rather than the objects being shared. A null argument does nothing.
            /// </summary>
            public void MergeMeasures(MeasurementChannel ChannelToMerge)
            {
                if (ChannelToMerge != null)
                {
                    foreach (Measurement Meas in ChannelToMerge)
                    {
                        this[Meas.measure] = Meas;
                    }
                }
            }
            #region IEnumerable Members

            public System.Collections.IEnumerator GetEnumerator()
            {
                return (mMeasures.GetEnumerator());
            }

            #endregion
        }

        /// <summary>
        /// Per-channel record. The scalar fields feed the XML, binary and TSD output, and
        /// Measurement holds the measures merged through RawMeasurement.
        /// </summary>
        public class SMnXRecordsElement
        {
            #region backwards compatibility
            public String ChannelName;
            public byte slot;
            public bool active;
            public short type;
            public string label;
            public uint frequency;
            public uint offset;
            public uint first_frequency_measured;
            public short first_amplitude_measured;
            public uint second_frequency_measured;
            public short second_amplitude_measured;
            public bool HumValid;
            public double HumPercent;
            public double HumMeasure;
            public bool DepthOfModulationValid;
            public double ModulationPercent;
            public double ModulationRatio;
            public bool NoiseAndInterferanceValid;
            public double NoiseCorrection;
            public double NoiseRatio;
            public double NoiseFrequencyOffset;

            #endregion backwards compatibility
            public MeasurementChannel Measurement = new MeasurementChannel();

            /// <summary>
            /// Writes the fields in this exact order, with the label written at a width of 11.
            /// WriteEmptyRecord writes the same sequence of field types so that every slot lines
            /// up.
            /// </summary>
            internal void WriteToFile(BinExportHelper helper)
            {
                helper.WriteByte(slot);
                helper.WriteBool16(active);
                helper.WriteShort(type);
                helper.WriteString(label, 11);
                helper.WriteUInt32(frequency);
                helper.WriteUInt32(offset);
                helper.WriteUInt32(first_frequency_measured);
                helper.WriteShort(first_amplitude_measured);
                helper.WriteUInt32(second_frequency_measured);
                helper.WriteShort(second_amplitude_measured);
            }

            /// <summary>
            /// A placeholder for an unused slot, with zero values, active false and the label
            /// "Inactive".
            /// </summary>
            internal static void WriteEmptyRecord(BinExportHelper helper)
            {
                helper.WriteByte(0);
                helper.WriteBool16(false);
                helper.WriteShort(0);
                helper.WriteString("Inactive", 11);
                helper.WriteUInt32(0);
                helper.WriteUInt32(0);
                helper.WriteUInt32(0);
                helper.WriteShort(0);
                helper.WriteUInt32(0);
                helper.WriteShort(0);
            }
        }
        #endregion
    }
}
