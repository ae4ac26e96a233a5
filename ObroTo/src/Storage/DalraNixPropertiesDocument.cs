using System;
using System.Xml;

namespace ObroTo.Storage
{
	/// <summary>
	/// Helper type structure used by other classes to properly map a set of de values types being considered
	/// in a given settings schema.
	/// Is mainly used by <see cref="ObroTo.Storage.DalraNixPropertiesDocument"/> in case of managing of
	/// saved configs.
	/// </summary>
	public class DALRANIX_PROPERTY_T
	{
		/// <summary>
		/// The Property/Value name
		/// </summary>
		public string sName;
		/// <summary>
		/// The Value this property has in a given context
		/// </summary>
		public string sValue;

		/// <summary>
		/// sets only the name of the property
		/// </summary>
		/// <param name="sN">the name to set</param>
		public DALRANIX_PROPERTY_T(string sN)
		{
			this.sName = sN;
		}

		/// <summary>
		/// Creates a property with the name and value given
		/// </summary>
		/// <param name="sN">the name for the property</param>
		/// <param name="sV">the value for this property</param>
		public DALRANIX_PROPERTY_T(string sN,string sV)
		{
			this.sName = sN;
			this.sValue = sV;
		}
		/// <summary>
		/// The integer is stored as text, so later reads through the int operator have to parse it
		/// again.
		/// </summary>
		public DALRANIX_PROPERTY_T(string sN,int sV)
		{
			this.sName = sN;
			this.sValue = sV.ToString();
		}


		/// <summary>
		/// assigns the value of a name to the property
		/// </summary>
		/// <param name="sV">string or value castable to a string (all primitives)</param>
		public void Set(string sV)
		{
			this.sValue = sV;
		}

		/// <summary>
		/// assigns the value of a name to the property
		/// </summary>
		/// <param name="sV">string or value castable to a string (all primitives)</param>
		public void Set(int sV)
		{
			this.sValue = sV.ToString();
		}

		/// <summary>
		/// Converts this property to it's int value (if possible)
		/// </summary>
		/// <param name="t">the property object</param>
		/// <returns>its property value as an int</returns>
		public static implicit operator int (DALRANIX_PROPERTY_T t)
		{
			// int.Parse throws on a null or non-numeric value, for example a property that was
			// created with only a name.
			return int.Parse(t.sValue);
		}

		/// <summary>
		/// Converts this property to it's string value (if possible)
		/// </summary>
		/// <param name="t">the property object</param>
		/// <returns>its property value as a string</returns>
		public static implicit operator string (DALRANIX_PROPERTY_T t)
		{
			return t.sValue;
		}
	}


	/// <summary>
	/// This class is a dedicated, inherited <see cref="System.Xml.XmlDocument"/> class for saving/loading of options/settings.
	///
	/// Usage: initialze instance with initial setting set
	///
	/// Save setting to file: modify the setting values in the mapped property array,
	/// then call the write properties method.
	/// <example><code>
	/// DalraNixPropertiesDocument doc = new DalraNixPropertiesDocument("SettingsFileName.avp", ref properties);
	/// doc.WriteProperties();
	/// </code></example>
	/// </summary>
	/// <example>
	/// Reading back a setting: call LoadProperties and read the values from the mapped property array.
	/// </example>
	public class DalraNixPropertiesDocument :	XmlDocument
	{
		/// <summary>
		/// This prefixed name only matches the root element that GetActiveDocument creates, which
		/// declares the av prefix.
		/// </summary>
		private const string NAME_OPTIONS_SET = "av:OPTIONSET";

		/// <summary>
		/// Represents the celled exception thrown when the schema of a given configuration node is invalid
		/// </summary>
		public sealed class AvInvalidSchema : Exception { public AvInvalidSchema(string sMsg) : base(sMsg) { }}

		private string msSetName;

		/// <summary>
		/// The caller's array is held by reference, so LoadProperties writes its values straight
		/// into the caller's property objects.
		/// </summary>
		private DALRANIX_PROPERTY_T[] mtPropertyMapping;



		/// <summary>
		/// Construction of an inherited XmlDocument class to be used as a means to save/load options to/from file
		/// </summary>
		/// <param name="sSetName">the filename to be read from/written to - if no file exists, an invalid XML error results
		/// when trying to load a saved schema, otherwise an empty file/schema is created</param>
		/// <param name="rtPropertyMapping">a principle array of property mappings of the saved and loadable properties</param>
		public DalraNixPropertiesDocument(string sSetName, ref DALRANIX_PROPERTY_T[] rtPropertyMapping)
		{
			msSetName = sSetName;
			MapProperties(ref rtPropertyMapping);
		}


