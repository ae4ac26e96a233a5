using System;
using System.Xml;

namespace RalroRo.Dalbevik
{
	/// <summary>
	/// This class contains static methods for manipulating WorxTEST test result files efficiently.
	/// Currently, only extraction of the file header is supported.
	/// </summary>
	public class TestResultParser
	{
		/// <summary>
		/// Extract the header information from the .wt5 WorxTEST file and 
		/// return the content as a TestResultInfo object.
		/// </summary>
		/// <param name="filename">The full path to a WorxTEST5 result file.</param>
		/// <returns>Returns a TestResultInfo object if successful, or throws an 
		/// exception in case of failures. </returns>
		public static TestResultInfo GetFileHeader(string filename)
        {
            // Turning off the resolver prevents external entities and DTDs in the file from being
            // fetched.
            XmlReader reader  = new XmlTextReader(filename) { XmlResolver = null };
            TestResultInfo result = new TestResultInfo();

            // Moves into the root element so the scan below starts on its children.
            reader.ReadStartElement(); // xml header must be skipped before we can take values.

            // attempt to find the header tag before attempting to read
            while(!reader.EOF && string.Compare(reader.Name, "header", true)!=0)
                reader.Skip();

            // this indicates header was located, start reading values.
            while(!reader.EOF)
            {
                // Reads until the end of the document, not just to the end of header, so a later
                // element with a matching name overwrites a value already taken.
                reader.Read(); // next item
                if (string.Compare(reader.Name, "user", true)==0)
                    result.UserName = reader.ReadString();
                else if (string.Compare(reader.Name, "location", true)==0)
                    result.Location = reader.ReadString();
                else if (string.Compare(reader.Name, "channelPlan", true)==0)
                    /* skip for now */;
                else if (string.Compare(reader.Name, "site", true)==0)
                    result.SiteName = reader.ReadString();
                else if (string.Compare(reader.Name, "guid", true)==0)
                    result.Guid = reader.ReadString();
                else if (string.Compare(reader.Name, "workOrder", true)==0)
                    result.WorkOrder = reader.ReadString();
                else if (string.Compare(reader.Name, "siteAddr", true)==0)
                    result.SiteAddress = reader.ReadString();
                else if (string.Compare(reader.Name, "system", true)==0)
                    result.SystemFile = reader.ReadString();
                else if (string.Compare(reader.Name, "serialNumber", true)==0)
                    result.SerialNumber = reader.ReadString();
                else if (string.Compare(reader.Name, "model", true)==0)
                    /* skip if any */;
                else if (string.Compare(reader.Name, "device", true)==0)
                    result.DeviceType = reader.ReadString();
                else if (string.Compare(reader.Name, "calSite", true)==0)
                    result.CalibrationSite = reader.ReadString();
                else if (string.Compare(reader.Name, "fwVersion", true)==0)
                    result.FirmwareVersion = reader.ReadString();
                else if (string.Compare(reader.Name, "temperature", true)==0)
                {
                    // Temperature holds two child elements, the unit first and then the value; the
                    // value is stored with "F" or "C" appended, so "72" with unit "F..." becomes
                    // "72F".
                    string unit = string.Empty;
                    reader.Read();
                    unit = reader.ReadString();                    
                    reader.Read();
                    result.Temperature = reader.ReadString();
                    if(unit.StartsWith("F")) 
                        result.Temperature += "F"; // temperature
                    else 
                        result.Temperature += "C";
                    // Skips the rest of the temperature element before the loop continues.
                    reader.Skip();
                }
                else if (string.Compare(reader.Name, "calDate", true)==0)
                    result.CalibrationDate = reader.ReadString();
            }

            reader.Close();
            return result;
        }
	}
}
