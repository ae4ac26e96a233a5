using System;
using System.Collections;
using System.Xml;

namespace ObroTo.Storage
{
	/// <summary>
	/// Describes the layout of a binary block as read from an XML definition.
	/// </summary>
	public class BinaryBlockFormat
	{
		private string mstrName = "";
		private ushort muiType;
		private BlockMorphologies meMorphology;
		private BinaryBlockProperty[] mProperties;
		private string mstrReferenceFieldName;

		private XmlConvertInfo mXmlConvert;

		public BinaryBlockFormat()
		{
		}


		public static BinaryBlockFormat CreateFromNode(XmlNode node)
		{
			BinaryBlockFormat fmt=null;
			if(node!=null && node.Name=="Block")
			{
				fmt = new BinaryBlockFormat();
				fmt.mstrName = ObroTo.Xml.ElneZo.GetNodeAttributeString(node,"Name","");
				// The Type attribute is cast to ushort, so values above 65535 wrap around.
				fmt.muiType = (ushort)ObroTo.Xml.ElneZo.GetNodeAttributeLong(node,"Type",0);
				// Morphology defaults to Normal when the attribute is missing.
				fmt.meMorphology = (BlockMorphologies)ObroTo.EnumUtil.Parse(typeof(BlockMorphologies),ObroTo.Xml.ElneZo.GetNodeAttributeString(node,"Morphology",BlockMorphologies.Normal.ToString()));

				
				switch(fmt.meMorphology)
				{
					case BlockMorphologies.Container:
						// Only Container and Composite blocks carry a reference field name; for
						// other kinds it stays null.
						fmt.mstrReferenceFieldName = ObroTo.Xml.ElneZo.GetNodePropertyString(node,"ChildCountRef","");
						break;
					case BlockMorphologies.Composite:
						fmt.mstrReferenceFieldName = ObroTo.Xml.ElneZo.GetNodePropertyString(node,"SecondPartTypeRef","");
						break;
				}



				System.Collections.IEnumerable ie = ObroTo.Xml.ElneZo.SelectNodes(node,"child::Property");
				System.Collections.ArrayList al = new ArrayList();
				BinaryBlockProperty blkProp;
				foreach(XmlNode n in ie)
				{
					// Non-Property child nodes produce null and are skipped.
					blkProp = BinaryBlockProperty.CreateFromNode(n);
					if(blkProp!=null)
					{
						al.Add(blkProp);
					}
				}

				fmt.mProperties = new BinaryBlockProperty[al.Count];
				for(int i=0;i<al.Count;i++)
				{
					fmt.mProperties[i]=(BinaryBlockProperty)al[i];
				}

				fmt.mXmlConvert = XmlConvertInfo.LoadFromParentNode(node);
			}
			return fmt;
		}

		public BlockMorphologies Morphology
		{
			get	{ return meMorphology;	}
		}

		public string ReferenceFieldName
		{
			get	{ return mstrReferenceFieldName; }
		}

		public string Name
		{
			get	{ return mstrName; }
		}

		public override string ToString()
		{
			return Name;
		}

		public ushort Type
		{
			get	{ return muiType; }
		}

		public BinaryBlockProperty[] Properties
		{
			get	{ return mProperties; }
		}

		public XmlConvertInfo XmlInfo
		{
			get { return mXmlConvert; }
		}

		/// <summary>
		/// Returns null when the block is null or of a different type. Properties that throw
		/// ApplicationException are left out of the table.
		/// </summary>
		public Hashtable GetBlockProperties(Block block)
		{
			Hashtable ht = null;
			if(block!=null && block.Type==Type)
			{
				ht = new Hashtable();
				foreach(BinaryBlockProperty prop in Properties)
				{
					try
					{
						// Hashtable.Add throws ArgumentException on a duplicate property name, and
						// that exception is not caught.
						ht.Add(prop.Name,prop.GetValue(block));
					}
					catch(ApplicationException)
					{
						// this catch is set to handle major version updates of a block file format definition
						// that means if newer definition files as to which block file it was initially parsed can happen
					}
				}
			}
			return ht;
		}

