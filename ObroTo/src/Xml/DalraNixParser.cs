using System;
using System.Xml;

namespace ObroTo.Xml
{
	/// <summary>
	/// base class for xml based objects
	/// </summary>
	public abstract class DalraNixParser
	{
    /// <summary>
    /// Defines if the XML Document tree was modified
    /// </summary>
		public bool Modified;

    /// <summary>
    /// Node holder this class represents
    /// </summary>
    public XmlNode AssociatedNode
    {
      get
      {
        return mNode ;
      }
      set
      {
        mNode = value ;
      }
    }
    protected XmlNode mNode ;

    /// <summary>
    /// Initializes a new instance of the <see cref="DalraNixParser"/> class.
    /// </summary>
    /// <param name="node">Node holder this class represents.</param>
    public DalraNixParser(XmlNode node)
    {
		// The node may be null; every accessor then returns its default and creates nothing.
		mNode = node;
    }

    #region Parsing
    /// <summary>
    /// Determines whether this object represents the specified node.
    /// </summary>
    /// <param name="node">Node holder to test for</param>
    /// <returns>
    /// 	<c>true</c> if [is same type] [the specified node]; otherwise, <c>false</c>.
    /// </returns>
    public bool IsSameType(XmlElement node)
	{
		bool result = false ;
		if (mNode != null)
		{
			// Compares element names only, not contents or namespaces.
			result = (mNode.Name==node.Name) ;
		}
		return result ;
		}

		#region Used to easily access xml info
    /// <summary>
    /// Gets the attribute.
    /// </summary>
    /// <param name="strName">Name of the attribute.</param>
    /// <param name="bCreate">if set to <c>true</c> , attribute is created if not found.</param>
    /// <returns>the attribute object or null if it was not found and not created.</returns>
		protected XmlAttribute GetAttribute(string strName , bool bCreate)
		{
			XmlAttribute xmlAttr = null ;

			if (mNode != null)
			{
				xmlAttr = mNode.Attributes[strName] ;

				if (xmlAttr == null)
				{
					if (bCreate)
					{
						// A created attribute has no value until one is set, so it is appended
						// empty.
						if ((xmlAttr = mNode.OwnerDocument.CreateAttribute(strName)) != null)
						{
							mNode.Attributes.Append(xmlAttr) ;
						}
					}
				}
			}
			return xmlAttr ;
		}

    /// <summary>
    /// Seeks the specified attribute on the current <see cref="DalraNixParser"/>.
    /// </summary>
    /// <param name="strName">Name of the attribute.</param>
    /// <returns>the value of the attribute or "" if not found.</returns>
    protected string GetAttributeText(string strName)
		{
			string strAttr = "" ;
			XmlAttribute xmlAttr = GetAttribute(strName , false);
			if (xmlAttr != null)
			{
				// Building a text node from the value returns the same string as the attribute
				// value.
				strAttr = (xmlAttr.OwnerDocument.CreateTextNode( xmlAttr.Value)).Value ;
			}
			return strAttr ;
		}

    /// <summary>
    /// Seeks the specified node on the current <see cref="DalraNixParser"/>.
    /// </summary>
    /// <param name="strName">Name of the node ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="bCreate">if set to <c>true</c> , node is created if not found.</param>
    /// <returns>the XmlNode if found ; null otherwise.</returns>
		protected XmlNode GetNode(string strName , bool bCreate)
		{
			XmlNode matchingNode = null ;

			if (mNode != null)
			{
				// The name may be a '/'-separated path relative to this node.
				matchingNode = ElneZo.SelectSingleNode(mNode , strName) ;
				if (matchingNode == null)
				{
					if (bCreate)
					{
						matchingNode = CreateNode(mNode.OwnerDocument , mNode , strName) ;
					}
				}
			}

			return matchingNode ;
		}

