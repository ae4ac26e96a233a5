/*
 * Maps an XML device-configuration file to objects. AvDeviceConfigurations loads the file into an
 * XmlDocument, wraps each Device element in an AvDevice, and writes the document back on Save.
 * Each AvDevice reads and writes its fields directly in its own XML node and exposes its
 * communication channel through several connection-info interfaces. AvCommunicationChannelGroup
 * keeps wrappers over CommunicationChannel elements under one root. In both collections, Remove
 * and the Create methods change the list and the XML tree together, and the list is filled only by
 * Load, so lookups and duplicate checks see only loaded entries.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroTo.Xml
{
	#region AvCommunicationChannelGroup

	/// <summary>
	/// Summary for AvCommunicationChannelGroup.
	/// </summary>
	public class AvCommunicationChannelGroup : System.Collections.IEnumerable
	{
		#region Public enumeration

		/// <summary>
		/// MoveNext compares against the group's Count on every call, and Current reads through the
		/// int indexer, so enumeration follows the live list rather than a snapshot.
		/// </summary>
		public class MyEnumerator : System.Collections.IEnumerator 
		{
			private int nIndex;
            private AvCommunicationChannelGroup collection;
            public MyEnumerator(AvCommunicationChannelGroup coll) 
			{
				collection = coll;
                nIndex = -1;
            }
            
            public void Reset() { nIndex = -1; }

            public bool MoveNext() {
                nIndex++;
                return (nIndex < collection.Count);
            }

            public AvCommunicationChannel Current { get { return collection[nIndex]; } }

            object System.Collections.IEnumerator.Current { get { return Current; } }

        }

		#endregion

		#region Private attributes

		/// <summary>
		/// mChannelRoot is the parent of the CommunicationChannel elements and mDoc creates new
		/// ones; if either is null, CreateNewChannel returns null.
		/// </summary>
		private XmlNode mChannelRoot;
		private XmlDocument mDoc;
			
		// list
		private System.Collections.ArrayList mList = new System.Collections.ArrayList();

		#endregion

		#region Construction
		
		public AvCommunicationChannelGroup(XmlDocument doc, XmlNode root)
		{
			mDoc = doc;
			mChannelRoot = root;
		}

		#endregion

		#region Object accessors
		public int Count 
		{ 
			get 
			{
				return mList.Count; 
			} 
		}

		/// <summary>
		/// Returns the first channel of the requested type and creates one when none is listed.
		/// Creation only produces a TCPIP channel, so for any other missing type this returns null.
		/// </summary>
		public AvCommunicationChannel this[AvCommunicationChannel.ChannelTypes eType] 
		{
			get 
			{
				AvCommunicationChannel channel = null;
				foreach(AvCommunicationChannel tempChannel in this)
				{
					if(tempChannel.ChannelType == eType)
					{
						channel = tempChannel;
						break;
					}
				}

				// the required channel doesn't exist: create it
				if(channel == null)
				{
					channel = CreateNewChannel(eType);
				}

                return channel;
			}
		}

        public AvCommunicationChannel this[int iIndex] 
        {
            get 
            {
				AvCommunicationChannel channel = null;
				// Only the upper bound is checked here; a negative index reaches ArrayList, which
				// throws ArgumentOutOfRangeException.
				if (iIndex < this.Count)
				{
					channel = (AvCommunicationChannel)mList[iIndex]; 
				}
				else
				{
					// out of bounds
					throw new Exception("Out of array bounds");
				}
                return channel;
            }
        }
        #endregion

		#region Enumerator gestion

		MyEnumerator GetEnumerator()
		{
			return new MyEnumerator(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		} 
		#endregion

		#region Object list management
		public void Remove(AvCommunicationChannel param)
		{
			// remove with attributes from xml file
			mChannelRoot.RemoveChild(param.AssociatedNode);
			// The XML node is removed before the list entry, so if RemoveChild throws because the
			// node is not under mChannelRoot, the list stays unchanged.
			mList.Remove(param);
		}

		public AvCommunicationChannel CreateNewChannel(AvCommunicationChannel.ChannelTypes type)
		{
			AvCommunicationChannel newChannel = null;
			XmlNode newNode = null;
			// Returns null when the document or root is missing, when a channel of that type is
			// already listed, or when the type has no case below. The node is appended and the
			// wrapper listed together, which keeps list and XML aligned.
			if (mDoc != null && mChannelRoot != null && IsChannelAlreadyExists(type) == false)
			{
				switch(type)
				{
					case AvCommunicationChannel.ChannelTypes.TCPIP : 
					{
						XmlElement newElement = mDoc.CreateElement("CommunicationChannel");
						newNode = newElement;
						newChannel = new AvTCPIPChannel(newNode);
						break;
					}
				}

				if (newNode != null)
				{
					mChannelRoot.AppendChild(newNode);
					mList.Add(newChannel);
				}
			}
			return newChannel;
		}

		public bool IsChannelAlreadyExists(AvCommunicationChannel.ChannelTypes type)
		{
			bool b = false;
			foreach(AvCommunicationChannel channel in this)
			{
				if(channel.ChannelType == type)
				{
					b = true;
					break;
				}
			}

			return b;
		}

		public int Load()
		{
			// Each CommunicationChannel element is first wrapped in a plain AvCommunicationChannel
			// only to read its type, then wrapped again in the matching subclass over the same
			// node. Types without a case keep the plain wrapper. With no root, the list stays
			// empty and 0 is returned.
			mList.Clear();
			if (mChannelRoot != null)
			{
				System.Collections.IEnumerable nodes = ElneZo.SelectNodes(mChannelRoot, "CommunicationChannel");
				foreach (XmlNode node in nodes)
				{
					AvCommunicationChannel tempChannel = new AvCommunicationChannel(node);
					switch(tempChannel.ChannelType)
					{
						case AvCommunicationChannel.ChannelTypes.TCPIP :
						{
							AvTCPIPChannel channel = new AvTCPIPChannel(node);
							mList.Add(channel);
							break;
						}
						case AvCommunicationChannel.ChannelTypes.COM1 :
						case AvCommunicationChannel.ChannelTypes.COM2 :
						case AvCommunicationChannel.ChannelTypes.COM3 :
						case AvCommunicationChannel.ChannelTypes.COM4 :
						{
							AvSerialChannel channel = new AvSerialChannel(node, tempChannel.ChannelType);
							mList.Add(channel);
							break;
						}
						default:
						{
							mList.Add(tempChannel);
							break;
						}
					}
				}
			}
			return mList.Count;
		}
		#endregion

	}
	#endregion

	#region AvDevice

	/// <summary>
	/// Summary for AvDevice.
	/// </summary>
	public class AvDevice : DalraNixParser, IAtSerialConnectionInfo, ISerialConnectionInfo, IConnectionInfo, IAtTcpIpConnectionInfo, ITcpIpConnectionInfo, IAtConnectionInfo
	{
		#region Public definition

		public enum DeviceTypes { ANALYSER, MUX, WINK, Unknown };

		public enum DeviceModels { AT2000R, AT2000HM, AT2500R, AT2500HM, AT1601, AT1602, TPS, RPS, Unknown };

		public enum DeviceBrands { RalroroTelecom, Electroline, Cheetah, Unknown };

		public const string TagDevice = "Device";

		#endregion

		/// <summary>
		/// The member names, through ToString, are the XML names, so renaming a member changes the
		/// file format. Name and Type are read as attributes; Comment, DeviceModel, Brand, Password
		/// and Identifier are read as child elements.
		/// </summary>
		private enum Tags 
		{
			Name,
			Type,
			Comment,
			LatestState,
			DeviceGUID,
			ParentGUID,
			Brand,
			DeviceModel,
			Password,
			Identifier
		};	

		#region Private attributes

		/// <summary>
		/// Holds the name as it stood when the device was constructed or last marked saved.
		/// </summary>
		private string mstrNameAtLoad = "";

		private AvCommunicationChannel mChannel;
		#endregion

		#region Construction
		
		public AvDevice (XmlNode node, XmlDocument doc) : base (node)
		{
			mstrNameAtLoad = Name;
			// The channel wraps the device's own node, not a separate CommunicationChannel
			// element.
			mChannel = new AvCommunicationChannel(node);
		}
		#endregion

		#region Public attributes accessors

		/// <summary>
		/// provides the device's name as it was read in the file, it is necessary in case we issue a rename to 
		/// comply with IniAvw requirements.
		/// </summary>
		public string NameAtLoadingTime
		{
			get {return mstrNameAtLoad;}
		}

		public AvCommunicationChannel Channel
		{
			get{return mChannel;}
		}

		public string Name
		{
			get
			{
				// The getter asks with false and returns an empty string when no attribute comes
				// back; the setter asks with true and writes only if an attribute comes back.
				string s = "";
				// get node attribute
				XmlAttribute attribute = GetAttribute(Tags.Name.ToString(), false);
				if (attribute != null)
				{
					s = attribute.Value;
				}
				return s;
			}
			set
			{
				// get node attribute
				XmlAttribute attribute = GetAttribute(Tags.Name.ToString(), true);
				if (attribute != null)
				{
					attribute.Value = value;
				}
			}
		}
		
		public string Comment
		{
			get
			{
				string s = "";
				// get the node and retreive the string from it
				XmlNode node = GetNode(Tags.Comment.ToString(), false);
				if(node != null)
				{
					s = node.InnerText;
				}
				return s;
			}
			set
			{
				// get the node and set the string
                SetNodeText(GetNode(Tags.Comment.ToString(), true), value);
			}
		}
		
		public DeviceTypes Type
		{
			get
			{
				object obj;
				// An absent or empty attribute, or text EnumUtil.Parse cannot match, yields
				// Unknown; the setter stores the enum name, e.g. "MUX".
				DeviceTypes type = DeviceTypes.Unknown;
				// get the node and attempt to convert the string into an enum 
				XmlAttribute attribute = GetAttribute(Tags.Type.ToString(), false);
				if(attribute != null && attribute.Value != "")
				{
					// note: if Parse does not find a match, it returns null
					obj = EnumUtil.Parse(typeof(DeviceTypes), attribute.Value);
					if(obj != null)
					{
						type = (DeviceTypes)obj;
					}
				}
				return type;
			}
			set
			{
				// get the node and set the string
                SetAttributeText(GetAttribute(Tags.Type.ToString(), true), value.ToString());
			}
		}

		public DeviceModels Model
		{
			get
			{
				object obj;
				// Same pattern as Type, but the text is in a DeviceModel child element; e.g.
				// "AT1601" parses to DeviceModels.AT1601, and unmatched text gives Unknown.
				DeviceModels devModel = DeviceModels.Unknown;
				// get the node and attempt to convert the string into an enum 
				XmlNode node = GetNode(Tags.DeviceModel.ToString(), false);
				if(node != null && node.InnerText != "")
				{
					// note: if Parse does not find a match, it returns null
					obj = EnumUtil.Parse(typeof(DeviceModels), node.InnerText);
					if(obj != null)
					{
						devModel = (DeviceModels)obj;
					}
				}
				return devModel;
			}
			set
			{
				// get the node and set the string
                SetNodeText(GetNode(Tags.DeviceModel.ToString(), true), value.ToString());
			}
		}

		public DeviceBrands Brand
		{
			get
			{
				object obj;
				// Same child-element pattern, falling back to DeviceBrands.Unknown.
				DeviceBrands manufacturer = DeviceBrands.Unknown;
				// get the node and attempt to convert the string into an enum 
				XmlNode node = GetNode(Tags.Brand.ToString(), false);
				if(node != null && node.InnerText != "")
				{
					// note: if Parse does not find a match, it returns null
					obj = EnumUtil.Parse(typeof(DeviceBrands), node.InnerText);
					if(obj != null)
					{
						manufacturer = (DeviceBrands)obj;
					}
				}
				return manufacturer;
			}
			set
			{
				// get the node and set the string
                SetNodeText(GetNode(Tags.Brand.ToString(), true), value.ToString());
			}
		}

		public string Password
		{
			get
			{
				// get the node and retreive the string from it
				string s = "";
				XmlNode node = GetNode(Tags.Password.ToString(), false);
				if(node != null)
				{
					s = node.InnerText;
				}
				return s;
			}
			set
			{
				// get the node and set the string
                SetNodeText(GetNode(Tags.Password.ToString(), true), value);
			}
		}

		public uint Identifier
		{
			get
			{
				// get the node and retreive the string from it
				uint id = UInt32.MaxValue;
				XmlNode node = GetNode(Tags.Identifier.ToString(), false);
				if(node != null)
				{
					id = Convert.ToUInt32(node.InnerText, 10);
				}
				return id;
			}
			set
			{
				// get the node and set the string
                SetNodeText(GetNode(Tags.Identifier.ToString(), true), value.ToString());
			}
		}
		#endregion

		public void MarkAsSaved()
		{
			// Clears the inherited Modified flag and takes the current name as the new load-time
			// name, so a later rename is measured against the saved state.
			// AvDeviceConfigurations.Save calls this for each device.
			this.Modified = false;
			mstrNameAtLoad = Name;
		}

		#region Private methods

		private DeviceTypes GetDeviceTypeFromString(string strType)
		{
			// Matches case-sensitively against the enum names, e.g. "MUX" gives MUX but "mux"
			// gives Unknown.
			DeviceTypes type = DeviceTypes.Unknown;
			Type t = typeof(DeviceTypes);
			string[] types = Enum.GetNames(t);
			foreach(string str in types)
			{
				if (str == strType)
				{
					type = (DeviceTypes)Enum.Parse(t, str);
					break;
				}
			}

			return type;
		}
		#endregion

		#region IConnectionInfo implementation

		string IConnectionInfo.Name	
		{
			get
			{
				return Name; 
			}
		}

		ConnectionTypes IConnectionInfo.Type
		{
			get
			{
				// Note: this is obsolete, an AvDevice object can contain several channels
				ConnectionTypes connType = ConnectionTypes.Unknown;
				if (Channel.IsSerial)
						connType = ConnectionTypes.Serial;
					else
						connType = ConnectionTypes.TcpIp;
				

				return connType;
			}
		}

		System.Collections.Hashtable IConnectionInfo.Settings
		{
			get
			{
				// A new table is built on each read. The AT2 identifier entries appear only for
				// the four AT2000 and AT2500 models, and either the three serial keys or the two
				// TCPIP keys follow, depending on IsSerial.
				System.Collections.Hashtable pSettings = new System.Collections.Hashtable();

				pSettings.Add("Name", Name);
				pSettings.Add("Comment", Comment);
				pSettings.Add("Type", Type);

				switch (Model)
				{
					case DeviceModels.AT2000R :
					case DeviceModels.AT2000HM :
					case DeviceModels.AT2500R :
					case DeviceModels.AT2500HM :
					{
						pSettings.Add("AT2.LocalID",Channel.LocalID);
						pSettings.Add("AT2.DeviceID",Channel.RemoteID);
						break;
					}
				}
		
				if (Channel.IsSerial)
				{
					pSettings.Add("Serial.PortName", Channel.Serial.ComPort);
					pSettings.Add("Serial.PortNumber", Channel.Serial.ComPortNumber);
					pSettings.Add("Serial.BaudRate", Channel.Serial.BaudRate);
				}
				else
				{
					pSettings.Add("TCPIP.Host", Channel.TCPIP.Address);
					pSettings.Add("TCPIP.Port", Channel.TCPIP.Port);		
				}
				return pSettings;
			}
		}
		#endregion

		#region IAtSerialConnectionInfo implementation
		byte IAtConnectionInfo.LocalIdentifier
		{
			get
			{
				return Channel.LocalID;
			}
		}

		byte IAtConnectionInfo.DistantIdentifier
		{
			get 
			{
				return Channel.RemoteID; 
			}
		}

		byte IAtConnectionInfo.RetryCount	
		{
			get
			{
				return Channel.RetryCount; 
			}
		}

		uint IAtConnectionInfo.RetryDelay	
		{
			get
			{
				// The channel's retry delay is scaled by 1000 before the cast, e.g. a delay of 2
				// becomes 2000.
				return (uint) (Channel.RetryDelay * 1000);
			}
		} 
		#endregion

		#region ITcpIpConnectionInfo implementation
		string ITcpIpConnectionInfo.HostName
		{
			get
			{
				// This and the other TCP/IP and serial members below return an empty string or 0
				// when the channel is of the other kind, instead of reading the other sub-object.
				string strHostName = "";
				if (!Channel.IsSerial)
				{
					strHostName = Channel.TCPIP.Address;
				}
				return strHostName;
			}
		}
		
		ushort ITcpIpConnectionInfo.Port
		{
			get 
			{
				ushort port = 0;
				if (!Channel.IsSerial)
				{
					port = Channel.TCPIP.Port;
				}

				return port;
			}
		}
		#endregion

		#region ISerialConnectionInfo implementation
		string ISerialConnectionInfo.ComPort
		{
			get
			{
				string strCom = "";
				if (Channel.IsSerial)
				{
					strCom = Channel.Serial.ComPort;
				}
				return strCom;
			}
		}

		uint ISerialConnectionInfo.BaudRate
		{
			get
			{
				uint baudRate = 0;
				if (Channel.IsSerial)
				{
					baudRate = Channel.Serial.BaudRate;
				}
				return baudRate;
			}
		}
		#endregion
				
	}
	#endregion

	#region AvDeviceConfigurations
	/// <summary>
	/// Summary for AvDeviceConfigurations.
	/// </summary>
	public class AvDeviceConfigurations : DalraNixParser, System.Collections.IEnumerable
	{
		#region Public enumeration

		/// <summary>
		/// Enumerates the same live, index-based way as the channel group's enumerator.
		/// </summary>
		public class MyEnumerator : System.Collections.IEnumerator 
		{
			private int nIndex;
            private AvDeviceConfigurations collection;
            public MyEnumerator(AvDeviceConfigurations coll) 
			{
				collection = coll;
                nIndex = -1;
            }
            
            public void Reset() { nIndex = -1; }

            public bool MoveNext() 
			{
                nIndex++;
                return (nIndex < collection.Count);
            }

            public AvDevice Current { get { return collection[nIndex]; } }

            object System.Collections.IEnumerator.Current { get { return Current; } }

        }

		#endregion

		#region Public definition

		public const string TagConfigurations = "DeviceConfigurations";

		[DllImport("AvCommSettings.dll", EntryPoint = "AvCommSetupUpdateXmlFromWinIni")]
		public static extern void AvCommSetupUpdateXmlFromWinIni();

		#endregion

		#region Private attributes

		/// <summary>
		/// Stays null until a Load, so CreateNewHardware returns null before then.
		/// </summary>
		private XmlDocument mDoc;

		private bool mbLoadedFromRegisters;
			
		// list
		private System.Collections.ArrayList mList = new System.Collections.ArrayList();

		/// <summary>
		/// A relative default until Load(string) replaces it with the path it was given. Save
		/// writes to whatever this holds.
		/// </summary>
		private string mstrFilePath="Devices.xml";
		#endregion

		#region Construction
		public AvDeviceConfigurations(XmlNode node)	: base (node)
		{
		}

		public AvDeviceConfigurations() : base(null)
		{
		}
		#endregion

		#region Public attributes accessors

		public bool Modified
		{
			get
			{
				// True as soon as one device reports Modified; the loop stops at the first one.
				bool bModified = false;
				foreach(AvDevice device in this)
				{
					if ((bModified = device.Modified) == true)
						break;
				}
				return bModified;
			}
		}

		/// <summary>
		/// indicates if the configurations have been loaded from the registers, for backward compatibility reasons
		/// </summary>
		public bool LoadedFromRegisters 
		{
			get { return mbLoadedFromRegisters; }
		}

		public int Count 
		{ 
			get 
			{
				return mList.Count; 
			} 
		}

        public AvDevice this[int iIndex] 
        {
            get 
            {
				AvDevice device = null;
				// Only the upper bound is checked; a negative index reaches ArrayList and throws
				// ArgumentOutOfRangeException.
				if (iIndex < this.Count)
				{
					device = (AvDevice)mList[iIndex]; 
				}
				else
				{
					// out of bounds
					throw new Exception("Out of array bounds");
				}
                return device;
            }
        }

		public AvDevice this[string strName] 
		{
			get 
			{
				// Linear, case-sensitive search by current name that returns the first match, or
				// null.
				AvDevice dev = null;
				foreach(AvDevice tempDev in this)
				{
					if (tempDev.Name == strName)
					{
						dev = tempDev;
						break;
					}
				}
				return dev;
			}
		}

		public string FileName 
		{
			get 
			{
				return mstrFilePath;
			}
		}

		/// <summary>
		/// this guid qualify the instance of the application, it is necessary in order to avoid
		/// inconsistency in case several users are using the application on a same device.
		/// </summary>
		public Guid ConfigurationUniversalIdentifier
		{
			get 
			{
				// A new GUID is made on every read and passed as the default. When GetString hands
				// back that default, or the stored text is not a valid GUID, id equals the fresh
				// GUID and is written back, so the next read returns it. A valid stored GUID comes
				// back unchanged. The write only reaches the file on Save.
				Guid id = Guid.Empty;
				Guid defaultGuid = Guid.NewGuid();
				try
				{
					id = new Guid(GetString("ConfigGuid", XmlElementType.Node, defaultGuid.ToString()));
				}
				catch(Exception)
				{
					id = defaultGuid;
				}
				if (id == defaultGuid)
				{
					SetString("ConfigGuid", XmlElementType.Node, id.ToString());
				}
				return id;
			}
		}
		#endregion

		#region Object list management
		public void Remove(AvDevice param)
		{
			// remove with attributes from xml file
			mNode.RemoveChild(param.AssociatedNode);
			// The XML node is detached first, so a RemoveChild failure leaves the list unchanged.
			mList.Remove(param);
		}
		public void Add(AvDevice param)
		{
			// Accepts only a non-null device whose runtime type is exactly AvDevice, because a
			// subclass type is not assignable from AvDevice, and skips one already listed. Only
			// the list changes; the XML node must already be in place, as CreateNewHardware
			// arranges. With an ExtendedSaver, the device gets a new identifier first.
			if (param != null && param.GetType().IsAssignableFrom(typeof(AvDevice)) && mList.Contains(param) == false)
			{
				// try to get new device id
				if (ExtendedSaver != null)
					param.Identifier = ExtendedSaver.CreateNewDeviceIndex(this);
				
				mList.Add(param);
			}
		}
		#endregion

		#region Enumerator gestion

		MyEnumerator GetEnumerator() 
		{
			return new MyEnumerator(this);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		} 

		#endregion

		#region Object gestion
		public AvDevice CreateNewHardware(string strDeviceName)
		{
			AvDevice newDevice = null;
			XmlNode newNode = null;
			// Requires a prior Load, which sets mDoc and mNode, and a name that is not in use;
			// otherwise it returns null. The name is set before the node is appended.
			if (mDoc != null && mNode != null && IsNameAlreadyUsed(strDeviceName) == false)
			{
				XmlElement newElement = mDoc.CreateElement(AvDevice.TagDevice);
				newNode = newElement;
				if (newElement != null)
				{
					newDevice = new AvDevice(newNode, mDoc);
					newDevice.Name = strDeviceName;
					mNode.AppendChild(newNode);
					Add(newDevice);
				}
			}
			return newDevice;
		}

		public bool IsNameAlreadyUsed(string strName)
		{
			bool b = false;
			foreach(AvDevice device in this)
			{
				if (device.Name == strName)
				{
					b = true;
					break;
				}
			}

			return b;
		}

		public bool Load(string strPath)
		{
		    // Document, list and root are reset before reading, so a failed read keeps nothing
		    // from an earlier load. On any exception the message is logged, an XML declaration is
		    // inserted, and CompleteLoad then builds a root element. The method returns true even
		    // when the file could not be read.
		    mDoc = new XmlDocument();
			mList.Clear();
			mNode = null;
            try
            {
				mstrFilePath = strPath;
				mDoc.Load(strPath);
				mNode = DeepSeek(mDoc, TagConfigurations);
            }
            catch (Exception ex)
            {
				LanneTro.WriteLine(ex.Message);
				mDoc.InsertBefore(mDoc.CreateXmlDeclaration("1.0", null, "yes"), mDoc.DocumentElement);
            }
            CompleteLoad();
			
			return true;
		}

		private void CompleteLoad()
		{
			// With no configurations node, a new one is appended to the document and the list
			// stays empty. Otherwise every Device element at any depth below it becomes an
			// AvDevice, in document order.
			if(this.mNode == null)
			{
				mNode = mDoc.CreateElement(TagConfigurations);
				mDoc.AppendChild(mNode);
			}
			else
			{
				// read object 
				System.Collections.IEnumerable nodes = ElneZo.SelectNodes(mNode, "descendant::Device");
				foreach (XmlNode node in nodes)
				{
					AvDevice obj = new AvDevice(node, mDoc);
					mList.Add(obj);
				}
			}
		}

		public bool Load()
		{
			bool bSuccess = false;
			// The path is the ApplicationData folder, then Application.CompanyName, then
			// Devices.xml, joined with backslashes; a backslash is added only when the folder path
			// lacks one.
			string strFile = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			if (strFile.EndsWith("\\") == false)
				strFile += "\\";
			strFile += Application.CompanyName + "\\Devices.xml";
		
			bSuccess = Load(strFile);
			return bSuccess;
		}

		public void Save()
		{
			// Creates the folder of FileName when it is missing. Only Ethernet devices are synced
			// with ExtendedSaver: an identifier the saver does not know is replaced with a new
			// one, and then the saver's entry is updated with name, address and port. Each device
			// is marked saved, with or without a saver.
			string strAppDataFolder =  System.IO.Path.GetDirectoryName(this.FileName);
			if (System.IO.Directory.Exists(strAppDataFolder) == false)
				System.IO.Directory.CreateDirectory(strAppDataFolder);
		
			// The file is written after the loop, so identifiers reassigned below reach the file
			// in this Save.
			foreach(AvDevice device in this)
			{
				// check if the device is already in the databank, if so give it a new identifier
				// (may happen if the same device configuration file has been transferer to another PC)
				if (ExtendedSaver != null && device.Channel.IsEthernet)
				{
					if (ExtendedSaver.DeviceExists(device.Identifier, this) == false)
					{
						device.Identifier = ExtendedSaver.CreateNewDeviceIndex(this);
					}
					ExtendedSaver.UpdateDeviceEntry(device.Identifier, device.Name, device.Channel.TCPIP.Address, device.Channel.TCPIP.Port);
				}
				device.MarkAsSaved();
			}

			mDoc.Save(FileName);
		}

		// extended saver provided to update a substructure other than the xml file
		public IAvDeviceSaver ExtendedSaver;
		#endregion

	}
	#endregion
}
