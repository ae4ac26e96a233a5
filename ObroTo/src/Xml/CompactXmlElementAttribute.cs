using System;

namespace ObroTo.Xml
{
	/// <summary>
	/// Attribute containing Xml element name the associated class shall use
	/// </summary>
	[Serializable()]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Field )]
	public class CompactXmlElementAttribute : Attribute
	{
		private string mName;

		public CompactXmlElementAttribute(string name)
		{
			mName = name;
		}

		public string ElementName
		{
			get { return mName; }
			set { mName = value; }
		}
	}
}