    /// <summary>
    /// Creates the specified node.
    /// </summary>
    /// <param name="doc">Xml document that holds the node.</param>
    /// <param name="parent">Parent node.</param>
    /// <param name="strNodeName">Name of the node.</param>
    /// <returns>The created node if successful; null otherwise.</returns>
    protected XmlNode CreateNode(XmlDocument doc , XmlNode parent , string strNodeName)
		{
			XmlNode matchingNode = null ;

			// An empty name creates nothing and returns null.
			if (doc != null && strNodeName.Length > 0 )
			{
				// Each path segment is reused if it exists and created otherwise, so "A/B/C" adds
				// only the missing levels and returns the deepest node.
				string[] strList = strNodeName.Split('/') ;
				foreach(string strSubName in strList)
				{
					if ((matchingNode = ElneZo.SelectSingleNode(parent , strSubName)) == null)
					{
						if ((matchingNode = doc.CreateNode(XmlNodeType.Element , strSubName , "" )) != null)
						{
							// AppendChild returns the appended node, which becomes the parent for
							// the next segment.
							parent = parent.AppendChild(matchingNode);
						}
						else
						{
							break ;
						}
					}
					else
					{
						parent = matchingNode ;
					}
				}
			}

			return matchingNode ;
		}

    /// <summary>
    /// Seeks the specified node on the current <see cref="DalraNixParser"/>.
    /// </summary>
    /// <param name="strName">Name of the node ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <returns>the value of the node if found ; "" otherwise.</returns>
    protected string GetNodeText(string strName)
		{
			string strNode = "" ;
			XmlNode node = GetNode(strName , false) ;
			if (node != null)
			{
				strNode = (node.OwnerDocument.CreateTextNode(node.InnerText)).Value ;
			}
			return strNode ;
		}

    /// <summary>
    /// Sets the node's text .
    /// </summary>
    /// <param name="node">The node to which set the text.</param>
    /// <param name="strText">The text.</param>
    /// <returns>the XmlText associated with the given string ; null if no node was null</returns>
		protected XmlText SetNodeText(XmlNode node , string strText)
		{
			XmlText text = null ;

			if (node != null)
			{
				text = node.OwnerDocument.CreateTextNode(strText) ;
				// Clearing InnerText first removes the old children so the node holds only the new
				// text.
				node.InnerText = "" ;
				node.AppendChild(text) ;
				Modified = true ;
			}
			return text ;
		}

    /// <summary>
    /// Sets the attribute's text .
    /// </summary>
    /// <param name="node">The node to which set the text.</param>
    /// <param name="strText">The text.</param>
    /// <returns>the XmlText associated with the given string ; null if no node was null</returns>
		protected XmlText SetAttributeText(XmlAttribute attr , string strText)
		{
			XmlText text = null ;

			if (attr != null)
			{
				text = attr.OwnerDocument.CreateTextNode(strText) ;
				// Clearing the value first keeps the appended text as the attribute's only
				// content.
				attr.Value = "" ;
				attr.AppendChild(text) ;
			}
			return text ;
		}

    /// <summary>
    /// Deeps the specified node.
    /// </summary>
    /// <param name="root">The root.</param>
    /// <param name="strSectionName">Name of the node; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <returns>the XmlNode if found ; null otherwise.</returns>
		public static XmlNode DeepSeek(XmlNode root , string strSectionName)
		{
			XmlNode matchingNode = null ;

			// Checks this node first, then searches the children depth-first and returns the first
			// match found.
			if (root != null && typeof(XmlNode).IsAssignableFrom(root.GetType()))
			{
				if ((matchingNode = ElneZo.SelectSingleNode(root , strSectionName)) == null)
				{
					foreach (XmlNode node in root.ChildNodes)
					{
						if ((matchingNode = DeepSeek(node , strSectionName)) != null)
						{
							break ;
						}
					}
				}
			}

			return matchingNode ;
		}
    #endregion

