/*
 * Tags a property with a unit name and abbreviation, and finds that tag among the property's
 * attributes from AttributeUtil.GetAttributes.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public class UnitAttribute : System.Attribute 
	{
		string mUnitName; 
		string mUnitAbbreviation; 
		
		public UnitAttribute(string unitName, string unitAbbreviation)
		{
			mUnitName = unitName;
			mUnitAbbreviation = unitAbbreviation;
		}

		public string Abbreviation 
		{
			get 
			{
				return mUnitAbbreviation;
			}
		}

		public string Name 
		{
			get 
			{
				return mUnitName;
			}
		}

		public static UnitAttribute GetPropertyUnitAttribute(PropertyDescriptor prop)
		{
			UnitAttribute ret = null;
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);

			foreach (Attribute attr in attributes)
			{
				// Only the exact UnitAttribute type matches and the first match wins; ret stays
				// null when none is found, so callers must handle a null result.
				if (attr.GetType() == typeof(UnitAttribute)) 
				{
					ret = (UnitAttribute)attr;
					break;
				}
			}

			return ret;
		}
	}
}
