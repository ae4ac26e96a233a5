using System;
using System.Xml;
using System.Windows.Forms;
using ObroTo.Xml;


namespace ObroTo.Xml
{
	/// <summary>
	/// The <see cref="PgmOptionsPersist"/> class is a wrapper class for handling all objects that are
	/// suitable of being persist into a centerally defined file. Has been designed as a helper class for making
	/// an earlier constraint this way valid for all future applications.
	/// </summary>
	/// <example>Lets take the example of a user that in multiple sessions wants access to the last used, working settings
	/// in an application for ones next startup.</example>
	public class PgmOptionsPersist
	{
		/// <summary>
		/// this is the root dom element name for the file - it is not subject to changes in current version
		/// </summary>
		private const string FileNameROOT = "PREFERENCES";
		/// <summary>
		/// this is the specific root XML XPath node for searching from. It has to stay this way in the future
		/// versions.
		/// </summary>
		private const string FileNameROOTXPATH = "/PREFERENCES/";


		private System.Xml.XmlDocument xmlOptions;
		private System.Xml.XmlNode xmlOptionsRoot;
		private string mFileName;

		/// <summary>
		/// default constructor, nothing special
		/// </summary>
		public PgmOptionsPersist()
		{
		}


		/// <summary>
		/// Gets or sets the filename.
		/// </summary>
		/// <value>the filename is only the suffix an aplication can modify to gain access to it´s own
		/// preferences file. This the user can only specify a suffix and the application itself will provide the
		/// current user path.</value>
		public string FileName
		{
			get { return mFileName; }
			set { mFileName = value; }
		 }

		/// <summary>
		/// Must be called before any getter or setter, because they all work on xmlOptionsRoot.
		/// </summary>
		public void Load()
		{
			xmlOptions = new XmlDocument();
			xmlOptions.XmlResolver = null;
			try
			{
				// The file is placed in the user's local application data folder without its last
				// path segment, so FileName has to begin with a separator or it is glued onto the
				// folder name.
				string root = ObroTo.AvPaths.RemoveLastPathLeg(Application.LocalUserAppDataPath);
				xmlOptions.Load(root + mFileName);
				xmlOptionsRoot = xmlOptions.DocumentElement;
			}
			catch(Exception)
			{
				// If loading fails for any reason, an empty PREFERENCES document is started. A
				// corrupt file is then overwritten on Save.
				xmlOptionsRoot = xmlOptions.AppendChild(xmlOptions.CreateElement(FileNameROOT));
				// The declaration has to come before the root element, so it is inserted ahead of
				// the document element.
				xmlOptions.InsertBefore(xmlOptions.CreateXmlDeclaration("1.0",null,"yes"),xmlOptions.DocumentElement);
			}
		}


		public void Save()
		{
			try
			{
				string root = ObroTo.AvPaths.RemoveLastPathLeg(Application.LocalUserAppDataPath);
				// Save uses the same path as Load and quietly ignores any failure.
				xmlOptions.Save(root + mFileName);
			}
			catch(Exception)
			{
				// independent, when save fails, we don´t care about the app
			}
		}



		public string GetPropertyString(string PropName,string Default)
		{
			return ElneZo.GetNodePropertyString(xmlOptionsRoot,PropName,Default);
		}

		/// <summary>
		/// A generalized mechanism for storing a long integer (System.Int64) on a property of the startup
		/// settings for the application; currently not lesser version of an int32 has introduced. Mechanisms
		/// for lesser versions may be provided as helper methods in teh future though.
		/// </summary>
		/// <param name="PropName">the name of the property</param>
		/// <param name="Default">the default value if it was not found</param>
		/// <returns>the long value found</returns>
		public long GetPropertyLong(string PropName,long Default)
		{
			return ElneZo.GetNodePropertyLong(xmlOptionsRoot,PropName,Default);
		}


		/// <summary>
		/// Generalized String value setter for the file name passed at construction time
		/// </summary>
		/// <param name="PropName">the location of the value inside the XML DOM tree</param>
		/// <param name="PropValue">the value to be assigned to that location - more specific: a node</param>
		public void SetPropertyString(string PropName,string PropValue)
		{
			ElneZo.SetNodePropertyString(xmlOptionsRoot,PropName,PropValue);
		}

		/// <summary>
		/// Generalized Long value setter for the file name passed at construction time
		/// </summary>
		/// <param name="PropName">the location of the value inside the XML DOM tree</param>
		/// <param name="PropValue">the value to be assigned to that location - more specific: a node</param>
		public void SetPropertyLong(string PropName,long PropValue)
		{
			ElneZo.SetNodePropertyLong(xmlOptionsRoot,PropName,PropValue);
		}


		/// <summary>
		/// A generalized mechanism for storing an integer (System.Int32) on a property of the startup
		/// settings for the application; currently not lesser is version of an int32 has introduced. Mechanisms
		/// for lesser versions may be provided as helper methods in teh future though.
		/// </summary>
		/// <param name="PropName">the name of the property</param>
		/// <param name="Default">the default value if it was not found</param>
		/// <returns>the int value found</returns>
		public int GetPropertyInt(string PropName,int Default)
		{
			return ElneZo.GetNodePropertyInt(xmlOptionsRoot,PropName,Default);
		}


		/// <summary>
		/// Generalized Integer value setter for the file name passed at construction time
		/// </summary>
		/// <param name="PropName">the location of the value inside the XML DOM tree</param>
		/// <param name="PropValue">the value to be assigned to that location - more specific: a node</param>
		public void SetPropertyInt(string PropName,int PropValue)
		{
			ElneZo.SetNodePropertyInt(xmlOptionsRoot,PropName,PropValue);
		}
	}
}
