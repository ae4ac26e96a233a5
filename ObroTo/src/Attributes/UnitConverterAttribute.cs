using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Base class for attributes that convert the value of a property from one unit to another.
	/// </summary>
	public abstract class UnitConverterAttribute : Attribute
	{
		abstract public object Convert(object Value);
		abstract public object ReverseConvert(object Value);
        abstract public Type ConvertType{get;}

		/// <summary>
		/// Gets the unit conversion atribute of a property.
		/// </summary>
		/// <param name="prop"></param>
		/// <returns></returns>
		public static UnitConverterAttribute GetUnitConverterOfProperty(PropertyDescriptor prop)
		{
			// The first attribute derived from UnitConverterAttribute wins. An attribute of
			// exactly this abstract type cannot exist, so IsSubclassOf is enough.
			AttributeCollection attribs = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attrib in attribs)
			{
				if (attrib.GetType().IsSubclassOf(typeof(UnitConverterAttribute)))
					return (UnitConverterAttribute)attrib;
			}
			return null;
		}

		/// <summary>
		/// Performs a convertion on a passed in unit value to another unit value, if the property descriptor has
		/// a unit convertion attribute defined.
		/// </summary>
		/// <param name="prop"></param>
		/// <param name="Value"></param>
		/// <returns></returns>
		public static object Convert(PropertyDescriptor prop, object Value)
		{
			UnitConverterAttribute uca = GetUnitConverterOfProperty(prop);
			if(uca != null)
				return uca.Convert(Value);
			// Properties without a converter attribute pass their value through unchanged.
			return Value;
		}

		/// <summary>
		/// The inverse of Convert: it applies the attribute's ReverseConvert, or returns the value
		/// unchanged if there is no attribute.
		/// </summary>
		public static object ReverseConvert(PropertyDescriptor prop, object Value)
		{
			UnitConverterAttribute uca = GetUnitConverterOfProperty(prop);
			if(uca != null)
				return uca.ReverseConvert(Value);
			return Value;
		}
	}

	/// <summary>
	/// Converts from Hz to MHz.
	/// </summary>
	public class HzToMHz : UnitConverterAttribute
	{
		public override object Convert (object Value)
		{
			// The value is parsed from text, so Value must have a string form that double.Parse
			// accepts in the current culture. For example, 2500000 Hz becomes 2.5 MHz.
			return double.Parse(Value.ToString())/1000000.0;
		}

		public override object ReverseConvert (object Value)
		{
			return double.Parse(Value.ToString())*1000000.0;
		}

		public override Type ConvertType
		{
			get
			{
				return typeof(Double);
			}
		}
	}


	/// <summary>
	/// Converts from kHz to MHz.
	/// </summary>
	public class KHzToMHz : UnitConverterAttribute
	{
		public override object Convert (object Value)
		{
			return System.Convert.ToDouble(Value)/1000.0;
		}

		public override object ReverseConvert (object Value)
		{
			return System.Convert.ToDouble(Value)*1000.0;
		}

        public override Type ConvertType
        {
            get
            {
                return typeof(Double);
            }
        }
	}
}
