/*
 * Reads a list of path descriptors from an XML file beside the application and keeps it in a
 * static list shared by every instance. Loading happens once unless a reload is forced, and each
 * lookup then matches descriptors by name. Load failures are only written out, so callers learn of
 * them only through a null list or null lookup results.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections;
namespace ObroTo.Xml
{
	public class AT2500FileType
	{
		/// <summary>
		/// One descriptor per PathDescriptor element; every string starts empty and Enumerable
		/// starts true.
		/// </summary>
		public class PathDescriptor
		{
			private string mName = "";
			private string mDisplayedName = "";
			private string mPath = "";
			private string mFileSet = "";
			private string mVisibility = "";
			private bool mEnumerable = true;
			private string mDescription = "";

			public string
				Name 
				{ 
					get
					{ 
						return mName;
					}
					set
					{ 
						mName = value;
					} 
				}
			public string 
				DisplayedName 
				{ 
					get
					{ 
						return mDisplayedName;
					}
					set
					{
						mDisplayedName = value;
					}
				}
			public string 
				Path 
				{ 
					get
					{ 
						return mPath;
					}
					set
					{
						mPath = value;
					}
				}
			public string 
				FileSet 
				{ 
					get
					{ 
						return mFileSet;
					}
					set
					{
						mFileSet = value;
					}
				}
			public string
				Visibility
				{ 
					get
					{ 
						return mVisibility;
					}
					set
					{
						mVisibility = value;
					}
				}

			public bool Enumerable
			{ 
				get
				{ 
					return mEnumerable;
				}
				set
				{
					mEnumerable = value;
				}
			}

			public string
				Description
			{ 
				get
				{ 
					return mDescription;
				}
				set
				{
					mDescription = value;
				}
			}
			public PathDescriptor()
			{
			}
		}

		/// <summary>
		/// Cache shared by all instances; stays null until a load gets as far as creating the list.
		/// </summary>
		private static ArrayList PathNodes;

		/// <summary>
		/// Full path of the descriptor file, fixed once by the static constructor.
		/// </summary>
		private static string XmlFileType; 

		static AT2500FileType()
		{
			PathNodes = null;
			// The file name is joined to the module's application folder with a hard-coded
			// backslash.
			XmlFileType = ObroTo.AvPaths.GetApplicationPathFromCurrentModule() + "\\xmlfiletype.xml";
		}

		public AT2500FileType()
		{
		}
		
		/// <summary>
		/// Hands out the cached list itself, which is null before any successful load.
		/// </summary>
		public System.Collections.IEnumerable PathDiscriptorNodeList
		{
			get
			{
				return PathNodes;
			}
		}

		/// <summary>
		/// Linear, case-sensitive search where the first match wins and null means no match; it
		/// never loads, so PathNodes must already be filled.
		/// </summary>
		public PathDescriptor this[string Name]
		{
			get
			{
				PathDescriptor result = null;

				foreach(PathDescriptor pDesc in PathNodes)
				{
					if(pDesc.Name == Name)
					{
						result = pDesc;
						break;
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Reads the file only when nothing is cached or LoadFile is true; otherwise it returns at
		/// once.
		/// </summary>
		public static void LoadFromXmlFileType(bool LoadFile)
		{
			try
			{

				if((null == PathNodes) || LoadFile)
				{
					XmlDocument xmlDoc = new XmlDocument();
					// A null resolver keeps the document from fetching external resources such as
					// a DTD.
					xmlDoc.XmlResolver = null;
					xmlDoc.Load(XmlFileType);

					XmlNode docNode = xmlDoc.DocumentElement;

					IEnumerator ienum = ElneZo.SelectNodes(docNode, "PathDescriptor").GetEnumerator();
					// The list is replaced before parsing, so a forced reload drops old entries
					// and a mid-parse failure leaves only those read so far.
					PathNodes = new ArrayList();

					PathDescriptor pathDescr;
					
					while(ienum.MoveNext())
					{
						pathDescr = new PathDescriptor();
						// The type attribute becomes the lookup key; the other fields come from
						// child properties, passing empty string or true as defaults.
						pathDescr.Name = ElneZo.GetNodeAttributeString((XmlNode) ienum.Current, "type", "");
						pathDescr.DisplayedName = ElneZo.GetNodePropertyString((XmlNode) ienum.Current, "DisplayedName", "");
						pathDescr.Path = ElneZo.GetNodePropertyString((XmlNode) ienum.Current, "Path", "");
						pathDescr.Enumerable = ElneZo.GetNodePropertyBool((XmlNode) ienum.Current, "Enumerable", true);
						pathDescr.FileSet =ElneZo.GetNodePropertyString((XmlNode) ienum.Current, "FileSet", "");
						pathDescr.Visibility =ElneZo.GetNodePropertyString((XmlNode) ienum.Current, "Visibility", "");
						PathNodes.Add(pathDescr);
					}
				}
			}
			catch(System.Exception e)
			{
				// Any failure, a missing file included, is only written out; the caller gets no
				// exception and the cache keeps whatever state it reached.
				LanneTro.WriteLine(e.Message);
			}
		}

		public static void LoadFromXmlFileType()
		{
			LoadFromXmlFileType(false);
		}

		/// <summary>
		/// Loads on first use, then searches like the indexer; returns null when no list was
		/// created or no Name matches.
		/// </summary>
		public static PathDescriptor GetPathDescriptor(string Name)
		{
			PathDescriptor result = null;

			LoadFromXmlFileType();

			if(null == PathNodes)
				return result;

			foreach(PathDescriptor pDesc in PathNodes)
			{
				if(pDesc.Name == Name)
				{
					result = pDesc;
					break;
				}
			}

			return result;
		}
	}
}
