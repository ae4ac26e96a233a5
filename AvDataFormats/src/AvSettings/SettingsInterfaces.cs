using System;
using System.IO;
using System.Xml;

namespace AvSettings
{
	/// <summary>
	/// What a trace viewer needs of the settings of a mode: its number, the trace, its limits in
	/// display units and its description.
	/// </summary>
	public interface IBaseSettings
	{
		short Mode { get; }
		short Attenuation { get; }
		short IFOffset { get; }
		double CenterFrequency { get; }
		ITraceInfo TraceInfo { get; set; }
		void LoadFromXML(XmlNode SettingsNode);
		ObroTo.AvRectangleF GetTraceLimitsRectangle();
		object GetRawMeasurements();
		AT2500RawMeasurementsType GetRawMeasurementsType();
	}

	/// <summary>
	/// Where and when a trace was taken, and with which instrument.
	/// </summary>
	public interface ITraceInfo
	{
		string Identifier { get; set; }
		string Comment { get; }
		DateTime Time { get; }
		string FileName { get; }
		string ModeName { get; }
		int ExternalTemperature { get; }
		string UserName { get; }
		string CompanyName { get; }
		string SerialNumber { get; }
		string FirmwareVersion { get; }
		DateTime CalibrationDate { get; }
		string Channel { get; set; }
	}

	/// <summary>
	/// The kind of data GetRawMeasurements returns: hi/lo points of a video line (3), points of a
	/// trace (8), polar points of a vector scope (9).
	/// </summary>
	public enum AT2500RawMeasurementsType
	{
		VideoWaveForm = 3,
		VideoWaveformAndCrossHair = VideoWaveForm,
		SpectralTraceTDMA = 8,
		VideoVectorScope = 9,
	}

	public interface IBinExportBase
	{
		bool CanExportToBinFile();
		bool CanExportToQAMBinFile();
		void WriteQAMMeasures(FileStream fs);
		void WriteAT2000StatusUnion(FileStream fs);
		void ExporttoXBinFile(FileStream fs);
	}

	public interface IBaseSettingsCSVExporter
	{
		bool CanExportToCSVFile();
		void ExportSettingsCSVFile(StreamWriter sw);
		void ExportTraceToCSVFile(StreamWriter sw);
	}
}
