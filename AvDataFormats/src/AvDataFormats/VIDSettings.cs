/*
 * Holds the settings, measurement results and trace of one video measurement, loads them all from
 * an XML record, and hands them out through settings, TSD, CSV and raw-measurement interfaces.
 * LoadFromXML reads GlobalStatus and Status under the settings node and Header and Record beside
 * it. It fills the scalar fields and markers, then fills just one of three trace arrays. Which
 * trace is filled depends on SubMode and WindowsStartX10Flag, and the same two values later choose
 * the trace limits, the raw measurement object and its type, and the CSV layout. TraceInfo must be
 * assigned before Identifier, Time or ChannelName are read, since those dereference it.
 */
namespace AvDataFormats
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Drawing;
	using System.Collections;
	using AvTSDExport;
    using ObroTo.BufferParser;
    using ObroTo.DataStructures;
    using ObroTo.Math;
	using UnitsConversion;
    using ObroTo.Xml;

    /// <summary>
    /// Video measurement settings; binary export is declined, while CSV export and TSD writing are
    /// supported.
    /// </summary>
    public class VIDSettings : AvSettings.IBaseSettings, AvSettings.IBinExportBase, ITSDWriter, AvSettings.IBaseSettingsCSVExporter
	{
		//type definition
		public enum SyncTypes : int
		{
			Unknown = 0,
			e1H = 1,
			e2H = 2,
			e3H = 3
		}
		/// <summary>
		/// Values follow the order of AvgLookup, because LoadFromXML turns the XML text into an
		/// index of that array and casts it to this enum.
		/// </summary>
		public enum AverageTypes : int
		{ 
			NoAverage = 0,
			Average1 = 1,
			Average2 = 2,
			PeakHold = 3,
			UserAverage = 4,
			MinHold = 5
		}
		/// <summary>
		/// Values follow the order of FilterLookup, which LoadFromXML uses to map the XML text to
		/// an index.
		/// </summary>
		public enum FilterTypes : int
		{
			Unknown = 0,
			No_filter = 1,
			Luminance = 2,
			Noise = 3,
			Chrominance = 4
		}
		/// <summary>
		/// Values must stay 0 to 6, since ExportSettingsCSVFile indexes TestSignalLookup with them.
		/// </summary>
		public enum TestSignals : int
		{
			Unknown = 0,
			ntc7 = 1,  // "ntc-7",
			CompositeTX = 2,	// "composite tx (tek)",
			FullLine5Steps = 3,	// "full line 5 steps",
			FullLine10Steps = 4, //  "full line 10 steps",

			FullLineRamp = 5, // "full line ramp",
			SineSquaredPulseAndBar = 6  // "sine squared pulse and bar"
		}
		/// <summary>
		/// Read from the SubModeNbr attribute; 0 selects the waveform traces and 1 the vector scope
		/// points.
		/// </summary>
		private enum SubModes :int
		{
			WaveForm =0,
			VectorScope =1
		}
		/// <summary>
		/// For horizontal markers Position holds the raw XML value, while vertical markers store a
		/// position converted through the trace converter.
		/// </summary>
		public class HorizontalMarkers
		{
			public bool Present;
			public float Position;
		}
		public class VerticalMarkers:HorizontalMarkers
		{
			public double Amplitude;
		}

		//attributes
		private SubModes SubMode;
		/// <summary>
		/// The setter wraps the given array in a new BufferParser; the getter returns that parser's
		/// Data, which starts as a 500-byte buffer.
		/// </summary>
		public byte[] DataBuffer
		{
			get{ return mBuffer.Data;}
			set {
					mBuffer = new BufferParser(value);
			}
		}
		private BufferParser mBuffer = new BufferParser(new byte[500]);

		private short Attenuator;
		private double mCenterFrequency;
		private short ChannelNumber;
		public short VerticalScale;
		public short ReferencePosition; 
		public double VectorGain;    public double VectorRotate;
		public bool ShowGrid;

		public int FieldNumber;
		public int LineNumber;

		public SyncTypes SyncType;
		public AverageTypes AverageType;
		public int AveragingLength;
		public FilterTypes FilterType;

		public bool WindowsStartX10Flag;
		public int WindowsStartX10;
		/// <summary>
		/// Each array has two slots, addressed by marker ID minus one, so only IDs 1 and 2 are
		/// stored.
		/// </summary>
		public HorizontalMarkers[] HMarkers = new HorizontalMarkers[2];
		public VerticalMarkers[] VMarkers = new VerticalMarkers[2];

		public TestSignals TestSignal;

		public bool ChromaActive;
		public bool DiffGainPhaseActive;
		public bool DepthOfModulationActive;
		public bool ModulationLinearityActive;
		public bool SignalToNoiseActive;
		public bool MeasureActive;
		public int DiffGain;          public int DiffPhase; 
		/// <summary>
		/// Loaded from an integer in hundredths of a dB, so 150 becomes 1.5.
		/// </summary>
		public double Gain; // -3db > Gain > 3db   
		public int Delay;
		public int DepthOfModulation;
		public int ModulationLinearity;
		public int SignalToNoise;

		/// <summary>
		/// The position of each string is its TestSignals value; unmatched text falls back to index
		/// 0, "unknown".
		/// </summary>
		public string[] TestSignalLookup = new string[]
		{
			"unknown",
			"ntc-7",
			"composite tx (tek)",
			"full line 5 steps",
			"full line 10 steps",
			"full line ramp",
			"sine squared pulse and bar"
		}; 

		/// <summary>
		/// Used both to parse SynchronisationType and to print the sync type in the settings CSV.
		/// </summary>
		public string[] SyncLookup = new string[]
		{
			"Unknown",
			"1H",
			"2H",
			"3H"
		};
		
		public string[] AvgLookup = new string[] 
		{ 
			"no average",
			"average1",
			"average2",
			"peak hold",
			"user average",
			"min hold"
		};
		public string[] FilterLookup = new string[] 
		{
			"unknown",
			"no_filter",
			"luminance_filter",
			"noise_filter",
			"chrominance_filter"
		};



		/*From programming manual:
			Depending on the Zoom setting, either a classic trace, or a Zoom trace, or a vector scope trace can be available.
			Zoom inactive: For each field line, the minimum and maximum pixel amplitude of all
			Zoom active: the traces of all field lines are available. The data points of all field lines are available.
			Video vector scope: the I-Phase signals of all field lines are available.
		 	For measurements, the traces are horizontally scaled dependent on the line standard setting. For measurements, only video trace is avail-
			able. This trace is available once the video measurements are completed. 
			width:=float(length(trace.amplitude))/float(max(trace.sample_distance))
			For example, for 60/ 525, the width is 65 us.
		
			Video trace sample adr= (Trace sample position - Trace start position)/ trace sample distance
			video obtained trace length = (starting position & # samples)
		*/
		private PointF[] ZoomTrace;
		/// <summary>
		/// Filled only for the plain waveform; at most one of the three trace arrays is non-null
		/// after a load.
		/// </summary>
		private HiLoPoint[] HiLoPoints;
		private PolarCoordinates[] VectorPoints;
		
		/// <summary>
		/// Must be set before Identifier, Time and ChannelName are used, and before LoadFromXML if
		/// the stored channel number should override it.
		/// </summary>
		private AvSettings.ITraceInfo m_TraceInfo;

		//constructor
		public VIDSettings()
		{
			// All four markers exist before any load, so reading them never hits a null entry.
			HMarkers[0] = new HorizontalMarkers();
			HMarkers[1] = new HorizontalMarkers();
			VMarkers[0] = new VerticalMarkers();
			VMarkers[1] = new VerticalMarkers();
		}
		//methods
		#region IBaseSettings Members

		public short Mode
		{
			// Fixed mode number for video.
			get{return 17;}
		}
		#endregion

		#region IBinExportBase Members

		/// <summary>
		/// Both binary export checks return false, and the writers below do nothing.
		/// </summary>
		public bool CanExportToBinFile()
		{
			return false;
		}

		public bool CanExportToQAMBinFile()
		{
			return false;
		}

		public void WriteQAMMeasures(FileStream fs)
		{
		}

		public void WriteAT2000StatusUnion(FileStream fs)
		{
		}

		public void ExporttoXBinFile(FileStream fs)
		{
		}
        #endregion
        /// <summary>
        /// Reads every setting, the measurement results and one trace; SubMode, WindowsStartX10Flag
        /// and SyncType must be set before the converter is built, because GetTraceLimitsRectangle
        /// depends on them.
        /// </summary>
        public void LoadFromXML(XmlNode SettingsNode)
        {
            var globalStatus = SettingsNode.GetNodeRef("GlobalStatus");

            // Missing values fall back to defaults: 0 Hz for frequency and 30 for the attenuator.
            mCenterFrequency = globalStatus.GetNodePropertyDouble("CentralFrequency", 0);
            Attenuator = (short)globalStatus.GetNodePropertyInt("Attenuator", 30);
            var statusNode = SettingsNode.GetNodeRef("Status");

	        ChannelNumber = (short)statusNode.GetNodePropertyInt("ChannelID", 0);

            // The trace info channel is replaced only when TraceInfo is already set and ChannelID
            // is positive.
            if (this.m_TraceInfo != null)
            {
                // set channel number as received from current settings,
                // overriding the information imbedded in the the data file.
                if (this.ChannelNumber > 0)
                    this.m_TraceInfo.Channel = this.ChannelNumber.ToString();
            }


            // Any failure reading SubModeNbr leaves the settings in waveform mode.
            try 
            {
                SubMode = (SubModes)statusNode.GetNodeAttributeLong("SubModeNbr", 0);
            } 
            catch  
            {
                SubMode = SubModes.WaveForm;
            }

            VerticalScale = (short)statusNode.GetNodePropertyInt("VerticalScale", 20);
            ReferencePosition = (short)statusNode.GetNodePropertyInt("ReferencePosition", 0);
            VectorGain = statusNode.GetNodePropertyDouble("VectorGain", 1);
            VectorRotate = statusNode.GetNodePropertyDouble("VectorRotate", 0);
            ShowGrid = statusNode.GetNodePropertyBool("ShowGrid", true);

            FieldNumber = statusNode.GetNodePropertyInt("FieldNbr", 1);
            LineNumber = statusNode.GetNodePropertyInt("LineNbr", 12);

            // Text not found in the lookup tables gives index 0, that is Unknown or NoAverage.
            SyncType = (SyncTypes)statusNode.GetNodePropertyStringLookup("SynchronisationType", this.SyncLookup, 0);
            AverageType = (AverageTypes)statusNode.GetNodePropertyStringLookup("AverageType", this.AvgLookup, 0);
            AveragingLength = statusNode.GetNodePropertyInt("AveragingLength", 1);
            FilterType = (FilterTypes)statusNode.GetNodePropertyStringLookup("FilterType", this.FilterLookup, 0);

            WindowsStartX10Flag = statusNode.GetNodePropertyBool("WindowsStartX10Flag", false);
            WindowsStartX10 = statusNode.GetNodePropertyInt("WindowsStartX10", 0);

            // Marker and trace positions are scaled to the same rectangle that
            // GetTraceLimitsRectangle later reports.
            AT2000TraceConverter tc = new AT2000TraceConverter(GetTraceLimitsRectangle());
            var markers = statusNode.GetNodeRef("Markers");
            // Markers without a Type count as vertical; IDs other than 1 and 2 are skipped, and
            // other types are ignored.
            foreach (XmlNode Marker in ElneZo.SelectNodes(markers, "Marker"))
            {
                switch (Marker.GetNodeAttributeString("Type", "vertical_pos"))
                {
                    case ("vertical_pos"):
                        int Id = (int)Marker.GetNodeAttributeLong("ID", 1);

                        if (Id == 1 || Id == 2)
                        {
                            VMarkers[Id - 1] = new VerticalMarkers();
                            // A vertical marker position is a sample index mapped to an X value by
                            // the converter.
                            VMarkers[Id - 1].Position = tc.GetXFromIndex((ushort)Marker.GetNodePropertyInt("Position", 0));
                            VMarkers[Id - 1].Present = Marker.GetNodePropertyBool("Present", false);
                            VMarkers[Id - 1].Amplitude = Marker.GetNodePropertyDouble("Amplitude", 0);
                        }
                        break;
                    case ("horizontal_pos"):
                        int iD = (int)Marker.GetNodeAttributeLong("ID", 1);

                        if (iD == 1 || iD == 2)
                        {
                            HMarkers[iD - 1] = new HorizontalMarkers();
                            // A horizontal marker position is kept as its raw integer, truncated
                            // to short.
                            HMarkers[iD - 1].Position = (short)Marker.GetNodePropertyInt("Position", 0);
                            HMarkers[iD - 1].Present = Marker.GetNodePropertyBool("Present", false);
                        }
                        break;
                }
            }

            TestSignal = (TestSignals)statusNode.GetNodePropertyStringLookup("TestSignal", this.TestSignalLookup, (int)0);

            // Header and Record are siblings of the settings node, so SettingsNode must have a
            // parent holding them.
            XmlNode header = SettingsNode.ParentNode.GetNodeRef("Header");
            int DocVersion = (int) header.GetNodeAttributeLong("DocVersion", 105);

            // Documents of version 105 or earlier, or with no version, read the Chroma property
            // into DiffGainPhaseActive and the DiffGainPhase property into ChromaActive.
            if ( DocVersion <= 105)
            {
                DiffGainPhaseActive = statusNode.GetNodePropertyBool("Chroma", false);
                ChromaActive = statusNode.GetNodePropertyBool("DiffGainPhase", false);
            }
            else
            {
                ChromaActive = statusNode.GetNodePropertyBool("Chroma", false);
                DiffGainPhaseActive = statusNode.GetNodePropertyBool("DiffGainPhase", false);
            }

            DepthOfModulationActive = statusNode.GetNodePropertyBool("DepthOfModulation", false);
            ModulationLinearityActive = statusNode.GetNodePropertyBool("ModulationLinearity", false);
            SignalToNoiseActive = statusNode.GetNodePropertyBool("SignalToNoise", false);

            XmlNode record = SettingsNode.ParentNode.GetNodeRef("Record");
            XmlNode measure = record.GetNodeRef("Measure");
            // MeasureActive is an attribute of Measure, while the values are child properties.
            MeasureActive = measure.GetNodeAttributeBool("Active", false);
            DiffGain = measure.GetNodePropertyInt("DiffGain", 0);
            DiffPhase = measure.GetNodePropertyInt("DiffPhase", 0);
            Gain = measure.GetNodePropertyInt("Gain", 0)/100.0; //In 100th of dB.
            Delay = measure.GetNodePropertyInt("Delay", 0);
            DepthOfModulation = measure.GetNodePropertyInt("DepthOfModulation", 0);
            ModulationLinearity = measure.GetNodePropertyInt("ModulationLinearity", 0);
            SignalToNoise = measure.GetNodePropertyInt("SignalToNoise", 0);

            // All three traces are cleared first, so after a failed or empty parse the raw
            // measurement getters return null. The trace CSV export then writes only the header.
            HiLoPoints = null;
            VectorPoints = null;
            ZoomTrace = null;

            XmlNode trace = record.GetNodeRef("Trace");
            // Zoomed waveform: one float amplitude per Data node.
            if (SubMode == SubModes.WaveForm && WindowsStartX10Flag)
            {	//case of zoom wavefrom: Floating point
                try
                {
                    // Only 2-byte data is parsed; any other DataSize leaves the trace null.
                    if (trace.GetNodeAttributeLong("DataSize", 0L) == 2) //2=2 bytes
                    {
                        IEnumerable dataPoints = ElneZo.SelectNodes(trace, "Data"); //dataPoints= <data>70</data>
                        int dataPointCount = 0;
                        // Non-null nodes are counted first to size the array, then the node list
                        // is walked a second time.
                        foreach (XmlNode DataPoint in dataPoints) if (DataPoint.IsNotNull()) dataPointCount++;
                        if (dataPointCount > 0)
                        {
                            ZoomTrace = new PointF[dataPointCount];
	
                            int i = 0;
                            foreach (XmlNode DataPoint in dataPoints) 
                            {
                                try
                                {
                                    // i advances only when a point parses, so a bad node is
                                    // skipped, the next point reuses its slot, and unused trailing
                                    // slots keep their default value.
                                    ZoomTrace[i].X = tc.GetXFromIndex((ushort)i); 
                                    ZoomTrace[i].Y = tc.GetYFromAmplitude(ushort.Parse(DataPoint.InnerText));
                                    i ++; //one more data point
                                }
                                catch 
                                {}
                            }
                        }
                    }
                }
                catch
                {}
            }
            else if (SubMode == SubModes.WaveForm)
            {	//case of regular waveform: in struct of ushorts
                try
                {
                    if (trace.GetNodeAttributeLong("DataSize", 0L) == 2) //2=2 bytes
                    {
                        IEnumerable dataPoints = ElneZo.SelectNodes(trace, "Data"); //dataPoints= <data>70</data>
                        int dataPointCount = 0;
                        foreach (XmlNode DataPoint in dataPoints) if (DataPoint.IsNotNull()) dataPointCount++;
                        if (dataPointCount > 0)
                        {
                            HiLoPoints = new HiLoPoint[dataPointCount];
	
                            int i = 0;
                            foreach (XmlNode DataPoint in dataPoints) 
                            {
                                // There is no per-point catch here, so a failure stops the loop
                                // and the entries not yet reached keep their initial values.
                                HiLoPoints[i] = new HiLoPoint();
                                HiLoPoints[i].X = tc.GetXFromIndex((ushort)i);
                                HiLoPoints[i].Min = tc.GetYFromAmplitude((ushort)DataPoint.GetNodePropertyInt("Min", 0));
                                HiLoPoints[i].Max = tc.GetYFromAmplitude((ushort)DataPoint.GetNodePropertyInt("Max", 0));
                                i ++;
                            }
                        }
                    }
                }
                catch
                {}
            }
            else // Vector scope
            {
                try
                {
                    // Vector data is parsed only when DataSize is 4.
                    if (trace.GetNodeAttributeLong("DataSize", 0L) == 4)
                    {
                        IEnumerable dataPoints = ElneZo.SelectNodes(trace, "Data"); //dataPoints= <data>70</data>
                        int dataPointCount = 0;
                        foreach (XmlNode DataPoint in dataPoints) if (DataPoint.IsNotNull()) dataPointCount++;//<data>5.155618e-001</data>

                        // Two nodes make one point, so 8 nodes give 4 points: nodes 0 and 1 set
                        // point 0, nodes 2 and 3 set point 1.
                        dataPointCount /= 2;
                        VectorPoints = new PolarCoordinates[dataPointCount];

                        int i = 0;
                        foreach (XmlNode DataPoint in dataPoints) 
                        {
                            if (i%2 == 0)
                            {
                                VectorPoints[i/2].Amplitude = float.Parse(DataPoint.InnerText);
                                // Points beyond this limit are put at amplitude 0 instead of being
                                // kept.
                                if (VectorPoints[i/2].Amplitude  > 142.86f)//corresponds to double of full amplitude trace (5 IRE)
                                    VectorPoints[i/2].Amplitude = 0;
                            }
                            else 
                                VectorPoints[i/2].Angle = new Angle(float.Parse(DataPoint.InnerText));
                            i ++;
                        }
                    }
                }
                catch
                {}
          }
        }

        /// <summary>
        /// Required by the settings interface; video data is left unchanged.
        /// </summary>
        public void CorrectDataBuffer(ushort[] Buffer)
		{
			//no correction needed for video
		}
		/// <summary>
		/// LoadFromXML overwrites this value with the ChannelID it reads.
		/// </summary>
		public void SetVideoChannelNumber(byte VideoChannelNumber)
		{
			this.ChannelNumber = VideoChannelNumber;
		}

		#region IBaseSettings Members

		public short Attenuation
		{
			get{return this.Attenuator;}
		}

		/// <summary>
		/// Video has no IF offset, so this is always 0.
		/// </summary>
		public short IFOffset
		{
			get{return 0;}
		}
		#endregion

		#region IBaseSettings Members


		public double CenterFrequency
		{
			get{return this.mCenterFrequency;}
		}

		public AvSettings.ITraceInfo TraceInfo
		{
			get { return this.m_TraceInfo; }
			set { this.m_TraceInfo = value; }
		}

		#endregion

		#region ITSDWriter Members

		/// <summary>
		/// Writes Delay, DiffGain and DiffPhase, with "-999" in place of any value whose group flag
		/// is off; MeasureActive is not checked here.
		/// </summary>
		public void WriteToTSD(TSDWriterClass wc, byte PassNumber)
		{

			wc.WriteDataString(this, PassNumber,
				this.ChromaActive ? this.Delay.ToString() : "-999",
				this.DiffGainPhaseActive? this.DiffGain.ToString(): "-999",
				this.DiffGainPhaseActive? this.DiffPhase.ToString(): "-999"
				);
		}

		public string Identifier
		{
			get
			{
				// Throws if TraceInfo has not been set.
				return this.m_TraceInfo.Identifier;
			}
			set
			{
				this.m_TraceInfo.Identifier = value;
			}
		}

		/// <summary>
		/// Only pass 1 has a test ID; every other pass gets null.
		/// </summary>
		public string GetTestId(byte PassNumber)
		{
			if (PassNumber == 1)
				return "COLOR";
			else
				return null;
		}

		public DateTime Time
		{
			get{return this.m_TraceInfo.Time;}
		}

		public string ChannelName
		{
			get
			{
				return this.m_TraceInfo.Channel;
			}
		}
		public double Frequency
		{
			get{return this.CenterFrequency;}
		}

		#endregion

		#region IBaseSettingsCSVExporter Members

		public bool CanExportToCSVFile()
		{
			return true;
		}

		/// <summary>
		/// Writes one quoted name/value row per setting; LinePattern1 adds a third column for the
		/// unit.
		/// </summary>
		public void ExportSettingsCSVFile(StreamWriter sw)
		{
			string LinePattern1 = "\"{0}\",\"{1}\",\"{2}\"";
			string LinePattern2 = "\"{0}\",\"{1}\"";

			sw.WriteLine(string.Format(LinePattern2, "Mode", "Video"));
			// SubMode, AverageType and FilterType print as enum names, while sync type and test
			// signal go through the lookup tables.
			sw.WriteLine(string.Format(LinePattern2, "SubMode", SubMode));
			sw.WriteLine(string.Format(LinePattern2, "ChannelNumber", ChannelNumber));
			sw.WriteLine(string.Format(LinePattern2, "Field Number", FieldNumber)); 
			sw.WriteLine(string.Format(LinePattern2, "Line Number", LineNumber)); 
			sw.WriteLine(string.Format(LinePattern1, "Attenuator", Attenuator, "dB")); 
			// Hz to MHz, so 55250000 is written as 55.25.
			sw.WriteLine(string.Format(LinePattern1, "CenterFrequency", this.mCenterFrequency/(1000*1000), "Mhz"));
			sw.WriteLine(string.Format(LinePattern1, "VerticalScale", VerticalScale, "IRE/Step"));
			sw.WriteLine(string.Format(LinePattern1, "Reference Position", ReferencePosition, "IRE"));
			// With the "#.##" format 0.5 prints as ".5" and 0 prints as an empty string.
			sw.WriteLine(string.Format(LinePattern1, "Vector Gain", VectorGain.ToString("#.##"), "Factor"));
			sw.WriteLine(string.Format(LinePattern1, "Vector Rotate", VectorRotate.ToString("#.##"), "Degrees"));
			// Indexing throws if SyncType lies outside the four table entries.
			sw.WriteLine(string.Format(LinePattern2, "Synchronization", SyncLookup[(int)this.SyncType]));
			sw.WriteLine(string.Format(LinePattern2, "Average Type", AverageType));
			sw.WriteLine(string.Format(LinePattern2, "Average Length", this.AveragingLength)); 
			sw.WriteLine(string.Format(LinePattern2, "Filter Type", FilterType)); 
			sw.WriteLine(string.Format(LinePattern2, "Zoom Active", this.WindowsStartX10Flag? "true":"false")); 
			sw.WriteLine(string.Format(LinePattern2, "Zoom Delay", this.WindowsStartX10));  
			sw.WriteLine(string.Format(LinePattern2, "Test Signal", TestSignalLookup[(int)TestSignal])); 
			sw.WriteLine(string.Format(LinePattern2, "Measurement Done", MeasureActive? "true":"false")); 
			// Measurement rows appear only after a completed measurement, and then only for the
			// groups whose flags are on.
			if (MeasureActive)
			{
				if (ChromaActive)
				{
					sw.WriteLine(string.Format(LinePattern1, "Y/C Gain", Gain, "dB"));
					sw.WriteLine(string.Format(LinePattern1, "Y/C Delay", Delay , "ns"));
				}
				if (DiffGainPhaseActive)
				{
					sw.WriteLine(string.Format(LinePattern1, "Diff. Gain", DiffGain, "%"));
					sw.WriteLine(string.Format(LinePattern1, "Diff. Phase", DiffPhase, "Degrees"));
				}
				if (this.DepthOfModulationActive)
				{
					sw.WriteLine(string.Format(LinePattern1, "Depth of Modulation", DepthOfModulation, "%"));
				}
				if (this.ModulationLinearityActive)
				{
					sw.WriteLine(string.Format(LinePattern1, "Modulation Linearity", ModulationLinearity, "IRE"));
				}
				if (this.SignalToNoiseActive)
				{
					sw.WriteLine(string.Format(LinePattern1, "Video Signal to noise", SignalToNoise, "dB"));
				}
			}
		}

		/// <summary>
		/// Maps a 0 to 1024 amplitude onto a 180-unit span whose top is 120 plus ReferencePosition.
		/// With ReferencePosition 0, 512 gives 0.5 * 180 - 60 = 30, and 1024 gives 120.
		/// </summary>
		public double GetIREFromAmplitude(ushort Amplitude)
		{
			// RefLevel 0 => 512 = 120 IRE 
			double Offset = 120+ReferencePosition; //120 defined in documentation. 
            double Range = 180.0;
			double Origin = Offset - Range;  // Offset is max value of scale
			double Placement = (double)Amplitude/1024; // Horz placement
			double Value = Placement * Range + Origin;
			return Value;
		}
		/// <summary>
		/// Picks the layout with the same SubMode and zoom checks as GetRawMeasurements; when the
		/// trace array is null only the header row is written.
		/// </summary>
		public void ExportTraceToCSVFile(StreamWriter sw)
		{
			if (SubMode == SubModes.VectorScope)
			{
				sw.WriteLine("\"Amplitude\",\"Angle\"");
				for (int i = 0; this.VectorPoints != null && i < this.VectorPoints.Length; i++)
					sw.WriteLine("\"{0}\",\"{1}\"", this.VectorPoints[i].Amplitude, this.VectorPoints[i].Angle.Degrees);
			}
			else if (this.WindowsStartX10Flag)
			{
				sw.WriteLine("\"Position\",\"Amplitude\"");
				for (int i = 0; this.ZoomTrace != null && i < this.ZoomTrace.Length; i++)
					sw.WriteLine("\"{0}\",\"{1}\"", 
						this.ZoomTrace[i].X.ToString("##.##"),
						this.ZoomTrace[i].Y.ToString("##.#")
						);
			}
			else
			{
				sw.WriteLine("\"Position\",\"Min\",\"Max\"");
				for (int i = 0; this.HiLoPoints != null && i < this.HiLoPoints.Length; i++)
					sw.WriteLine("\"{0}\",\"{1}\",\"{2}\"", 
						this.HiLoPoints[i].X.ToString("##.##"),
						this.HiLoPoints[i].Min.ToString("##.#"),
						this.HiLoPoints[i].Max.ToString("##.#")
						);
			}
		}

		/// <summary>
		/// Width of the displayed trace in units of 65 per line: 1H is 65, 2H 130 and 3H 195, and
		/// Unknown also gives 65.
		/// </summary>
		private int GetMaxX()
		{
			// in in us, needs to be converted to x-units.
			switch (this.SyncType)
			{
				case SyncTypes.e1H:
					return 65;
				case SyncTypes.e2H:
					return 130;
				case SyncTypes.e3H:
					return 195;
				default:
					return 65;				
			}
		}

		/// <summary>
		/// The returned rectangle also scales marker and trace positions in LoadFromXML.
		/// </summary>
		public ObroTo.AvRectangleF GetTraceLimitsRectangle()
		{
			switch(this.SubMode)
			{
                case SubModes.VectorScope:
					// Vector scope data uses no limits rectangle, so an empty one is returned.
					return new ObroTo.AvRectangleF();
                case SubModes.WaveForm:
                default:
					if (this.WindowsStartX10Flag)
					{
						// The zoom window is 6.5 units wide and starts at WindowsStartX10/100, so
						// a start of 1250 gives 12.5 to 19. The vertical range is 120 down to -60.
						return new ObroTo.AvRectangleF(this.WindowsStartX10/100F, 120,  6.5F, -120 - 60);

					}
					else
					{
						// Plain waveform spans 0 to GetMaxX across and 120 down to -60, so e2H
						// gives 0 to 130.
						return new ObroTo.AvRectangleF(0, 120, this.GetMaxX(), -120 - 60);
					}
			}
		}

		/// <summary>
		/// Returns the loaded trace as an object: polar points for vector scope, PointF values when
		/// zoomed, HiLo points otherwise; GetRawMeasurementsType tells callers which one to expect.
		/// </summary>
		public object GetRawMeasurements()
		{
			switch(this.SubMode)
			{
                case SubModes.VectorScope:
					return this.VectorPoints;
                case SubModes.WaveForm:
					if (this.WindowsStartX10Flag)
						return this.ZoomTrace;
					else
						return this.HiLoPoints;
                default:
                    // Any SubMode value other than the two defined ones returns null.
                    return null;
            }
 		}

        /// <summary>
        /// Uses the same checks as GetRawMeasurements, so a zoomed waveform is reported as
        /// SpectralTraceTDMA.
        /// </summary>
        public AvSettings.AT2500RawMeasurementsType GetRawMeasurementsType()
        {
            AvSettings.AT2500RawMeasurementsType mMeasurementType; 
			switch (this.SubMode)
			{
				case SubModes.VectorScope:
                    mMeasurementType = AvSettings.AT2500RawMeasurementsType.VideoVectorScope;
					break;
				case SubModes.WaveForm:
				default:
					if (this.WindowsStartX10Flag)
                        mMeasurementType = AvSettings.AT2500RawMeasurementsType.SpectralTraceTDMA;
					else
                        mMeasurementType = AvSettings.AT2500RawMeasurementsType.VideoWaveForm;
					break;
			}
            return mMeasurementType;
        }

		#endregion
		#region IXmlExportable Members

		/// <summary>
		/// Writes nothing; the XML export interface is satisfied with an empty body.
		/// </summary>
		public void WriteToXml(DalraNixWriter writer)
		{
		}

		#endregion
	}
}
