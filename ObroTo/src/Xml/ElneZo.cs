using System;
using System.Xml;
using System.Globalization;
using System.Collections;

namespace ObroTo.Xml
{
	/// <summary>
	/// This class is just a helper to handle the XML XPATH way and some other way.
	/// </summary>
	public class ElneZo
	{
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public ElneZo()
		{
		}
		#endregion


		/// <summary>
		/// Culture used for every number parsed from or written to XML, so files read the same on
		/// any machine regardless of the user's regional settings.
		/// </summary>
		private static readonly CultureInfo mGlobalXmlCulture; // culture info globally used to read & write XML

		/// <summary>
		/// Picks the culture with LCID 1033 from all installed cultures; only if none matches does
		/// it fall back to the current culture, and then number formats follow the user's locale.
		/// </summary>
		static ElneZo()
		{	
			// find a culture which is compatible for any culture
			// try to find the english culture info
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
			if (cultures != null)
			{
				foreach (CultureInfo ci in cultures)
				{
					if (ci.LCID == 1033)
					{
						mGlobalXmlCulture = ci;
						break; // stop the loop
					}
				}
			}

			// if not found enough, currentculture will do it
			if (mGlobalXmlCulture == null)
				mGlobalXmlCulture = CultureInfo.CurrentCulture;
		}



		public static CultureInfo GlobalXmlCulture
		{
			get { return mGlobalXmlCulture; }
		}			

		/// <summary>
		/// Get an Xml node reference by Xpath (relative) or create it if not found
		/// for specific cases where its necessary to create it because we need it
		/// </summary>
		/// <param name="nodeParent">XmlNode, parent node to search into</param>
		/// <param name="nodePath">string, XPATH relative to the node parent passed in argument</param>
		/// <param name="nsmgr">XmlNamespaceManager; xml namespace manager to deal with to find the property</param>
		/// <returns>XmlNode, returned node object reference</returns>
		
		public static XmlNode GetNodeRef(XmlNode nodeParent, string nodePath, XmlNamespaceManager nsmgr)
		{

			return GetNodeRef(nodeParent, nodePath, nsmgr, true);
		}

		public static XmlNode GetNodeRef(XmlNode nodeParent, string nodePath, XmlNamespaceManager nsmgr, bool bReturnFirstLevel)
		{
			return GetNodeRef(nodeParent, nodePath, nsmgr, bReturnFirstLevel, true);
		}
		/// <summary>
		/// Get an Xml node reference by Xpath (relative) or create it if not found
		/// for specific cases where its necessary to create it because we need it
		/// </summary>
		/// <param name="nodeParent">XmlNode, parent node to search into</param>
		/// <param name="nodePath">string, XPATH relative to the node parent passed in argument</param>
		/// <param name="autoCreateWhenNotFound">bool, set to true to auto create the node when not found</param>
		/// <param name="nsmgr">XmlNamespaceManager; xml namespace manager to deal with to find the property</param>
		/// <param name="bReturnFirstLevel">if true, will return a node 1st level relative to parent passed as argument;  
		/// if false, will return the very deepest node we have searched for</param>
		/// <returns>XmlNode, returned node object reference</returns>
		public static XmlNode GetNodeRef(XmlNode nodeParent, string nodePath, XmlNamespaceManager nsmgr, bool bReturnFirstLevel, bool autoCreateWhenNotFound)
		{
			XmlNode xnRet = null;
			// Split up front because both the auto-create walk and the first-level lookup below
			// need the individual path segments; a path with no '/' gives one segment.
			string[] arrNodes = nodePath.Split(new char[]{'/'});

			if (nodeParent != null)
			{
				// The full path is tried first; segment-by-segment creation runs only when the
				// whole path is missing.
				if ( (xnRet = SelectSingleNode(nodeParent, nodePath, nsmgr)) == null)
				{
					if (autoCreateWhenNotFound)
					{
						XmlNode xnParent = nodeParent;
						// Each segment is looked up under the node reached so far and appended
						// only if absent, so existing intermediate nodes are reused rather than
						// duplicated.
						foreach (string strChild in arrNodes)
						{
							if ( (xnRet = SelectSingleNode(xnParent, strChild, nsmgr)) == null)
							{
								// Elements are created from the original parent's document, so
								// every created node belongs to the same document as nodeParent.
								xnRet = xnParent.AppendChild(nodeParent.OwnerDocument.CreateElement(strChild));
							}

							// The loop leaves xnRet on the deepest segment, which is what callers
							// passing bReturnFirstLevel = false receive.
							xnParent = xnRet;
						}
					}
				}
			}

			// force to return the first level node relative to parent, 
			if (bReturnFirstLevel)
				xnRet = SelectSingleNode(nodeParent, "child::" + arrNodes[0]);


			return xnRet;
		}
		/// <summary>
		/// Get a property within an Xml node by name ; return the given default value
		/// if the property was not found in the xml tree
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="PropName"></param>
		/// <param name="Default"></param>
		/// <returns></returns>
		public static string GetNodePropertyString(XmlNode Parent, string PropName, string Default)
		{
			string sRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if (xn != null)
				{
					// Any failure, including a null parent, is swallowed and the default is
					// returned.
					sRet = xn.OwnerDocument.CreateTextNode(xn.InnerText).Value;
				}
			}
			catch 
			{

			}

