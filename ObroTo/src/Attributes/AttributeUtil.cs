using System;
using System.ComponentModel;
using System.Reflection;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Helper for reading attributes from a property descriptor.
	/// </summary>
	public class AttributeUtil
	{
		public AttributeUtil()
		{
		}

		/// <summary>
		/// Get the AttributeCollection for a PropertyDescriptor.
		/// </summary>
		static public AttributeCollection GetAttributes(PropertyDescriptor pd)
		{
			AttributeCollection ac = null;

			ac = pd.Attributes;

			return ac;
		}
    
		// In V1 of the .NET CF, pd.Attributes is empty, so we have to
		// use reflection to grab the attributes off the actual PropertyInfo
		static private AttributeCollection GetAttributesCF(PropertyDescriptor pd)
		{
			object[] oca = pd.ComponentType.GetProperty(pd.Name).GetCustomAttributes(true);
			Attribute[] ga = new Attribute[oca.Length];
			for (int i = 0; i < oca.Length; i++)
				ga[i] = (oca[i] as Attribute);

			return new AttributeCollection(ga);
		}
	}
}
