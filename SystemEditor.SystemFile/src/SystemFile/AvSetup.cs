/*
 * Represents one setup record held in a byte block. A 16-bit setting identifier sits at offset 4,
 * a one-byte data type at offset 6, and a 60-byte text value at offsets 7 to 66, read and written
 * with the record's TextEncoding. The SetupType enum lists identifiers 5000 to 5121, each carrying
 * attributes for a caption and, for some, a unit, display format, value list or input validator.
 * BlockType always reports Setup. CreateNewInstance builds an empty record with the same encoding,
 * so a new record decodes DataValue the same way as this one.
 */
using System;
using System.Text;
using ObroTo.Storage;
using ObroTo.LocalString;
using ObroTo.Attributes;
using ObroTo;

namespace SystemFile
{
    public class AvSetup : AvSystemData
    {
        /// <summary>
        /// The numbers are what Type writes into the block, so changing a member's value changes
        /// how existing data is read back, while renaming a member does not. Every member must stay
        /// within 0 to 65535 to fit the 16-bit field.
        /// </summary>
        public enum SetupType
        {
            [Caption("System Name")]
            SystemName = 5000,  //0x1388
            [Caption("Channel Plan")]
            ChannelPlan = 5001,  //0x1389
            Date = 5002,
            Time = 5003,
            Speaker = 5004,
            [Caption("Backlight Timer")]
            BacklighTimer = 5005,
            /// <summary>
            /// Only this entry and Units carry a Unit or value-list attribute in the first group of
            /// entries; the timer is labelled in minutes ("Min").
            /// </summary>
            [Caption("Power Down Timer")]
            [Unit("Minute", "Min")]
            PowerdownTimer = 5006,
            /// <summary>
            /// The caption list pairs "dBmV" with false and "dBuV" with true, so this setting is
            /// offered as a two-way choice whose stored choice is a boolean, with dBuV as true.
            /// </summary>
            [Caption("Units Of Mesure")]
            [CaptionValueList(new string[] { "dBmV", "dBuV" }, new object[] { false, true })]
            Units = 5007,
            [Caption("Setup Password")]
            SetupPassword = 5008,
            /// <summary>
            /// The Allow entries 5009 to 5021 and AllowUserEdit (5091) carry captions only, with no
            /// value list attached, unlike Units.
            /// </summary>
            [Caption("Allow Channel Table Setup")]
            AllowChanTableSetup = 5009,
            [Caption("Allow Limits Setup")]
            AllowLimitSetup = 5010,
            [Caption("Allow Modem Setup")]
            AllowModemSetup = 5011,
            [Caption("Allow Upstream Setup")]
            AllowUpstreamSetup = 5012,
            [Caption("Allow Leakage Setup")]
            AllowLeakageSetup = 5013,
            [Caption("Allow Return Pilot Setup")]
            AllowRetPilotSetup = 5014,
            [Caption("Allow Realview Setup")]
            AllowRealviewSetup = 5015,
            [Caption("Allow Browser Setup")]
            AllowBrowserSetup = 5016,
            [Caption("Allow Sweep Setup")]
            AllowSweepSetup = 5017,
            [Caption("Allow Analyzer Setup")]
            AllowAnalyzerSetup = 5018,
            [Caption("Allow FCC Setup")]
            AllowFCCSetup = 5019,
            [Caption("Allow Download Setup")]
            AllowDownloadSetup = 5020,
            [Caption("Allow AutoSave Setup")]
            AllowAutoSaveSetup = 5021,
            /// <summary>
            /// The entries from 5022 to 5035 carry captions only, apart from FavoriteMAC, which
            /// adds a MAC format validator.
            /// </summary>
            [Caption("Constellation Samples")]
            ConstellationSamples = 5022,
            [Caption("AutoDiag Samples")]
            AutoDiagSamples = 5023,
            [Caption("Error Display Type")]
            ErrDispType = 5024,
            [Caption("Sev. Error Sec Thres.")]
            SevErrSecThreshold = 5025,
            [Caption("Docsis Mode")]
            DocsisMode = 5026,
            [Caption("PC Emulator")]
            PCEmulator = 5027,
            [Caption("Ping FTP Server")]
            PingFTPServer = 5028,
            [Caption("Ringing Method")]
            RanginMethod = 5029,
            [Caption("User Enter MAC")]
            UserEnterMAC = 5030,
            [Caption("User Select Docsis")]
            UserSelectDocsis = 5031,
            [Caption("User Select UCD")]
            UserSelectUCD = 5032,
            /// <summary>
            /// The MAC validator is attached only here, so other MAC-named entries get no format
            /// check from attributes.
            /// </summary>
            [Caption("Favorite MAC")]
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.MAC)]
            FavoriteMAC = 5033,
            [Caption("Upstream Ping Delay")]
            UpstrmPingDelay = 5034,
            [Caption("Ping Packet Size")]
            PingPacketSize = 5035,
            [Caption("Ping Address")]
            PingAddress = 5036,
            /// <summary>
            /// Entries marked with the IP format validator are checked as IP addresses. Those
            /// entries are ThroughputIP, DownloadServerIP, UploadServerIP, FirmwareUpgradeIP,
            /// RealviewIP, VoIPPingAddress, MOSServerIP, CPEStaticIP and VoIPStaticIP. Other
            /// address-like entries such as PingAddress and the static subnets and gateways carry
            /// no validator.
            /// </summary>
            [Caption("Throughput IP")]
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            ThroughputIP = 5037,
            [Caption("Throughput Tx File Length")]
            ThroughputTxFileLength = 5038,
            [Caption("Throughput Rx File")]
            ThroughputRxFile = 5039,
            [Caption("Throughput User")]
            ThroughputUser = 5040,
            [Caption("Throughput Password")]
            ThroughputPassword = 5041,
            [Caption("Throughput Port")]
            ThroughputPort = 5042,
            /// <summary>
            /// The caption shown here reads as a Throughput Server entry, while code refers to the
            /// member as DownloadServerIP; captions only affect what is displayed.
            /// </summary>
            [Caption("Throughput Server IP")]
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            DownloadServerIP = 5043,
            [Caption("Throughput Server User")]
            DownloadServerUser = 5044,
            [Caption("Throughput Server Password")]
            DownloadServerPassword = 5045,
            [Caption("Download Port")]
            DownloadPort = 5046,
            [Caption("Download Via")]
            DownloadVia = 5047,          
            /// <summary>
            /// Attribute order on a member has no effect in C#, so putting the validator before the
            /// caption here means the same as the reverse order elsewhere.
            /// </summary>
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("Upload Server IP")]
            UploadServerIP = 5048,            
            [Caption("Upload Server User")]
            UploadServerUser = 5049,            
            [Caption("Upload Server Password")]
            UploadServerPassword = 5050,            
            [Caption("Upload Port")]
            UploadPort = 5051,            
            [Caption("Upload Via")]
            UploadVia = 5052,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("Firmware Upgrade IP")]
            FirmwareUpgradeIP = 5053,            
            [Caption("Firmware Upgrade User")]
            FirmwareUpgradeUser = 5054,            
            [Caption("Firmware Upgrade Password")]
            FirmwareUpgradePassword = 5055,            
            [Caption("Firmware Upgrade Port")]
            FirmwareUpgradePort = 5056,            
            [Caption("Firmware Upgrade Via")]
            FirmwareUpgradeVia = 5057,                        
            [Caption("Realview Location")]
            RealviewLocation = 5058,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("Realview IP")]
            RealviewIP = 5059,            
            [Caption("Realview Port")]
            RealviewPort = 5060,            
            /// <summary>
            /// Realview, Upstream and Downstream each have markers M1 to M3, and each marker has a
            /// Frequency, Bandwidth and Detector entry. These 27 entries are numbered consecutively
            /// from 5061 to 5087.
            /// </summary>
            [Caption("Realview M1 Frequency")]
            RealviewM1Frequency = 5061,            
            [Caption("Realview M1 Bandwidth")]
            RealviewM1Bandwidth = 5062,            
            [Caption("Realview M1 Detector")]
            RealviewM1Detector = 5063,            
            [Caption("Realview M2 Frequency")]
            RealviewM2Frequency = 5064,            
            [Caption("Realview M2 Bandwidth")]
            RealviewM2Bandwidth = 5065,            
            [Caption("Realview M2 Detector")]
            RealviewM2Detector = 5066,            
            [Caption("Realview M3 Frequency")]
            RealviewM3Frequency = 5067,            
            [Caption("Realview M3 Bandwidth")]
            RealviewM3Bandwidth = 5068,            
            [Caption("Realview M3 Detector")]
            RealviewM3Detector = 5069,            
            [Caption("Upstream M1 Frequency")]
            UpstreamM1Frequency = 5070,            
            [Caption("Upstream M1 Bandwidth")]
            UpstreamM1Bandwidth = 5071,            
            [Caption("Upstream M1 Detector")]
            UpstreamM1Detector = 5072,            
            /// <summary>
            /// Only the Upstream M2 and M3 frequencies carry the frequency format, the MHz unit and
            /// the HzToMHz attribute. The other marker frequencies, the return pilot frequency and
            /// the sweep start and stop frequencies carry captions only.
            /// </summary>
            [Caption("Upstream M2 Frequency")]
            [Format(FormatAttribute.DefaultFormats.Frequency)]
            [Unit("Megahertz", "MHz")]
            [HzToMHz]
            UpstreamM2Frequency = 5073,            
            [Caption("Upstream M2 Bandwidth")]
            UpstreamM2Bandwidth = 5074,            
            [Caption("Upstream M2 Detector")]
            UpstreamM2Detector = 5075,            
            [Caption("Upstream M3 Frequency")]
            [Format(FormatAttribute.DefaultFormats.Frequency)]
            [Unit("Megahertz", "MHz")]
            [HzToMHz]
            UpstreamM3Frequency = 5076,            
            [Caption("Upstream M3 Bandwidth")]
            UpstreamM3Bandwidth = 5077,            
            [Caption("Upstream M3 Detector")]
            UpstreamM3Detector = 5078,            
            [Caption("Downstream M1 Frequency")]
            DownstreamM1Frequency = 5079,            
            [Caption("Downstream M1 Bandwidth")]
            DownstreamM1Bandwidth = 5080,            
            [Caption("Downstream M1 Detector")]
            DownstreamM1Detector = 5081,            
            [Caption("Downstream M2 Frequency")]
            DownstreamM2Frequency = 5082,            
            [Caption("Downstream M2 Bandwidth")]
            DownstreamM2Bandwidth = 5083,            
            [Caption("Downstream M2 Detetor")]
            DownstreamM2Detector = 5084,            
            [Caption("Downstream M3 Frequency")]
            DownstreamM3Frequency = 5085,            
            [Caption("Downstream M3 Bandwidth")]
            DownstreamM3Bandwidth = 5086,            
            [Caption("Downstream M3 Detector")]
            DownstreamM3Detector = 5087,            
            [Caption("Return Pilot Frequency")]
            ReturnPilotFrequency = 5088,            
            [Caption("Home URL")]
            HomeURL = 5089,            
            [Caption("Favorite URL")]
            FavoriteURL = 5090,            
            [Caption("Allow User Edit")]
            AllowUserEdit = 5091,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("VoIP Ping Address")]
            VoIPPingAddress = 5092,            
            [Caption("VoIP Favorite MAC")]
            VoIPFavoriteMAC = 5093,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("MOS Server IP")]
            MOSServerIP = 5094,            
            [Caption("MOS Server Port")]
            MOSServerPort = 5095,            
            [Caption("MOS Test Duration")]
            MOSTestDuration = 5096,            
            [Caption("Call Test Number")]
            CallTestNumber = 5097,            
            [Caption("Wave File")]
            WaveFile = 5098,            
            /// <summary>
            /// The CPE and VoIP network settings mirror each other: a DHCP flag, a static IP,
            /// subnet and gateway, and a DNS flag. They are numbered 5099 to 5103 for CPE and 5104
            /// to 5108 for VoIP.
            /// </summary>
            [Caption("CPE DHCP Flag")]
            CPEDHCPFlag = 5099,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("CPE Static IP")]
            CPEStaticIP = 5100,                        
            [Caption("CPE Static Subnet")]
            CPEStaticSubnet = 5101,            
            [Caption("CPE Static Gateway")]
            CPEStaticGateway = 5102,            
            [Caption("CPE DNS Flag")]
            CPEDNSFlag = 5103,            
            [Caption("VoIP DHCP Flag")]
            VoIPDHCPFlag = 5104,            
            [FormatValidator(FormatValidatorAttribute.FormatValidatorType.IP)]
            [Caption("VoIP Static IP")]
            VoIPStaticIP = 5105,                                    
            [Caption("VoIP Static Subnet")]
            VoIPStaticSubnet = 5106,            
            [Caption("VoIP Static Gateway")]
            VoIPStaticGateway = 5107,            
            [Caption("VoIP DNS Flag")]
            VoIPDNSFlag = 5108,
            [Caption("USG Frequency")]
            USGFrequency = 5109,
            [Caption("Start Time")]
            StartTime = 5110,
            [Caption("DelayBetweenTest")]
            DelayBetweenTest = 5111,
            [Caption("Number Tests")]
            NumberTests = 5112,
            [Caption("Results File Name")]
            ResultsFileName = 5113,
            /// <summary>
            /// The sweep entries 5114 to 5121 end the enum. A new setting added after SweepScanType
            /// would take the next free number, 5122, unless its number is set explicitly.
            /// </summary>
            [Caption("DS Comm. Pilot Frequency")]
            DSCommPilotFreq = 5114,
            [Caption("Sweep Channel Plan")]
            SwChannelPlan = 5115, 
            [Caption("DS Ref. Sweep Table")]
            DSRefSWPTable = 5116, 
            [Caption("DS Start Frequency")]
            DSStartFreq = 5117,      
            [Caption("DS Stop Frequency")]
            DSStopFreq = 5118,        
            [Caption("US Start Frequency")]
            USStartFreq = 5119,          
            [Caption("US Stop Frequency")]
            USStopFreq = 5120,
            [Caption("Sweep Scan Type")]
            SweepScanType = 5121
        }

        /// <summary>
        /// Leaves the choice of text encoding to the base class; DataValue uses whatever
        /// TextEncoding that yields.
        /// </summary>
        public AvSetup() : base()
        {
            
        }

        /// <summary>
        /// The encoding passed here becomes the TextEncoding that DataValue uses to turn its 60
        /// bytes into text and back.
        /// </summary>
        public AvSetup(Encoding enc)
            : base(enc)
        {

        }

        /// <summary>
        /// Reads the two bytes at offsets 4 and 5 and casts them to SetupType without checking. A
        /// stored number that has no member, for example 6000, comes back as an unnamed enum value
        /// rather than an error.
        /// </summary>
        [ColumnField()]
        public SetupType Type
        {
            get { return (SetupType)DataBlock.GetUInt16(4); }
            // The cast through int to ushort keeps the low 16 bits. Every listed member, from 5000
            // to 5121, fits without loss; for example, SystemName is written as 5000 (0x1388).
            set { DataBlock.SetUInt16(4, (ushort)(int)value); }
        }

        /// <summary>
        /// A single byte at offset 6 is cast to AvType.DataType, so only members with values from 0
        /// to 255 survive a write and read unchanged.
        /// </summary>
        [ColumnDataType()]
        public AvType.DataType DataType
        {
            get { return (AvType.DataType)DataBlock.GetByte(6); }
            set { DataBlock.SetByte(6, (byte)value); }
        }

        /// <summary>
        /// The value occupies 60 bytes starting at offset 7, ending at offset 66. How many
        /// characters fit depends on TextEncoding, since a multibyte encoding uses more than one
        /// byte for some characters.
        /// </summary>
        [ColumnDataValue()]
        public string DataValue
        {
            get { return DataBlock.GetString(7, 60, TextEncoding); }
            set { DataBlock.SetString(7, value, 60, TextEncoding); }
        }

        /// <summary>
        /// Hidden from display; the constant tells code handling mixed records which kind of block
        /// this is.
        /// </summary>
        [Visible(false)]
        public override AvType.BlockType BlockType
        {
            get { return AvType.BlockType.Setup; }
        }

        /// <summary>
        /// Passing TextEncoding keeps the new record's string fields decoded with the same encoding
        /// as this record.
        /// </summary>
        public override AvSystemData CreateNewInstance()
        {
            return new AvSetup(TextEncoding);
        }
    }
}
