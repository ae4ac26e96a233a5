/*
 * Holds one filter setting (a type index, a value string and high and low numbers) and moves it to
 * and from a "Filter" XML element. LoadFromXML finds that element under the node it is given and
 * fills every field, passing 4 and "BYPASS" to the reading helpers as fallback values. WriteToXML
 * writes the same element back, turning FilterType into its text through FilterTypeLookup so that
 * the output can be read again by LoadFromXML.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using ObroTo;
using AvDataFormats;
using ObroTo.Xml;
using ObroTo.Storage;

namespace AvDataFormats
{
	/// <summary>
	/// Description of FilterConfig.
	/// </summary>
	public class AT2500FiltersConfig
	{
		#region enums
		//
		// Filter Types
		//
		static string[] FilterTypeLookup =
		{ 
			"LOW PASS FILTER", 		// 0
			"HIGH PASS FILTER", 		// 1
			"BAND PASS FILTER", 		// 2
			"AUTO FILTER SELECTION",	// 3
			"NO FILTER SELECTED", 		// 4
		};
		/// <summary>
		/// Members keep the order of FilterTypeLookup, so each value equals the index of its text
		/// there.
		/// </summary>
		public enum eFilterTypes
		{
			LOW_PASS		= 0,
			HIGH_PASS,
			BAND_PASS, 
			AUTO_FILTER_SELECTION,
			NO_FILTER_SELECTED,
		}
		#endregion enums
		
		#region local variables
		public int HighValue = 4;
		public int LowValue = 4;
		/// <summary>
		/// The default 4 is NO_FILTER_SELECTED.
		/// </summary>
		public int FilterType = 4;
		public string FilterValue = "BYPASS";	
		#endregion
		
		public AT2500FiltersConfig()
        {
        }
		
		public void LoadFromXML(XmlNode globalstatus)
		{
			XmlNode node = ElneZo.GetNodeRef(globalstatus, "Filter", null);

			HighValue = ElneZo.GetNodePropertyInt32 (node, "HighValue", 4);
			LowValue = ElneZo.GetNodePropertyInt32 (node, "LowValue", 4);
			// The Type attribute text is looked up in FilterTypeLookup and its index is stored,
			// with 4 as the fallback.
			FilterType = (int) ElneZo.GetNodeAttributeStringLookup(node, "Type", FilterTypeLookup, 4L);
			FilterValue = ElneZo.GetNodeAttributeString(node, "Value", "BYPASS");		
		}
		
		/// <summary>
		/// Write Filter to XML
		/// </summary>
		/// <param name="writer">writer</param>
		public void WriteToXML(DalraNixWriter writer)
		{
			// FilterType indexes the lookup array directly, so it must stay within 0 to 4.
			writer.OpenTag("Filter", true, 
				new DalraNixAttribute("Type", FilterTypeLookup[FilterType]),
				new DalraNixAttribute("Value",FilterValue));
			writer.WriteNode ("HighValue", HighValue);
			writer.WriteNode ("LowValue", LowValue);
			writer.CloseTag ();
		}
	}
}
