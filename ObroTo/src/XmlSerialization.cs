/*
 * Stores an object as SOAP-formatted XML inside a named child of an XML node and reads it back.
 * SerializeToNode and SerializeFromNode must use the same parent and node name, since both resolve
 * the node through ElneZo.GetNodeRef.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.IO;
using System.Xml;

using ObroTo.Xml;

namespace ObroTo
{
	/// <summary>
	/// Summary description for XmlSerialization.
	/// </summary>
	public class XmlSerialization
	{
		public XmlSerialization()
		{
		}

		public static void SerializeToNode(XmlNode nodeParent, string nodeName, Object obSrc)
		{
			MemoryStream ms = new MemoryStream(2048); 
			SoapFormatter formatter = new SoapFormatter();
			// The object's type must be serializable by the SOAP formatter, or this call throws.
			formatter.Serialize(ms, obSrc);

			System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Only the first Length bytes of GetBuffer's array hold written data; those bytes are
			// decoded as UTF-8.
			sb.Append(enc.GetChars(ms.GetBuffer(), 0, (int)ms.Length));

			XmlNode nodeStrucObject = ObroTo.Xml.ElneZo.GetNodeRef(nodeParent, nodeName, null);
			nodeStrucObject.InnerXml = sb.ToString();
		}

		public static object SerializeFromNode(XmlNode nodeParent, string nodeName)
		{
			object ret = null;
			XmlNode nodeStrucObject = ObroTo.Xml.ElneZo.GetNodeRef(nodeParent, nodeName, null);
			System.Text.UTF8Encoding enc = new System.Text.UTF8Encoding();
			byte[] byt = enc.GetBytes(nodeStrucObject.InnerXml);
			MemoryStream ms = new MemoryStream(byt);
			SoapFormatter formatter = new SoapFormatter();
 			formatter.Binder = new MyBinder();
			// The result comes back as object for the caller to cast.
			ret = formatter.Deserialize(ms);
			return ret;
		}

		private class MyBinder: System.Runtime.Serialization.SerializationBinder
		{			 
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Returning null lets the formatter resolve the type from the assembly and type
				// names by itself.
				return null;
			}
		}
	}
}