		public XmlNode AppendBlockToXml(XmlNode parentNode,Block block)
		{
			XmlNode ret=null;
			// block is used before any null check, so a null block throws here.
			if(Type==block.Type && XmlInfo!=null && parentNode!=null)
			{
				ret=XmlInfo.AppendToNode(parentNode);
				if(ret!=null)
				{
					foreach(BinaryBlockProperty prop in Properties)
					{
						if(prop.XmlInfo!=null)
						{
							prop.XmlInfo.AppendToNode(ret,prop.GetValueAsString(block));
						}
					}
					if(Morphology==BlockMorphologies.Container)
					{
						// Child blocks are written using their own definitions, recursively.
						// Children with no definition are skipped.
						Block[] childs = block.Childs;
						foreach(Block b in childs)
						{
							BinaryBlockFormat def = b.Definition;
							if(def!=null)
							{
								def.AppendBlockToXml(ret,b);
							}
						}
					}
					else if(Morphology==BlockMorphologies.Composite)
					{
						Block complementary = block.ComplementaryBlock;
						if(complementary!=null && complementary.Definition!=null)
						{
							// same as above
							foreach(BinaryBlockProperty prop in complementary.Definition.Properties)
							{
								if(prop.XmlInfo!=null)
								{
									prop.XmlInfo.AppendToNode(ret,prop.GetValueAsString(complementary));
								}
							}
						}
					}
				}
			}
			return ret;
		}

		public object GetBlockPropertyValue(string strPropertyName,Block block)
		{
			object r = null;
			if(block!=null && block.Type==Type)
			{
				foreach(BinaryBlockProperty prop in Properties)
				{
					if(prop.Name==strPropertyName)
					{
						r = prop.GetValue(block);
						break;
					}
				}
			}
			return r;
		}
	}

	/// <summary>
	/// Describes a single property of a binary block.
	/// </summary>
	public class BinaryBlockProperty
	{
		private string mstrName="";
		private string mstrType="";
		private int miOffset;
		private int miSize;
		private FormatDescriptor[] mFormats;
		private XmlConvertInfo mXmlConvert;
		private Hashtable mEnumMatch;

		public BinaryBlockProperty()
		{
		}

		public static BinaryBlockProperty CreateFromNode(XmlNode node)
		{
			BinaryBlockProperty prop=null;
			if(node!=null && node.Name=="Property")
			{
				prop = new BinaryBlockProperty();
				prop.mstrName = ObroTo.Xml.ElneZo.GetNodeAttributeString(node,"Name","");
				prop.mstrType = ObroTo.Xml.ElneZo.GetNodeAttributeString(node,"Type","");
				// Offset and Size default to 0 when their attributes are missing.
				prop.miOffset = (int)ObroTo.Xml.ElneZo.GetNodeAttributeLong(node,"Offset",0);
				prop.miSize = (int)ObroTo.Xml.ElneZo.GetNodeAttributeLong(node,"Size",0);
				System.Collections.IEnumerable ie = ObroTo.Xml.ElneZo.SelectNodes(node,"child::Format");
				System.Collections.ArrayList al = new ArrayList();
				FormatDescriptor fmt;
				foreach(XmlNode n in ie)
				{
					fmt = FormatDescriptor.CreateFromNode(n);
					// CreateFromNode returns null unless the node is named FormatDescriptor;
					// such null entries are skipped.
					if(fmt!=null)
					{
						al.Add(fmt);
					}
				}

				prop.mFormats = new FormatDescriptor[al.Count];
				for(int i=0;i<al.Count;i++)
				{
					prop.mFormats[i]=(FormatDescriptor)al[i];
				}
				prop.mXmlConvert = XmlConvertInfo.LoadFromParentNode(node);

				XmlNode nE = ObroTo.Xml.ElneZo.SelectSingleNode(node,"child::Enum");
				if(nE!=null)
				{
					prop.mEnumMatch = new Hashtable();
					System.Collections.IEnumerable ieE = ObroTo.Xml.ElneZo.SelectNodes(nE,"child::Value");
					foreach(XmlNode n in ieE)
					{
						try
						{
							// The Name text is passed through a text node and its Value is read
							// back.
							string vname = node.OwnerDocument.CreateTextNode(n.Attributes["Name"].InnerText).Value;
							// Entries with a non-numeric value, a missing Name, or a duplicate
							// number are skipped quietly.
							prop.mEnumMatch.Add(int.Parse(n.InnerText),vname);
						}
						catch(Exception )
						{}
					}
				}
			}
			return prop;
		}

		public int Offset
		{
			get { return miOffset; }
		}

		public int Size
		{
			get { return miSize; }
		}

		public string Type
		{
			get { return mstrType; }
		}

