/*
 * Marks a property with a true or false status flag and reads it back; a property without the
 * attribute counts as false, and only the first exact StatusAttribute is consulted.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public class StatusAttribute: Attribute
	{
		private bool mIsStatusAttribute;

		public StatusAttribute(bool isStatusAttribute)
		{
			this.mIsStatusAttribute = isStatusAttribute;
		}

		public bool IsStatusAttribute
		{
			get {return mIsStatusAttribute;}
		}
		
		public static bool GetStatusOfProperty (PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType() == typeof(StatusAttribute))
				{
					return ((StatusAttribute)attr).IsStatusAttribute;
				}
			}
			return false;
		}


	}
}
