using System;
using System.Xml;

namespace ObroTo.Xml
{
  /// <summary>
  /// This class handles a XmlNode representing a communicattion channel.
  /// </summary>
	public class AvCommunicationChannel : DalraNixParser
	{
    /// <summary>
    /// Tag of the channel description.
    /// </summary>
    public const string TagChannel = "CommunicationChannel" ;
    /// <summary>
    /// Serial channel description parsing.
    /// </summary>
    public SerialProperties Serial ;
    /// <summary>
    /// TCPIP channel description parsing.
    /// </summary>
    public TCPIPProperties TCPIP ;

    private enum Tags 
    {
      TypeNumber ,
      SourceId ,
      DestinationId ,
      Retries ,
      RetryTimeOut ,
      AsyncStream ,
      Description ,
    }

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="AvCommunicationChannel"/> class.
    /// </summary>
    /// <param name="node">parent node which contains the description of the channel.</param>
		public AvCommunicationChannel(XmlNode node) : base(node)
		{
			// From here on this object wraps the CommunicationChannel child, which is created
			// under the given node if missing.
			AssociatedNode = GetNode(TagChannel , true);
      // A channel without a valid type is stored as TCPIP, so a new document always gets a type
      // attribute.
      if (ChannelType == ChannelTypes.Unknown)
          ChannelType = ChannelTypes.TCPIP ;

			Serial   = new SerialProperties(this) ;
			TCPIP    = new TCPIPProperties(this) ;
    }
    #endregion

    #region Channel attributes
    /// <summary>
    /// Communication channel types
    /// </summary>
    public enum ChannelTypes
    {
      /// <summary>
      /// Serial channel on COM 1
      /// </summary>
      COM1 = 0x00 ,

      /// <summary>
      /// Serial channel on COM 2
      /// </summary>
      COM2 ,

      /// <summary>
      /// Serial channel on COM 3
      /// </summary>
      COM3 ,

      /// <summary>
      /// Serial channel on COM 4
      /// </summary>
      COM4 ,

      /// <summary>
      /// TCPIP channel
      /// </summary>
      TCPIP ,

      /// <summary>
      /// Modem channel on COM 1
      /// </summary>
      MODEM1 ,

      /// <summary>
      /// Unknown or undefined channel
      /// </summary>
      Unknown = 0xFF ,
    }

    /// <summary>
    /// Determines if channel is serial.
    /// </summary>
    /// <value><c>true</c> if serial; otherwise, <c>false</c>.</value>
    public bool IsSerial
    {
      get
      {
        // COM1 to COM4 sort below TCPIP, so they count as serial; MODEM1 and Unknown do not.
        if ((ChannelTypes)ChannelType < ChannelTypes.TCPIP) return true ;
        return false ;
      }
    }
    /// <summary>
    /// Determines if channel is TCPIP.
    /// </summary>
    /// <value><c>true</c> if TCPIP; otherwise, <c>false</c>.</value>
    public bool IsEthernet
    {
      get
      {
        if ((ChannelTypes)ChannelType == ChannelTypes.TCPIP) return true ;
        return false ;
      }
    }

    /// <summary>
    /// Gets/Sets the current channel type.
    /// </summary>
    public ChannelTypes ChannelType
    {
      get
      {
        ChannelTypes type = ChannelTypes.Unknown ;
        XmlAttribute xmlAttribute = GetAttribute(Tags.TypeNumber.ToString() , false ) ;
				if ( xmlAttribute != null )
				{
        object obj ;
        if ((obj = EnumUtil.Parse(typeof(ChannelTypes) , xmlAttribute.Value)) != null)
        {
          type = (ChannelTypes)obj ;
        }
        }
        return type ;
			}
      set
      {
          // Stored as the numeric value, for example TCPIP is written as "4".
          SetAttributeText(GetAttribute(Tags.TypeNumber.ToString() , true ) , ((int)value).ToString() ) ;
      }
    }