		public string Name
		{
			get { return mstrName; }
		}

		public XmlConvertInfo XmlInfo
		{
			get { return mXmlConvert; }
		}

		public bool IsEnum
		{
			get { return mEnumMatch!=null; }
		}

		public FormatDescriptor StorageFormat
		{
			get
			{
				FormatDescriptor fmt=null;
				if(mFormats!=null)
				{
					foreach(FormatDescriptor f in mFormats)
					{
						// The first format named "Storage" is used; null if there is none.
						if(f.Name=="Storage")
						{
							fmt=f;
							break;
						}
					}
				}
				return fmt;
			}
		}

		public FormatDescriptor DisplayFormat
		{
			get
			{
				FormatDescriptor fmt=null;
				if(mFormats!=null)
				{
					foreach(FormatDescriptor f in mFormats)
					{
						if(f.Name=="Display")
						{
							fmt=f;
							break;
						}
					}
				}
				return fmt;
			}
		}

		public string GetValueAsString(Block block)
		{
			string r = "";
			if(block!=null)
			{
				object o = GetValue(block);
				if(o!=null)
				{
					if(IsEnum)
					{
						// An enum value with no matching name gives an empty string.
						int val = int.Parse(o.ToString());
						if(mEnumMatch.ContainsKey(val))
						{
							r = (string)mEnumMatch[val];
						}
					}
					else
					{
						r = o.ToString();
					}
				}
			}
			return r;
		}

		/// <summary>
		/// Byte width of each scalar type; unknown types give 0, and GetValueArray turns those into
		/// an empty result.
		/// </summary>
		public static ushort GetTypeSize(string strType)
		{
			ushort r = 0;
			switch(strType.ToLower())
			{
				case "uint16": r= 2; break;
				case "uint32": r= 4; break;
				case "uint64": r= 8; break;
				case "int16": r= 2; break;
				case "int32": r= 4; break;
				case "int64": r= 8; break;
				case "byte": r= 1; break;
				case "char": r= 1; break;
				case "boolean": r= 1; break;
				case "double": r= 8; break;
			}
			return r;
		}
		public object GetValue(Block block)
		{
			object ret = null;
			string t = Type;
			// Array types are read by GetValueArray, which strips the "[]" itself.
			if(t.EndsWith("[]"))
			{
				t = t.Replace("[]","");
				ret = GetValueArray(block);
			}
			else
			{
				// Unknown type names, and char outside arrays, give null.
				switch(t.ToLower())
				{
					case "string":
						ret = block.GetString(Offset,Size);
						break;
					case "uint16":
						ret = block.GetUInt16(Offset);
						break;
					case "uint32":
						ret = block.GetUInt32(Offset);
						break;
					case "uint64":
						ret = block.GetUInt64(Offset);
						break;
					case "int16":
						ret = block.GetInt16(Offset);
						break;
					case "int32":
						ret = block.GetInt32(Offset);
						break;
					case "int64":
						ret = block.GetInt64(Offset);
						break;
					case "byte":
						ret = block.GetByte(Offset);
						break;
					case "boolean":
						ret = block.GetBool(Offset);
						break;
					case "double":
						ret = block.GetDouble(Offset);
						break;
				}
			}
			return ret;
		}

		private object GetValueArray(Block block)
		{
			object ret = null;
			ushort nr=0;
			string t = Type.Replace("[]","");
			ushort mySize = GetTypeSize(t);
			if(mySize>0)
			{
				// The element count is Size divided by the element width, rounded down. For
				// example, a Size of 10 for int32[] gives 2 elements.
				nr = (ushort)((Size/mySize));
			}

