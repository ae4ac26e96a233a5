using System;
using System.IO;

using System.Xml;
using System.Windows.Forms;

using ObroTo.Xml;

namespace ObroTo
{
	/// <summary>
	/// Settings kept under a single "Settings" root element in an XML file.
	/// </summary>
	public class ApplicationDataFile
	{
		public const string SettingsNodeName = "Settings";
  
		private string mFilePath = "Unknown";

		private XmlDocument mXmlDocument;
		private XmlNode mSettingsRootNode;

		private FileSystemWatcher mFileMonitor;

		public ApplicationDataFile()
		{
		}

		public ApplicationDataFile(string filePath) : this()
		{
			Load(filePath);
		}


		public event System.EventHandler Changed;

		public string FilePath 
		{
			get
			{
				return mFilePath;
			}

			set
			{
				if (FilePath != value)
					Load(value);
			}
		}

		/// <summary>
		/// Saves the previous document first, to the old path, because mFilePath is changed only
		/// after this; a reload of the same path reads the file as it is on disk.
		/// </summary>
		public void Load(string filePath)
		{
			if (mXmlDocument != null && filePath != FilePath)
				Save();

			mXmlDocument = new XmlDocument();
			// A null resolver stops external entities and DTDs from being fetched while loading.
			mXmlDocument.XmlResolver = null;

			try
			{
				mFilePath = filePath;

				// retry file open if write-lock held by another process
				bool fileOpen = false;
				// Retries once a second for as long as opening fails and the file still exists. A
				// permanently unreadable file blocks this call forever. A missing file gives a
				// fresh document.
				while (!fileOpen && File.Exists(FilePath))
				{
					try
					{
						mXmlDocument.Load(FilePath);
						fileOpen = true;
					}
					catch (XmlException)
					{
						throw;
					}
					catch (Exception)
					{
						System.Threading.Thread.Sleep(1000);
					}
				}

				mSettingsRootNode 
					= mXmlDocument.SelectSingleNode(SettingsNodeName);

				if (mSettingsRootNode == null)
				{
					mSettingsRootNode = mXmlDocument.AppendChild(
						mXmlDocument.CreateElement(SettingsNodeName));
				}

				// no need to load a new file watcher if the file is the same as the previous file name (normal save process)
				// ...only reload the file watcher if the name does change...
				if (mFileMonitor != null && filePath != FilePath) 
				{
					mFileMonitor.EnableRaisingEvents = false;
					mFileMonitor.Dispose();
					mFileMonitor = null;
				}
			}
			catch (Exception)
			{
				// corrupted file...
				mXmlDocument.RemoveAll();
				mSettingsRootNode = mXmlDocument.AppendChild(
					mXmlDocument.CreateElement(SettingsNodeName));
					
				mXmlDocument.InsertBefore(mXmlDocument.CreateXmlDeclaration("1.0", null, "yes"), mXmlDocument.DocumentElement);
			}
		}
    
		// Returns the full typename of the type, with an appropriately converted path parameter
		public static string GetTypeXmlPath(Type type)
		{
			string path=string.Empty;
			if (type != null)
			{
				// For example "A.B.C" becomes "A/B/C/".
				path = type.FullName.Replace(".","/")+ @"/";
			}
			return path;
		}
    
		// Returns the full typename of the type, with an appropriately converted path parameter
		public static string GetTypeXmlNodeName(Type type)
		{
			string path=string.Empty;
			if (type != null)
			{
				path = type.FullName.Replace(".","/");
			}
			return path;
		}

		public void Save()
		{			
			Save(FilePath);
		}

		public void Save(string filePath)
		{
			if (mXmlDocument != null)
			{
				try
				{
					mFilePath = filePath;

					// A bare file name gives an empty directory, which needs no creating.
					// All save errors are swallowed, so the file is silently not written.
					string path = Path.GetDirectoryName(FilePath);
					if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
					{
						Directory.CreateDirectory(path);
					}

					mXmlDocument.Save(FilePath);
					
					// A one-second pause after every save, so any caller of Save or Load is
					// blocked for that time.
					System.Threading.Thread.Sleep(1000);
				}
				catch (Exception)
				{
				}
			}
		}

		public void SetObject(string strObjectPath, object obj)
		{
			XmlNode node = ElneZo.GetNodeRef(mSettingsRootNode, strObjectPath, null, false);
			StXmlSerializer.SerializeObject(obj, node);
		}

		public object GetObject(object objectToFill, string strObjectPath)
		{
			object obj = null;
			XmlNode serializationNode = null;

			// The path is an XPath relative to the Settings root. Null is returned when no node
			// matches.
			serializationNode = mSettingsRootNode.SelectSingleNode(strObjectPath);

			if (serializationNode != null)
			{
				obj = StXmlSerializer.DeserializeObject(objectToFill, serializationNode);
			}

			return obj;
		}

		public string GetPropertyString(string PropName,string Default)
		{
			return ElneZo.GetNodePropertyString(mSettingsRootNode, PropName, Default);
		}

		public long GetPropertyLong(string PropName, long Default)
		{
			return ElneZo.GetNodePropertyLong(mSettingsRootNode, PropName, Default);
		}

		public void SetPropertyString(string PropName,string PropValue)
		{
			ElneZo.SetNodePropertyString(mSettingsRootNode, PropName, PropValue);
		}

		public void SetPropertyLong(string PropName, long PropValue)
		{
			ElneZo.SetNodePropertyLong(mSettingsRootNode, PropName, PropValue);
		}

		public int GetPropertyInt(string PropName, int Default)
		{
			return ElneZo.GetNodePropertyInt(mSettingsRootNode, PropName, Default);
		}

		public void SetPropertyInt(string PropName, int PropValue)
		{
			ElneZo.SetNodePropertyInt(mSettingsRootNode, PropName, PropValue);
		}

		#region File notify event handlers
		
		protected virtual void OnChanged(System.EventArgs e)
		{
			// Watching is turned off during the reload so the reload's own save does not raise the
			// event again. mFileMonitor must not be null when this runs.
			mFileMonitor.EnableRaisingEvents = false;

			Load(FilePath);

			mFileMonitor.EnableRaisingEvents = true;

			if (Changed != null)
				Changed(null, e);
		}

		private void mFileMonitor_Changed(object sender, System.IO.FileSystemEventArgs e)
		{
			OnChanged(e);
		}
		#endregion
	}
}