			return sRet;
		}

		/// <summary>
		/// retrieve the string defined within the xml node; 
		/// pass by the Ownerdocument.CreateTextNode as it provides the way to get UTF8 encoding when needed
		/// </summary>
		/// <param name="node"></param>
		/// <param name="strDefault"></param>
		/// <returns></returns>
		public static string GetNodeStringContent(XmlNode node, string strDefault)
		{
			// A null node, or any exception while reading it, yields strDefault.
			string sRet = strDefault;
			try
			{
				if (node != null)
				{
					sRet = node.OwnerDocument.CreateTextNode(node.InnerText).Value;
				}
			}
			catch
			{
				sRet = strDefault;
			}

			return sRet;
		}

		/// <summary>
		/// retrieve a string property within an xml node.
		/// if parameter objToFill does not specify an object, we need to create it
		/// if parameter objToFill specify an object, use it to load the property string into it
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="propertyName"></param>
		/// <param name="objToFill"></param>
		/// <returns></returns>
		public static object GetNodePropertyObject(XmlNode parentNode, string propertyName, object objToFill)
		{
			try
			{
				// If the property is absent or deserialization throws, the passed-in objToFill is
				// returned unchanged.
				XmlNode xnProp = SelectSingleNode(parentNode, propertyName);
				if (xnProp != null)
				{
					// default behaviour : specify property name
					objToFill = StXmlSerializer.DeserializeObject(objToFill, xnProp);
				}
			}
			catch {}
			return objToFill;
		}

		public static void SetNodePropertyObject(XmlNode parentNode, string propertyName, object propertyValue)
		{
			// Calls the three-argument overload, so the returned node is the first-level child of
			// parentNode, not the deepest node of a nested path.
			XmlNode xndest = GetNodeRef(parentNode, propertyName, null);
			StXmlSerializer.SerializeObject(propertyValue, xndest);
		}