		/// <summary>
		/// Helper method to assign a single property mapping into the document.
		/// This will have to be exchanged in case o trickier schemas than the properties in the <see cref="DALRANIX_PROPERTY_T"/> array
		/// is not suitable for.
		/// </summary>
		/// <param name="rtPropertyMapping">the property list to be mapped into a configuration file</param>
		public void MapProperties(ref DALRANIX_PROPERTY_T[] rtPropertyMapping)
		{
			mtPropertyMapping = rtPropertyMapping;
		}



		/// <summary>
		/// Client method to read old XML stored properties and load them into the specified mapping array
		/// </summary>
		public void LoadProperties()			// raises exception AvInvalidSchema()
		{
			DALRANIX_PROPERTY_T prop;
			XmlDocument xmlOptDoc = GetActiveDocument();
			// A file that cannot be read is replaced by an empty template, so a missing file still
			// finds this root and no exception is thrown for it.
			XmlNode pOptNode = xmlOptDoc[NAME_OPTIONS_SET];
			if(pOptNode == null)				// the root node of the settings tree not found?
			{
				throw new AvInvalidSchema("Root [av:OPTIONSET] not found in existing XML file");
			}
			XmlNode nd, opt;
			for(int i = 0; i < mtPropertyMapping.Length; i++)
			{
				prop = mtPropertyMapping[i];
				try
				{
					// Properties that have no stored element keep their current value.
					nd = pOptNode[prop.sName];		
					if(nd != null)       
					{
						// Only an attribute named "value" is read; the element's text content is
						// ignored.
						opt = nd.Attributes["value"];	// is always the first attribute in our case
						if(opt != null)
						{
							prop.sValue = opt.InnerText;
						}
					}
				}
				catch(XmlException){}
			}
		}



		/// <summary>
		/// Client method to write properties into standard av form/array mapping. (That mapping can be used both for this as well as
		/// for UI purposes - it's the idea anyway)
		/// </summary>
		public void WriteProperties()
		{
			DALRANIX_PROPERTY_T prop;
			XmlDocument xmlOptDoc = GetActiveDocument();
			// pOptNode is not checked for null; a file that loads but has a different root makes
			// AppendChild below throw.
			XmlNode pOptNode = xmlOptDoc[NAME_OPTIONS_SET];

			XmlNode nd, opt;
			for(int i = 0; i < mtPropertyMapping.Length; i++)
			{
				prop = mtPropertyMapping[i];
				// The node is created with an empty namespace, so each property element is written
				// without a prefix.
				nd = xmlOptDoc.CreateNode(XmlNodeType.Element, prop.sName, "");
				opt = xmlOptDoc.CreateNode(XmlNodeType.Attribute, "value", "");
				opt.InnerText = prop.sValue;
				nd.Attributes.SetNamedItem(opt);
				try
				{
					// An element with the same name is replaced, so each property appears only
					// once. If there is no match, RemoveChild(null) throws, and that is ignored.
					XmlNode child = pOptNode[prop.sName];
					pOptNode.RemoveChild(child);
				}
				catch(Exception)
				{}

				pOptNode.AppendChild(nd);
			}
			// The file is reloaded on every write, so it always ends up in sync with the whole
			// mapping array.
			UpdateActiveDocument(xmlOptDoc);
		}


		private XmlDocument GetActiveDocument()
		{
			XmlDocument xmlOptDoc = new XmlDocument();
			// With no resolver, external DTDs and entities in the file are not fetched.
			xmlOptDoc.XmlResolver = null;
			try
			{
				xmlOptDoc.Load(msSetName);
			}
			catch(Exception)
			{
				// A missing or malformed file is treated as empty settings. A malformed file is
				// then overwritten on the next WriteProperties.
				xmlOptDoc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\" ?><av:OPTIONSET xmlns:av=\"www.vendor.example/windows/obroto\"></av:OPTIONSET>");
			}
			return xmlOptDoc;
		}

		private void UpdateActiveDocument(XmlDocument xmlOptDoc)
		{
			xmlOptDoc.Save(msSetName);
		}

	}
}
