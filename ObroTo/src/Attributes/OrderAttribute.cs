/*
 * Gives a property a numeric position for ordering and reads it back from the property's
 * attributes, returning Int32.MaxValue when no position is set.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public class OrderAttribute : Attribute
	{

		private int mPosition = Int32.MaxValue-1;

		public OrderAttribute(int Position)
		{
			mPosition = Position;
		}

		public int Position
		{
			get {return mPosition;}
		}

		public static int GetPositionOfProperty (PropertyDescriptor prop)
		{
			OrderAttribute orderAttribute = GetOrderOfProperty(prop);
			if ( orderAttribute != null)
			{
				return orderAttribute.Position;
			}
			else
			{
				// Int32.MaxValue places properties without an OrderAttribute after all ordered
				// ones in an ascending sort.
				return Int32.MaxValue;
			}
		}

		public static OrderAttribute GetOrderOfProperty (PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				// The type must match exactly, so derived attribute types are not found.
				if (attr.GetType() == typeof(OrderAttribute))
				{
					return (OrderAttribute) attr;
				}
			}
			return null;
		}

	}
}