    #region I/O used to easily access & modify xml info
    //
    //  basic accessor for common types -  "R/W"
    //
    /// <summary>
    /// Determines where the element is located
    /// </summary>
		public enum XmlElementType
    {
      /// <summary>
      /// Node
      /// </summary>
    Node ,

      /// <summary>
      /// Attribute
      /// </summary>
    Attribute
    };
    /// <summary>
    /// Sets the value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="sValue">Value to set in the node/attribute.</param>
    public void SetString(string strNodeName , XmlElementType eElementType , string sValue)
    {
      switch (eElementType)
      {
        case XmlElementType.Node :
        {
          XmlNode node = GetNode(strNodeName , true);
          if (node != null) SetNodeText(node , sValue);
        } ;
        break ;

        case XmlElementType.Attribute :
        {
          XmlAttribute attribute = GetAttribute(strNodeName , true);
          if (attribute != null) SetAttributeText(attribute , sValue);
        } ;
        break ;
      }
      // Set even when no node or attribute could be created, for example when the node is null.
      Modified = true ;
    }

    /// <summary>
    /// Sets the unsigned  integer held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="uiValue">Value to set in the node/attribute.</param>
    public void SetUInt(string strNodeName , XmlElementType eElementType , UInt32 uiValue)
    {
      SetString( strNodeName , eElementType , uiValue.ToString() ) ;
    }

    /// <summary>
    /// Sets the signed  integer held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="iValue">Value to set in the node/attribute.</param>
    public void SetInt(string strNodeName , XmlElementType eElementType , Int32 iValue)
    {
      SetString( strNodeName , eElementType , iValue.ToString() ) ;
    }

    /// <summary>
    /// Sets the floating-point number held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="dValue">Value to set in the node/attribute.</param>
    public void SetFloating(string strNodeName , XmlElementType eElementType , double dValue)
    {
      // Uses ElneZo.GlobalXmlCulture, the same culture GetDouble parses with.
      SetString( strNodeName , eElementType , dValue.ToString(ElneZo.GlobalXmlCulture) ) ;
    }

    /// <summary>
    /// Sets the boolean held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="bValue">Value to set in the node/attribute.</param>
    public void SetBool(string strNodeName , XmlElementType eElementType , bool bValue)
    {
      SetString( strNodeName , eElementType , bValue.ToString() ) ;
    }

    /// <summary>
    /// Gets the value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="sDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public string GetString(string strNodeName , XmlElementType eElementType , string sDefault)
    {
      // Returned as is when the element is missing, so the typed getters parse the default's own
      // text.
      string result = sDefault ;
      switch (eElementType)
      {
        case XmlElementType.Node :
        {
          XmlNode node = GetNode(strNodeName , false);
          if (node != null) 
            result = (node.OwnerDocument.CreateTextNode(node.InnerText)).Value ;
        } ;
        break ;

        case XmlElementType.Attribute :
        {
          XmlAttribute attr = GetAttribute(strNodeName , false);
          if (attr != null)
            result = (attr.OwnerDocument.CreateTextNode(attr.InnerText)).Value ;
        } ;
        break ;
      }

      return result ;
    }