    /// <summary>
    /// Gets/Sets the client communication ID.
    /// </summary>
    public byte LocalID
    {
      get
      {
        // Default ids apply only when the node is missing; text that is not a number from 0 to 255
        // throws.
        byte id = 10 ;
        XmlNode xmlData ;
        if ((xmlData = GetNode(Tags.SourceId.ToString() , false)) != null)
		  {
          id = Convert.ToByte(xmlData.InnerText , 10) ;
        }
        return id ;
      }
      set
      {
        byte id = value;
        SetNodeText(GetNode(Tags.SourceId.ToString() , true) , id.ToString()) ;
      }
    }

    /// <summary>
    /// Gets/Sets the server communication ID.
    /// </summary>
    public byte RemoteID
    {
      get
      {
        byte id = 1;
        XmlNode xmlData ;
        if ((xmlData = GetNode(Tags.DestinationId.ToString() , false)) != null)
		  {
          id = Convert.ToByte(xmlData.InnerText , 10) ;
        }
        return id ;
      }
      set
      {
        byte id = value;
        SetNodeText(GetNode(Tags.DestinationId.ToString() , true) , id.ToString()) ;
      }
    }

    /// <summary>
    /// Gets/Sets the communication timeout retry count.
    /// </summary>
    public byte RetryCount
    {
      get
      {
        byte count = 3;
        XmlNode xmlData ;
        if ((xmlData = GetNode(Tags.Retries.ToString() , false)) != null)
		  {
          count = Convert.ToByte(xmlData.InnerText , 10) ;
        }
        return count ;
      }
      set
      {
        byte count = value;
        SetNodeText(GetNode(Tags.Retries.ToString() , true) , count.ToString()) ;
      }
    }

    /// <summary>
    /// Gets/Sets the communication timeout time-out.
    /// </summary>
    public byte RetryDelay
    {
      get
      {
        byte delay = 2;
        XmlNode xmlData ;
        if ((xmlData = GetNode(Tags.RetryTimeOut.ToString() , false)) != null)
		  {
          delay = Convert.ToByte(xmlData.InnerText , 10) ;
        }
        return delay ;
      }

      set
      {
        byte delay = value;
        SetNodeText(GetNode(Tags.RetryTimeOut.ToString() , true) , delay.ToString()) ;
      }
    }

    /// <summary>
    /// Gets/Sets the client-server mode.
    /// true: Asynchronous (default)
    /// false: Synchronous
    /// </summary>
    public bool Asynchronous
    {
      get
      {
        byte mode = 1 ;
        XmlNode xmlData ;
        if ((xmlData = GetNode(Tags.AsyncStream.ToString() , false)) != null)
		  {
          mode = Convert.ToByte(xmlData.InnerText , 10) ;
        }
        // Any non-zero stored value reads as asynchronous.
        return mode==0?false:true ;
      }

      set
      {
        bool mode = value ;
          // Stored as "1" or "0", the only values the getter treats as a flag.
          SetNodeText(GetNode(Tags.AsyncStream.ToString() , true ) , (mode ? 1 : 0).ToString() ) ;
			}
	}
    #endregion

    /// <summary>
    /// Serial parameters parsing
    /// </summary>
    public class SerialProperties
		  {
      /// <summary>
      /// Channel serial description tag.
      /// </summary>
      public const string TagSerial = "SerialConfiguration" ;
      /// <summary>
      /// Parent channel.
      /// </summary>
      protected AvCommunicationChannel Parent ;
			public SerialProperties (AvCommunicationChannel Channel)
        {
        Parent = Channel ;
      }
      /// <summary>
      /// Serial channel tags.
      /// </summary>
      public enum Tags
      {
        CommPortNumber ,
        BaudRate ,
      }

      #region Serial attributes
      /// <summary>
      /// Gets/Sets the serial communication channel COM port number
      /// </summary>
      public byte ComPortNumber
      {
        get
        {
			byte port = 1 ;
          XmlNode xmlData ;
          // All serial and TCP/IP paths are looked up under the channel node held by Parent.
          if ((xmlData = Parent.GetNode(TagSerial + "/" + Tags.CommPortNumber.ToString() , false)) != null)
			{
			  port = byte.Parse(xmlData.InnerText) ;
		  }
			return port ;
		}

        set
        {
			int port = value;
            Parent.SetNodeText(Parent.GetNode(TagSerial + "/" + Tags.CommPortNumber.ToString() , true) , port.ToString() ) ;  
     }
    }

