/*
 * An attribute that carries a modifier type with increment, minimum and maximum values for a
 * property, all stored as plain objects. GetModifierOfProperty returns the first ModifierAttribute
 * found through AttributeUtil.GetAttributes, or null if none is found.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Summary description for ModifierAttribute.
	/// </summary>
	public class ModifierAttribute : Attribute
	{
		private Type mModifierType;
		private object mIncrement;
		private object mMin;
		private object mMax;
		
		public ModifierAttribute(Type modifierType, object increment, object min, object max)
		{
			mModifierType = modifierType;
			mIncrement = increment;
			mMin = min;
			mMax = max;
		}

		public object Increment
		{
			get { return mIncrement; }
		}

		public object Min
		{
			get { return mMin; }
		}

		public object Max
		{
			get { return mMax; }
		}

		public Type ModifierType
		{
			get { return mModifierType; }
		}

		public static ModifierAttribute GetModifierOfProperty(PropertyDescriptor prop)
		{

			AttributeCollection acoll = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attrib in acoll)
			{
				// The is test also matches subclasses of ModifierAttribute.
				if (attrib is ModifierAttribute)
				{
					return (ModifierAttribute)attrib;
				}
			}

			return null;
		}
	}
}
