using System;
using System.Xml;

namespace ObroTo.Xml
{
	/// <summary>
	/// This class handles the $TagChannel.SerialConfiguration node of a XML document
	/// </summary>
	public class AvSerialChannel : AvCommunicationChannel
  {
    /// <summary>
    /// Class TAG
    /// </summary>
    public const string TagSerial = "SerialConfiguration";

    /// <summary>
    /// Serial parameters
    /// </summary>
    public enum Tags
    {
      ComPort ,
      Speed ,
    }

    #region constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="AvSerialChannel"/> class.
    /// </summary>
    /// <param name="node">parent node</param>
    /// <param name="type">Channel type (eg: ChannelTypes.COM1)</param>
    public AvSerialChannel(XmlNode node , ChannelTypes type) : base(node)
    {
      // Types other than COM1 to COM4 are ignored, leaving the type chosen by the base
      // constructor.
      switch(type)
      {
        case ChannelTypes.COM1 :
        case ChannelTypes.COM2 :
        case ChannelTypes.COM3 :
        case ChannelTypes.COM4 :
          ChannelType = type ;
          break ;
      }
    }
    #endregion

    #region Serial attributes
    /// <summary>
    /// Gets/Sets the serial communication channel COM port number
    /// </summary>
    public ChannelTypes COMPort
    {
      get
      {
        ChannelTypes port = ChannelTypes.COM1 ;
        XmlNode xmlData ;
        if ((xmlData = GetNode((TagSerial + "/" + Tags.ComPort.ToString()) , false)) != null)
        {
          // Casting the parse result throws if the stored text is not a ChannelTypes name.
          port = (ChannelTypes)EnumUtil.Parse(typeof(ChannelTypes) , xmlData.InnerText) ;
        }
        return port ;
      }
      set
      {
        // Stored by name, such as "COM2", unlike ChannelType, which is stored as a number.
        SetNodeText(GetNode((TagSerial + "/" + Tags.ComPort.ToString()) , true) , value.ToString()) ;
      }
    }

    /// <summary>
    /// Gets/Sets the serial communication channel baud rate
    /// </summary>
    public UInt32 Speed
    {
      get
      {
        UInt32 baud = 115200 ;
        XmlNode xmlData ;
        if ((xmlData = GetNode((TagSerial + "/" + Tags.Speed.ToString()) , false)) != null)
        {
          baud = Convert.ToUInt32(xmlData.InnerText , 10) ;
        }
        return baud ;
      }
      set
      {
        UInt32 baud = value ;
        SetNodeText(GetNode((TagSerial + "/" + Tags.Speed.ToString()) , true) , baud.ToString() ) ;
      }
    }
    #endregion
  }
}