      /// <summary>
      /// Gets/Sets the serial communication channel port name
      /// </summary>
      public string ComPort
      {
        get
        {
          string port = "COM1" ;
          XmlNode xmlData ;
          if ((xmlData = Parent.GetNode(TagSerial + "/" + Tags.CommPortNumber.ToString() , false)) != null)
          {
            // Shares the CommPortNumber node with ComPortNumber; a stored 2 reads back as "COM2".
            port = string.Format("COM{0}" , int.Parse(xmlData.InnerText)) ;
          }
          return port ;
        }

        set
        {
          // Only the fourth character is used, so "COM12" is stored as 1 and values shorter than
          // four characters throw.
          int port = int.Parse(value.Substring(3 , 1)) ;
            Parent.SetNodeText(Parent.GetNode(TagSerial + "/" + Tags.CommPortNumber.ToString() , true) , port.ToString() ) ;
        }
      }

      /// <summary>
      /// Gets/Sets the serial communication channel Baud rate
      /// </summary>
      public UInt32 BaudRate
      {
        get
        {
          UInt32 baud = 115200 ;
          XmlNode xmlData ;
          if ((xmlData = Parent.GetNode(TagSerial + "/" + Tags.BaudRate.ToString() , false)) != null)
          {
            baud = Convert.ToUInt32(xmlData.InnerText , 10) ;
          }
          return baud ;
        }

        set
        {
          UInt32 baud = value ;
          Parent.SetNodeText(Parent.GetNode(TagSerial + "/" + Tags.BaudRate.ToString() , true) , baud.ToString() ) ;
        }
      }
      #endregion
    }

    /// <summary>
    /// TCPIP parameters parsing
    /// </summary>
    public class TCPIPProperties
    {
      /// <summary>
      /// Channel TCPIP description tag.
      /// </summary>
      public const string TagTCPIPConfiguration = "TCPIPConfiguration";
      /// <summary>
      /// Parent channel.
      /// </summary>
      protected AvCommunicationChannel Parent ;
			public TCPIPProperties (AvCommunicationChannel Channel)
			{
        Parent = Channel ;
			}
      /// <summary>
      /// TCPIP channel tags.
      /// </summary>
			private enum Tags
			{
				IPAddress ,
				PortNumber ,
			}

      #region TCPIP attributes
      /// <summary>
      /// Gets/Sets the TCPIP communication channel Ethernet address.
      /// </summary>
      public string Address
		{
			get
			{
          string address = "" ;
          XmlNode xmlData ;
          if ((xmlData = Parent.GetNode(TagTCPIPConfiguration + "/" + Tags.IPAddress.ToString() , false)) != null)
			  {
              address = xmlData.InnerText ;
          }
          return address ;
			}

      set
      {
          Parent.SetNodeText(Parent.GetNode(TagTCPIPConfiguration + "/" + Tags.IPAddress.ToString() , true) , value) ;
			}
		}

      /// <summary>
      /// Gets/Sets the TCPIP communication channel server port.
      /// </summary>
      public UInt16 Port
      {
        get
        {
          UInt16 port = 3001;
          XmlNode xmlData ;
          if ((xmlData = Parent.GetNode(TagTCPIPConfiguration + "/" + Tags.PortNumber.ToString() , false)) != null)
			  {
            port = Convert.ToUInt16(xmlData.InnerText , 10) ;
          }
          return port ;
      }

      set
      {
          UInt16 port = value;
          Parent.SetNodeText(Parent.GetNode(TagTCPIPConfiguration + "/" + Tags.PortNumber.ToString() , true) , port.ToString() ) ;
		}
	}
    #endregion
  }
  }
}
