/*
 * Holds one name and value and renders them as name="value" text; ints use ToString and bools
 * become lowercase, so ("Port", 80) gives Port="80".
 */
using System.Xml; 
namespace ObroTo.Xml
{
	public class DalraNixAttribute
	{
		protected string mName = "";
		protected string mValue = "";

		public DalraNixAttribute(string Name, string Value)
		{
			mName = Name;
			mValue = Value;
		}

		public DalraNixAttribute(string Name, int Value)
		{
			mName = Name;
			mValue = Value.ToString();
		}

		public DalraNixAttribute(string Name, bool Value)
		{
			mName = Name;
			mValue = Value ? "true" : "false";
		}

		public override string ToString()
		{
			return mName + "=\"" + mValue + "\"";
		}

		
	}
}
