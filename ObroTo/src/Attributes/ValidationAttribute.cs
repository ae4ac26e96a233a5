/*
 * Defines attributes that check a property value and finds one on a property. The first attribute
 * of any type derived from ValidationAttribute is returned.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public abstract class ValidationAttribute : Attribute
	{
		public abstract bool Validate(object Value);

		public static ValidationAttribute GetValidationAttributeOfProperty(PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType().IsSubclassOf(typeof(ValidationAttribute)))
				{
					return (ValidationAttribute) attr;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// IntRangeValidationAttribute limits the values to a specified integer range. Only integer values are allowed.
	/// </summary>
	public class IntRangeValidationAttribute: ValidationAttribute
	{
		private int mMin;
		private int mMax;
		
		public IntRangeValidationAttribute(int Min, int Max)
		{
			mMin = Min;
			mMax = Max;
		}
		
		public override bool Validate( object Value)
		{
			// Both bounds are inclusive: with Min 1 and Max 10, 10 passes and 11 fails. The value
			// must be a boxed int; any other type fails the unboxing cast with
			// InvalidCastException.
			if ( (mMin <= (int) Value) && ((int) Value <= mMax))
			{
				return true;
			}
			return false;
		}
	}
}
