/*
 * Extension methods that pass the node and their arguments unchanged to the matching ElneZo
 * method, so callers write mHeader.GetNodeAttributeString("Identifier", string.Empty) instead of a
 * static call. GetNodeRef fixes the two extra arguments to null and false.
 */
using System.Xml;

namespace ObroTo.Xml
{
	/// <summary>
	/// The ElneZo helpers called on the node itself.
	/// </summary>
	public static class XmlNodeExtensions
	{
		/// <summary>
		/// The node at the path under this one, created when it is missing.
		/// </summary>
		public static XmlNode GetNodeRef(this XmlNode node, string path) { return ElneZo.GetNodeRef(node, path, null, false); }
		public static int GetNodePropertyInt(this XmlNode node, string name, int def) { return ElneZo.GetNodePropertyInt(node, name, def); }
		public static bool GetNodePropertyBool(this XmlNode node, string name, bool def) { return ElneZo.GetNodePropertyBool(node, name, def); }
		public static double GetNodePropertyDouble(this XmlNode node, string name, double def) { return ElneZo.GetNodePropertyDouble(node, name, def); }
		public static long GetNodePropertyStringLookup(this XmlNode node, string name, string[] lookup, long def) { return ElneZo.GetNodePropertyStringLookup(node, name, lookup, def); }
		/// <summary>
		/// Returns long; ExternalTemperature in AT2000Trace casts it to int.
		/// </summary>
		public static long GetNodeAttributeLong(this XmlNode node, string name, long def) { return ElneZo.GetNodeAttributeLong(node, name, def); }
		public static string GetNodeAttributeString(this XmlNode node, string name, string def) { return ElneZo.GetNodeAttributeString(node, name, def); }
		public static bool GetNodeAttributeBool(this XmlNode node, string name, bool def) { return ElneZo.GetNodeAttributeBool(node, name, def); }
		/// <summary>
		/// An extension method can be called on a null reference, so this returns false for null
		/// instead of throwing.
		/// </summary>
		public static bool IsNotNull(this XmlNode node) { return node != null; }
	}
}