		/// <summary>
		/// Returns the index of the first Lookup entry equal to the trimmed text, compared
		/// case-insensitively; e.g. text " On " with Lookup {"off","on"} gives 1. No match keeps
		/// Default.
		/// </summary>
		public static long GetNodePropertyStringLookup(XmlNode Parent, string PropName, string[] Lookup, long Default)
		{
			long iRet = (long)Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if (xn != null)
				{
					string sValue = xn.InnerText.ToLower().Trim();
					for (int idx = 0; idx < Lookup.GetLength(0); idx++)
					{
						string sCur = Lookup[idx].ToLower();
						if (sCur == sValue)
						{
							iRet = idx;
							break;
						}
					}
				}
			}
			catch 
			{
			}
			return iRet;
		}


		public static long GetNodeAttributeStringLookup(XmlNode Parent, string PropName, string[] Lookup, long Default)
		{
			long iRet = (long)Default;
			try
			{
				// Unlike the element variant, the attribute value is not trimmed before
				// comparison.
				string sValue = GetNodeAttributeString(Parent, PropName, "");
				for (int idx = 0; idx < Lookup.GetLength(0); idx++)
				{
					string sCur = Lookup[idx].ToLower();
					if (sCur == sValue.ToLower())
					{
						iRet = idx;
						break;
					}
				}
			}
			catch 
			{
			}
			return iRet;
		}


		public static UInt16 GetNodePropertyUInt16(XmlNode parent, string propertyName, UInt16 defaultValue)
		{
			UInt16 ui16Ret = defaultValue;
			// Read as 32-bit and narrowed only when it fits; e.g. 70000 exceeds 65535 and the
			// default is kept.
			UInt32 ui32Val = GetNodePropertyUInt32(parent, propertyName, defaultValue);
			if (ui32Val <= UInt16.MaxValue && ui32Val >= UInt16.MinValue)
				ui16Ret = (UInt16)ui32Val;
			return ui16Ret;
		}
	
		public static UInt32 GetNodePropertyUInt32(XmlNode parent, string propertyName, UInt32 defaultValue)
		{
			UInt32 uRet = defaultValue;
			try
			{
				XmlNode xn = SelectSingleNode(parent, propertyName);
				if (xn != null)
				{
					if (xn.InnerText.Length > 0)
					{
						// NumberStyles.Number allows group separators and a decimal point, read
						// with the global XML culture's separators.
						uRet = UInt32.Parse(xn.InnerText, NumberStyles.Number, GlobalXmlCulture.NumberFormat);
					}
				}
			}
			catch 
			{
			}
			return uRet;
		}

		public static UInt64 GetNodePropertyUInt64(XmlNode parent, string propertyName, UInt64 defaultValue)
		{
			UInt64 uRet = defaultValue;
			try
			{
				XmlNode xn = SelectSingleNode(parent, propertyName);
				if (xn != null)
				{
					if (xn.InnerText.Length > 0)
					{
						uRet = UInt64.Parse(xn.InnerText, NumberStyles.Number, GlobalXmlCulture.NumberFormat);
					}
				}
			}
			catch 
			{
			}
			return uRet;
		}

			 
		public static Int16 GetNodePropertyInt16(XmlNode parent, string propertyName, Int16 defaultValue)
		{
			Int16 i16Ret = defaultValue;
			// Values outside -32768..32767 fall back to the default instead of wrapping.
			Int32 i32Val = GetNodePropertyInt32(parent, propertyName, (Int32)defaultValue);
			if (i32Val <= Int16.MaxValue && i32Val >= Int16.MinValue)
				i16Ret = (Int16)i32Val;
			return i16Ret;

		}
		public static Int32 GetNodePropertyInt32(XmlNode parent, string propertyName, Int32 defaultValue)
		{
			Int32 iRet = defaultValue;
			try
			{
				XmlNode xn = SelectSingleNode(parent, propertyName);
				if (xn != null)
				{
					if (xn.InnerText.Length > 0)
					{
						// Uses the default Integer style, so group separators are rejected here,
						// unlike the unsigned readers; a parse failure keeps the default.
						iRet = Int32.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
					}
				}
			}
			catch 
			{
			}
			return iRet;
		}

		/// <summary>
		/// This overload is selected by passing an Int64 default, and it parses the full 64-bit
		/// range.
		/// </summary>
		public static Int64 GetNodePropertyInt32(XmlNode parent, string propertyName, Int64 defaultValue)
		{
			Int64 iRet = defaultValue;
			try
			{
				XmlNode xn = SelectSingleNode(parent, propertyName);
				if (xn != null)
				{
					if (xn.InnerText.Length > 0)
					{
						iRet = Int64.Parse(xn.InnerText, NumberStyles.Number, GlobalXmlCulture.NumberFormat);
					}
				}
			}
			catch 
			{
			}
			return iRet;
		}

		public static long GetNodePropertyLong(XmlNode Parent, string PropName, long Default)
		{
			long iRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if ((xn != null) && (xn.InnerText.Length > 0))	
				{
					// Parsed as Int64 so the full long range is read; invalid text throws and
					// yields Default.
					iRet = Int64.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch 
			{
				iRet = Default;
			}
			return iRet;
		}

		
		public static bool GetNodePropertyBool(XmlNode Parent, string PropName, bool Default)
		{
			bool bRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				// Accepts "true", "yes", "on" in any case, and exactly "1" or "-1"; any other
				// text gives false. A missing node, or an exception, gives Default.
				if ((xn != null) && ((string)xn.InnerText.ToLower() == "true" || (string)xn.InnerText.ToLower()=="yes" || (string)xn.InnerText == "1" || (string)xn.InnerText == "-1" || (string)xn.InnerText.ToLower() == "on"))	
					bRet = true;
				else if (xn != null)
					bRet = false;
			}
			catch {}
			return bRet;
		}
		public static int GetNodePropertyInt(XmlNode Parent, string PropName, int Default)
		{
			int iRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if ( (xn != null) && (xn.InnerText.Length > 0) )	
				{
					iRet = Int32.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch 
			{
			}
			return iRet;
		}
		public static double GetNodePropertyDouble(XmlNode Parent, string PropName, double Default)
		{
			double fRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if ( (xn != null) && (xn.InnerText.Length > 0) )	
				{
					fRet = Double.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch {}
			return fRet;
		}
		public static Single GetNodePropertyFloat(XmlNode Parent, string PropName, Single Default)
		{
			Single fRet = Default;
			try
			{
				XmlNode xn = SelectSingleNode(Parent, PropName);
				if ( (xn != null) && (xn.InnerText.Length > 0) )	
				{
					fRet = Single.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch {}
			return fRet;
		}
		public static void SetNodePropertyString(XmlNode Parent, string PropName, string PropValue)
		{
			// Passes false, so the deepest node of a nested path is written, created along the way
			// if missing.
			XmlNode xn = GetNodeRef(Parent, PropName, null, false);
				
			// Existing children are cleared before the new text node is appended, so repeated
			// calls leave a single value instead of concatenating.
			xn.InnerText = "";
			XmlText newText = xn.OwnerDocument.CreateTextNode(PropValue);
			xn.AppendChild(newText);
		}
		public static void SetNodePropertyLong(XmlNode Parent, string PropName, long PropValue)
		{
			XmlNode xn = GetNodeRef(Parent, PropName, null, false);
				
			// Written with the same global culture used by the readers so the value round-trips.
			xn.InnerText = PropValue.ToString(GlobalXmlCulture.NumberFormat);
		}
		public static void SetNodePropertyULong(XmlNode Parent, string PropName, UInt64 PropValue)
		{
			XmlNode xn = GetNodeRef(Parent, PropName, null, false);
				
			xn.InnerText = PropValue.ToString(GlobalXmlCulture.NumberFormat);
		}
		public static void SetNodePropertyInt(XmlNode Parent, string PropName, int PropValue)
		{
			XmlNode xn = GetNodeRef(Parent, PropName, null, false);
				
			xn.InnerText = PropValue.ToString(GlobalXmlCulture.NumberFormat);
		}

		public static string GetNodeAttributeString(XmlNode Parent, string PropName, string Default)
		{
			string sRet = Default;
			try
			{
				XmlNode xn = Parent.Attributes.GetNamedItem(PropName);
				if (xn != null)
				{
					sRet = xn.OwnerDocument.CreateTextNode(xn.InnerText).Value;
				}
			}
			catch 
			{

			}

			return sRet;
		}

		public static bool GetNodeAttributeBool(XmlNode Parent, string PropName, bool Default)
		{
			try
			{
				// A missing attribute returns the default as "true" or "false", which the test
				// below maps back to the same bool.
				string strVal = GetNodeAttributeString(Parent, PropName, Default ? "true" : "false");
				if ((strVal.ToLower() == "true" || strVal.ToLower()=="yes" || strVal == "1" || strVal == "-1" || strVal.ToLower() == "on"))	
					return true;
				else
					return false;
			}
			catch
			{
				return Default;
			}
		}

		public static long GetNodeAttributeLong(XmlNode Parent, string PropName, long Default)
		{
			long iRet = Default;
			try
			{
				XmlNode xn = Parent.Attributes.GetNamedItem(PropName);
				if ( (xn != null) && (xn.InnerText.Length > 0) )	
				{
					// Int64 parsing, so attribute values outside the Int64 range return Default.
					iRet = Int64.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch 
			{
			}
			return iRet;
		}

		public static float GetNodeAttributeFloat(XmlNode Parent, string PropName, float Default)
		{
			float fRet = Default;
			try
			{
				XmlNode xn = Parent.Attributes.GetNamedItem(PropName);
				if ( (xn != null) && (xn.InnerText.Length > 0) )	
				{
					fRet = Single.Parse(xn.InnerText, GlobalXmlCulture.NumberFormat);
				}
			}
			catch {}
			return fRet;
		}
		#region Helper methods
		/// <summary>
		/// A missing attribute is appended only when bCreate is true; a null node always yields
		/// null.
		/// </summary>
		private static XmlAttribute GetAttribute(XmlNode node, string strName, bool bCreate)
		{
			XmlAttribute attr = null;

			if (node != null)
			{
				attr = node.Attributes[strName];

				if (attr == null)
				{
					if (bCreate)
					{
						if ( (attr = node.OwnerDocument.CreateAttribute(strName)) != null)
						{
							node.Attributes.Append(attr);
						}
					}
				}
			}

			return attr;
		}
		public static XmlText SetNodeAttributeText(XmlNode parent, string attributeName, string value)
		{
			XmlText xt = null;
			XmlAttribute attr;

			if ( (attr = GetAttribute(parent, attributeName, true)) != null)
			{
				xt = SetAttributeText(attr, value);
			}

			return xt;
		}
		private static XmlText SetAttributeText(XmlAttribute attr, string strText)
		{
			XmlText xt = null;

			if (attr != null)
			{
				xt = attr.OwnerDocument.CreateTextNode(strText);
				// Clears any previous content so the appended text node becomes the whole value.
				attr.Value = "";	// clears the attribute content
				attr.AppendChild(xt);
			}

			return xt;
		}
		#endregion

		#region XmlNode Xpath abstraction layer for CF V1.0 compatibilty

		/// <summary>
		/// Select a single XMLNode by XPATH format string
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="xPath"></param>
		/// <returns></returns>
		public static XmlNode SelectSingleNode(XmlNode parent, string xPath)
		{
			return SelectSingleNode(parent, xPath, null);
		}

		public static XmlNode SelectSingleNode(XmlNode parent, string xPath, XmlNamespaceManager nameSpace)
		{
			XmlNode xnRet = null;
			// A null parent throws here; the getters that call this catch it and return their
			// defaults.
			xnRet = parent.SelectSingleNode(xPath, nameSpace);
			return xnRet;
		}

		/// <summary>
		/// Manual matcher supporting only a plain name, "child::name" or "descendant::name"; any
		/// other axis throws InvalidOperationException. Matching is by exact node name.
		/// </summary>
		private static XmlNode SelectSingleNodeCF1(XmlNode parent, string xPath, XmlNamespaceManager nameSpace)
		{
			XmlNode xnRet = null;

			int iChildIndex = -1;
			string strNode;
			bool bDescendants = false;

			foreach (XmlNode xn in parent.ChildNodes)
			{
				if ( bDescendants = (iChildIndex = xPath.IndexOf("descendant::")) >= 0)
				{
					strNode = xPath.Substring(iChildIndex + "descendant::".Length);
				}
				else if ((iChildIndex = xPath.IndexOf("child::")) >= 0)
				{
					strNode = xPath.Substring(iChildIndex + "child::".Length);
				}
				else 
				{
					if ((iChildIndex = xPath.IndexOf("::")) >= 0)
					{
						throw new System.InvalidOperationException("This xPath operation is not supported under CF V1.0 ");
					}
					else
						strNode = xPath;
				}


				if (xn.Name == strNode)
				{
					xnRet = xn;
				}
				else if (bDescendants)
				{
					// Descendant search is depth-first and stops at the first match in document
					// order.
					xnRet = SelectSingleNodeCF1(xn, xPath, nameSpace);
				}
				
				
				if (xnRet != null)
					break;
			}
			



			return xnRet;
		}
		public static IEnumerable SelectNodes(XmlNode parent, string xPath)
		{
			IEnumerable Collection = null;

			Collection = parent.SelectNodes(xPath);

			return Collection;
		}

		private static IEnumerable SelectNodesCF1(XmlNode parent, string xPath)
		{
			ArrayList alRet = new ArrayList();

			// The clone is never read.
			XmlNode xnCur = parent.Clone();

			int iChildIndex =-1;
			string strNode;
			bool bDescendants = false;

			foreach (XmlNode xn in parent.ChildNodes)
			{
				if (bDescendants = ((iChildIndex = xPath.IndexOf("descendant::")) >= 0))
				{
					strNode = xPath.Substring(iChildIndex + "descendant::".Length);
				}
				else if ((iChildIndex = xPath.IndexOf("child::")) >= 0)
				{
					strNode = xPath.Substring(iChildIndex + "child::".Length);
				}
				else 
				{
					if ((iChildIndex = xPath.IndexOf("::")) >= 0)
					{
						throw new System.InvalidOperationException("This xPath operation is not supported under CF V1.0 ");
					}
					else
						strNode = xPath;
				}


				// Collects every matching direct child, plus matches inside non-matching children
				// when the path uses descendant::.
				if (xn.Name == strNode)
				{
					alRet.Add(xn);
				}
				else if (bDescendants)
				{
					IEnumerable subEnumerable = SelectNodesCF1(xn, xPath);
					foreach (object node1 in subEnumerable)
					{
						alRet.Add(node1);
					}
				}
				
				
			}


			
			return alRet;

		}
		#endregion


	}
}
