using System;
using System.Xml;

namespace ObroTo.Xml
{
  /// <summary>
  /// This class handles the $TagChannel.TCPIPConfiguration node from a XML document
  /// </summary>
  public class AvTCPIPChannel : AvCommunicationChannel
  {
    /// <summary>
    /// Class tag
    /// </summary>
    public const string TagTCPIPConfiguration = "TCPIPConfiguration";

    private enum Tags
    {
      IPAddress ,
      PortNumber ,
    }

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="AvTCPIPChannel"/> class.
    /// </summary>
    /// <param name="node">parent node</param>
    public AvTCPIPChannel(XmlNode node) : base(node)
    {
      // Overrides whatever type the document held, so the channel is always TCPIP.
      ChannelType = ChannelTypes.TCPIP ;
    }
    #endregion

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
        if ((xmlData = GetNode((TagTCPIPConfiguration + "/" + Tags.IPAddress.ToString()) , false)) != null)
        {
          address = xmlData.InnerText ;
        }
        return address ;
      }

      set
      {
        SetNodeText(GetNode((TagTCPIPConfiguration + "/" + Tags.IPAddress.ToString()) , true) , value) ;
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
        if ((xmlData = GetNode((TagTCPIPConfiguration + "/" + Tags.PortNumber.ToString()) , false)) != null)
        {
          // Text outside 0 to 65535 throws instead of returning the default 3001.
          port = Convert.ToUInt16(xmlData.InnerText , 10) ;
        }
        return port ;
      }

      set
      {
        UInt16 port = value;
        SetNodeText(GetNode((TagTCPIPConfiguration + "/" + Tags.PortNumber.ToString()) , true) , port.ToString()) ;
      }
    }
    #endregion
  }
}
