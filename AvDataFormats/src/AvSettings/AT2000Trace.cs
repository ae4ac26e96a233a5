using System;
using System.IO;
using System.Xml;
using ObroTo.Xml;

namespace AvSettings
{
	/// <summary>
	/// An AT2000 test result file: a root element holding Header (DocVersion and the attributes
	/// that describe the trace), Settings and Record. The mode is the test tag of the file name,
	/// as the test result viewer reads it ("run1.VID.xml"); its settings load the Settings node.
	/// Only video results (VID) can be shown.
	/// </summary>
	public class AT2000Trace : ITraceInfo
	{
		public IBaseSettings settings;
		readonly string mFileName;
		readonly XmlNode mHeader;
		string mIdentifier;
		string mChannel;

		public AT2000Trace(string fileName)
		{
			mFileName = fileName;
			XmlDocument document = new XmlDocument();
			try
			{
				document.Load(fileName);
			}
			catch (XmlException e)
			{
				throw new AT2500XMLException(e.Message, e);
			}
			XmlNode root = document.DocumentElement;
			mHeader = root.GetNodeRef("Header");
			mIdentifier = mHeader.GetNodeAttributeString("Identifier", string.Empty);
			mChannel = mHeader.GetNodeAttributeString("Channel", string.Empty);

			string[] parts = Path.GetFileNameWithoutExtension(fileName).Split('.');
			string tag = parts.Length > 1 ? parts[parts.Length - 1].Split('[')[0].ToLower() : string.Empty;
			if (tag != "vid")
				throw new AT2500XMLException("The file holds no video test result.");
			settings = new AvDataFormats.VIDSettings();
			settings.TraceInfo = this;
			settings.LoadFromXML(root.GetNodeRef("Settings"));
		}

		public string FileName { get { return mFileName; } }

		/// <summary>
		/// The settings, then the trace.
		/// </summary>
		public void ExportToCSVFile(string path)
		{
			IBaseSettingsCSVExporter exporter = (IBaseSettingsCSVExporter)settings;
			using (StreamWriter writer = new StreamWriter(path))
			{
				exporter.ExportSettingsCSVFile(writer);
				exporter.ExportTraceToCSVFile(writer);
			}
		}

		#region ITraceInfo
		public string Identifier { get { return mIdentifier; } set { mIdentifier = value; } }
		public string Channel { get { return mChannel; } set { mChannel = value; } }
		public string Comment { get { return Attribute("Comment"); } }
		public DateTime Time { get { return Date("Time"); } }
		public string ModeName { get { return "Video"; } }
		public int ExternalTemperature { get { return (int)mHeader.GetNodeAttributeLong("Temperature", 0); } }
		public string UserName { get { return Attribute("User"); } }
		public string CompanyName { get { return Attribute("Company"); } }
		public string SerialNumber { get { return Attribute("SerialNumber"); } }
		public string FirmwareVersion { get { return Attribute("FirmwareVersion"); } }
		public DateTime CalibrationDate { get { return Date("CalibrationDate"); } }

		string Attribute(string name)
		{
			return mHeader.GetNodeAttributeString(name, string.Empty);
		}

		DateTime Date(string name)
		{
			DateTime date;
			DateTime.TryParse(Attribute(name), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date);
			return date;
		}
		#endregion
	}
}