    /// <summary>
    /// Gets the Unsigned 64 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="uiDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public UInt64 GetUInt64(string strNodeName , XmlElementType eElementType , UInt64 uiDefault)
    {
      // NumberStyles.None rejects signs, spaces and separators; a malformed value throws instead
      // of falling back to the default.
      return UInt64.Parse(GetString( strNodeName , eElementType , uiDefault.ToString() ) , System.Globalization.NumberStyles.None , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Unsigned 32 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="uiDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public UInt32 GetUInt32(string strNodeName , XmlElementType eElementType , UInt32 uiDefault)
    {
      return UInt32.Parse(GetString( strNodeName , eElementType , uiDefault.ToString() ) , System.Globalization.NumberStyles.None , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Unsigned 16 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="uiDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public UInt16 GetUInt16(string strNodeName , XmlElementType eElementType , UInt32 uiDefault)
    {
      // The default is UInt32, so a default above 65535 throws when the element is missing.
      return UInt16.Parse(GetString( strNodeName , eElementType , uiDefault.ToString() ) , System.Globalization.NumberStyles.None , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Unsigned 8 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="ucDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public byte GetByte(string strNodeName , XmlElementType eElementType , byte ucDefault)
    {
      return byte.Parse(GetString( strNodeName , eElementType , ucDefault.ToString() ) , System.Globalization.NumberStyles.None , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Signed 64 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="iDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public Int64 GetInt64(string strNodeName , XmlElementType eElementType , Int64 iDefault)
    {
      // Only a leading sign is allowed; surrounding whitespace makes the parse throw.
      return Int64.Parse(GetString( strNodeName , eElementType , iDefault.ToString() ) , System.Globalization.NumberStyles.AllowLeadingSign , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Signed 32 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="iDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public Int32 GetInt32(string strNodeName , XmlElementType eElementType , Int32 iDefault)
    {
      return Int32.Parse(GetString( strNodeName , eElementType , iDefault.ToString() ) , System.Globalization.NumberStyles.AllowLeadingSign , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the Signed 16 bits integer value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="iDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public Int16 GetInt16(string strNodeName , XmlElementType eElementType , Int16 iDefault)
    {
      return Int16.Parse(GetString( strNodeName , eElementType , iDefault.ToString()) , System.Globalization.NumberStyles.AllowLeadingSign , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the character value held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="cDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public char GetChar(string strNodeName , XmlElementType eElementType , char cDefault)
    {
      char charvalue = '\0' ;
      // Throws unless the text is exactly one character.
      charvalue = Char.Parse(GetString( strNodeName , eElementType , cDefault.ToString()) );
      return charvalue ;
    }

    /// <summary>
    /// Gets the single floating-point number held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="fDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public float GetFloat(string strNodeName , XmlElementType eElementType , float fDefault)
    {
      // Parsed with the current culture, unlike GetDouble.
      return Single.Parse(GetString( strNodeName , eElementType , fDefault.ToString() ) ) ;
    }

    /// <summary>
    /// Gets the double floating-point number held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="dDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public double GetDouble(string strNodeName , XmlElementType eElementType , double dDefault)
    {
      return Double.Parse(GetString( strNodeName , eElementType , dDefault.ToString(ElneZo.GlobalXmlCulture) ) , ElneZo.GlobalXmlCulture ) ;
    }

    /// <summary>
    /// Gets the boolean held by the node/attribute.
    /// </summary>
    /// <param name="strNodeName">Name of the node/attribute ; you can use '/' if you want to precise the full path of the attribute.</param>
    /// <param name="eElementType">Type of element (<see cref="ObroTo.Xml.DalraNixParser.XmlElementType">XmlElementType</see>)</param>
    /// <param name="bDefault">Default value if element is not found.</param>
    /// <returns>the value held by the node/attribute; the default value if not found.</returns>
    public bool GetBool(string strNodeName , XmlElementType eElementType , bool bDefault)
    {
      return Boolean.Parse(GetString( strNodeName , eElementType , bDefault.ToString() ) ) ;
    }

    /// <summary>
    /// Gets the enum value from the xml string.
    /// </summary>
    /// <param name="type">Type of enum.</param>
    /// <param name="strString">String holding value.</param>
    /// <returns>the value of the enum if <paramref name="strString"/> is valid for the enumeration ;
    /// null otherwise</returns>
    public static object GetEnumValueFromString(Type type , string strString)
    {
      object value = null ;

      try
      {
        // Returns null, not an exception, for unknown names or a non-enum type.
        value = Enum.Parse(type , strString);
      }
      catch (Exception)
      {
      }

      return value ;
    }
	#endregion
	#endregion
	}

}
