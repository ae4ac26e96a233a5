/*
 * Reads an XmlConversion description from XML and uses it to write values into another XML tree.
 * CreateFromNode reads the target tag, an optional required parent name, the declaration fields
 * and the XmlParam name/value pairs. AppendToNode then either creates the described element or
 * writes a value as element text or as an attribute. A tag containing '::[' selects attribute
 * mode, written as path::[attributeName].
 */
using System;
using System.Xml;
using System.Text;
using System.Collections;
using ObroTo.Xml;

namespace ObroTo.Storage
{
	/// <summary>
	/// Summary description for XmlConvertInfo.
	/// </summary>
	public class XmlConvertInfo
	{
		public XmlConvertInfo()
		{
		}

		#region Constants & Fields
		private const string mstrArgSearchParam = "::[";
		private bool mbIsAttribute;
		private string mstrXmlName = "";
		private string mstrParentName = "";
		private Hashtable mAttributes = new Hashtable();
		private string mstrVersion = "";
		private string mstrEncoding = "";
		private string mstrStandAlone = "";
		#endregion


		#region Properties
		public string Version
		{
			get{ return mstrVersion; }
		}

		public string Encoding
		{
			get{ return mstrEncoding; }
		}

		public string StandAlone
		{
			get{ return mstrStandAlone; }
		}
		#endregion

		public static XmlConvertInfo LoadFromParentNode( XmlNode parentNode )
		{
			XmlConvertInfo ret = null;

			if( parentNode != null )
			{
				XmlNode conversionNode = ElneZo.SelectSingleNode( parentNode, "child::XmlConversion" );
				if( conversionNode != null )
				{
					ret = CreateFromNode( conversionNode );
				}
			}

			return ret;
		}

		public static XmlConvertInfo CreateFromNode( XmlNode node )
		{
			XmlConvertInfo ret = null;

			if( node != null )
			{
				if( node.Name == "XmlConversion" )
				{
					ret = new XmlConvertInfo();
					ret.mstrXmlName = ElneZo.GetNodePropertyString( node, "XmlTag", "" );
					// Attribute mode is decided once, here, from whether the marker appears in the
					// tag.
					ret.mbIsAttribute = ret.mstrXmlName.IndexOf( mstrArgSearchParam ) >= 0;
					ret.mstrParentName = ElneZo.GetNodePropertyString( node, "XmlParent", "" );
					ret.mstrVersion = ElneZo.GetNodePropertyString( node, "Version", "" );
					ret.mstrEncoding = ElneZo.GetNodePropertyString( node, "Encoding", "" );
					ret.mstrStandAlone = ElneZo.GetNodePropertyString( node, "StandAlone", "" );

					IEnumerable _params = ElneZo.SelectNodes( node, "child::XmlParam" );
					foreach( XmlNode paramNode in _params )
					{
						string strName = ElneZo.GetNodeAttributeString( paramNode, "Name", "" );
						string strValue = ElneZo.GetNodeStringContent( paramNode, "" );
						// Params with an empty name or empty content are skipped. A repeated name
						// makes Hashtable.Add throw.
						if( strName.Length > 0 
							&& strValue.Length > 0 )
						{
							ret.mAttributes.Add( strName, strValue );
						}
					}
				}
			}

			return ret;
		}

		public XmlNode AppendToNode( XmlNode nodeParent )
		{
			XmlNode nodeChild = null;

			if( nodeParent != null 
				&& mstrXmlName != "" )
			{
				// Creates the element only when no parent is required, the parent's name matches,
				// or the parent is the document itself.
				if( mstrParentName.Length == 0 
					|| mstrParentName == nodeParent.Name 
					|| nodeParent.Name == "#document" )
				{
					// An XmlDocument's OwnerDocument is null, so a document parent is used
					// directly to create the element.
					XmlDocument doc = typeof(XmlDocument).IsAssignableFrom(nodeParent.GetType()) ? (XmlDocument)nodeParent : nodeParent.OwnerDocument;
					nodeChild = doc.CreateElement( mstrXmlName );

					if( nodeChild != null )
					{
						AddAttributes( nodeChild );
						nodeParent.AppendChild( nodeChild );
					}
				}
			}

			return nodeChild;
		}

		public void AddAttributes( XmlNode node )
		{
			foreach( string strAttrName in mAttributes.Keys )
			{
				ElneZo.SetNodeAttributeText( node, strAttrName, (string)mAttributes[strAttrName] );
			}
		}
				
		public bool AppendToNode( XmlNode nodeParent, string strValue )
		{
			bool bSuccess = false;

			if( nodeParent != null 
				&& mstrXmlName != "" )
			{
				// Unlike the element-creating overload, a document parent passes here only when no
				// parent name is set.
				bSuccess = ( mstrParentName.Length == 0 || mstrParentName == nodeParent.Name );
				if( bSuccess )
				{
					if( mbIsAttribute )
					{
						// For the tag "Item::[id]", the marker is at 4, the argument starts at 7
						// and ']' is at 9, giving attribute "id" on path "Item".
						int iArgSearchPos = mstrXmlName.IndexOf( mstrArgSearchParam);
						int iArgParamStart = iArgSearchPos + mstrArgSearchParam.Length;
						int iArgLength = (mstrXmlName.IndexOf( "]", iArgParamStart )) - iArgParamStart;
						string strArgName = mstrXmlName.Substring( iArgParamStart, iArgLength );
						string strXPath = mstrXmlName.Substring( 0, iArgSearchPos );

						XmlNamespaceManager nsManager = null;
						XmlNode nodeToSetAttr = ElneZo.GetNodeRef( nodeParent, strXPath, nsManager, false );
						ElneZo.SetNodeAttributeText( nodeToSetAttr, strArgName, strValue );
					}
					else
					{
						XmlNode nodeToSetAttr = null;
						// Element mode sets the element's text, then copies the XmlParam
						// attributes onto that element when there are any.
						ElneZo.SetNodePropertyString( nodeParent, mstrXmlName, strValue );
						if( mAttributes.Count > 0 )
						{
							nodeToSetAttr = ElneZo.SelectSingleNode( nodeParent, mstrXmlName );
							if( nodeToSetAttr != null )
							{
								this.AddAttributes( nodeToSetAttr );
							}
						}
					}
				}
			}

			return bSuccess;
		}
	}
}