			// When the count is 0 the loop never runs, so null is returned instead of an empty
			// array.
			for(ushort i=0;i<nr;i++)
			{
				// The offset is cast to ushort, so positions past 65535 wrap around.
				ushort curOff = (ushort)(Offset+i*mySize);
				switch(t.ToLower())
				{
					case "uint16":
						if(i==0)
						{
							// The array is created on the first pass, so its element type matches
							// the case that is being read.
							ret = new ushort[nr];
						}
						((ushort[])ret)[i]=block.GetUInt16(curOff);
						break;
					case "uint32":
						if(i==0)
						{
							ret = new uint[nr];
						}
						((uint[])ret)[i]=block.GetUInt32(curOff);
						break;
					case "uint64":
						if(i==0)
						{
							ret = new ulong[nr];
						}
						((ulong[])ret)[i]=block.GetUInt64(curOff);
						break;
					case "int16":
						if(i==0)
						{
							ret = new short[nr];
						}
						((short[])ret)[i]=block.GetInt16(curOff);
						break;
					case "int32":
						if(i==0)
						{
							ret = new int[nr];
						}
						((int[])ret)[i]=block.GetInt32(curOff);
						break;
					case "int64":
						if(i==0)
						{
							ret = new long[nr];
						}
						((long[])ret)[i]=block.GetInt64(curOff);
						break;
					case "byte":
						if(i==0)
						{
							ret = new byte[nr];
						}
						((byte[])ret)[i]=block.GetByte(curOff);
						break;
					case "boolean":
						if(i==0)
						{
							ret = new bool[nr];
						}
						((bool[])ret)[i]=block.GetBool(curOff);
						break;
					case "char":
						if(i==0)
						{
							ret = new char[nr];
						}
						((char[])ret)[i]=(char)block.GetByte(curOff);
						break;
					case "double":
						if(i==0)
						{
							ret = new double[nr];
						}
						((double[])ret)[i]=block.GetDouble(curOff);
						break;
				}
			}
			return ret;
		}
	}

	/// <summary>
	/// Class to store format descriptor objects.
	/// </summary>
	/// <remarks>This class contains informations about unit and a scale factor
	/// that is needed for converting a value from or to a block file</remarks>
	public class FormatDescriptor
	{
		/// <summary>Class private member for storing the name of the format</summary>
		private string mstrName="";
		/// <summary>Class private member for storing the divider</summary>
		private int miDivider=1;
		/// <summary>Class private member to store short unit string</summary>
		private string mstrShortUnit="";
		/// <summary>Class private member to store the long unit string</summary>
		private string mstrLongUnit="";
		/// <summary>Class private member to store the number of decimal places  that belong to this format</summary>
		private int miDecimals=0;

		/// <summary>Constructor for class FormatDescriptor</summary>
		public FormatDescriptor()
		{
		}

		/// <summary>
		/// Implements ToString
		/// </summary>
		/// <returns>Name property value</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Public property for getting the name of the format.
		/// </summary>
		public string Name
		{
			get	{ return mstrName; }
		}

		/// <summary>
		/// Public property for getting the short unit name.
		/// </summary>
		public string ShortUnit
		{
			get	{ return mstrShortUnit; }
		}

		/// <summary>
		/// Public property for getting the long unit name
		/// </summary>
		public string LongUnit
		{
			get	{ return mstrLongUnit; }
		}
		
		/// <summary>
		/// Public property for getting the number of decimals that belong to the format.
		/// </summary>
		public int DecimalCount
		{
			get	{ return miDecimals; }
		}

		/// <summary>
		/// Public property for getting the value of the divider 
		/// </summary>
		public int Divider
		{
			get	{ return miDivider; }
		}
		/// <summary>
		/// Class method that creates a FormatDescriptor object from an XmlNode that is of a matching format.
		/// </summary>
		/// <remarks>In case the node is not of a matching type, null is returned.</remarks>
		/// <param name="node">The node from which to create the object.</param>
		/// <returns>A <see cref="ObroTo.Storage.FormatDescriptor"/> object</returns>
		public static FormatDescriptor CreateFromNode(XmlNode node)
		{
			FormatDescriptor fmt=null;
			if(node!=null && node.Name=="FormatDescriptor")
			{
				fmt = new FormatDescriptor();
				fmt.mstrName = ObroTo.Xml.ElneZo.GetNodeAttributeString(node,"Name","");
				// Divider defaults to 1 and Decimals to 0 when the node does not give them.
				fmt.miDivider = ObroTo.Xml.ElneZo.GetNodePropertyInt(node,"Divider",1);
				fmt.miDecimals = ObroTo.Xml.ElneZo.GetNodePropertyInt(node,"Decimals",0);

				XmlNode unit=ObroTo.Xml.ElneZo.SelectSingleNode(node,"Unit");
				if(unit!=null)
				{
					fmt.mstrShortUnit = ObroTo.Xml.ElneZo.GetNodePropertyString(unit,"Short","");
					fmt.mstrLongUnit = ObroTo.Xml.ElneZo.GetNodePropertyString(unit,"Long","");
				}
				
			}
			return fmt;
		}
	}
}
