/*
 * Tags a property with a unit definition and keeps a process-wide table of conversions from one
 * unit to another. When a conversion is registered for an attribute's units, the reported name and
 * abbreviation come from the destination unit instead. GetOutputConvertedValue runs a value
 * forward through the converter, and GetInputConvertedValue runs it in reverse. The static helpers
 * find the UnitsAttribute among a PropertyDescriptor's attributes through AttributeUtil.
 */
using System;
using System.ComponentModel;
using ObroTo.Units;
using System.Collections;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Summary description for UnitsAttribute.
	/// </summary>
	public class UnitsAttribute : System.Attribute
	{
		private class SystemUnitConvertion
		{
			public UnitDefinition SourceUnits;
			public UnitDefinition DestinationUnits;
			public IValueConverter Converter;
		}

		/// <summary>
		/// Shared by all attributes. It holds at most one entry per source unit, because
		/// AddGlobalUnitConversion first removes any existing match.
		/// </summary>
		private static ArrayList mConversionList = new ArrayList();

		private ObroTo.Units.UnitDefinition mUnits;

		#region Constructors
		public UnitsAttribute(ObroTo.Units.DefaultUnits def)
		{
			mUnits = new UnitDefinition( def );
		}

		public UnitsAttribute()
		{
			mUnits = UnitDefinition.CopyOf( UnitDefinition.None );
		}

		public UnitsAttribute(string unitsName)
		{
			mUnits = new UnitDefinition( unitsName );
		}

		public UnitsAttribute(string unitsName, string unitsAbbreviation)
		{
			mUnits = new UnitDefinition( unitsName, unitsAbbreviation );
		}

		public UnitsAttribute(string unitsName, UnitsTypes type)
		{
			mUnits = new UnitDefinition( unitsName, type );
		}

		public UnitsAttribute(string unitsName, string unitsAbbreviation, UnitsTypes type)
		{
			mUnits = new UnitDefinition( unitsName, unitsAbbreviation, type, DefaultUnits.None );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the destination abbreviation when a conversion is registered for these units,
		/// otherwise the attribute's own abbreviation.
		/// </summary>
		public string Abbreviation
		{
			get
			{
				SystemUnitConvertion conversion = GetGlobalUnitConversion( mUnits );
				if( conversion != null )
				{
					return conversion.DestinationUnits.Abbreviation;
				}
				return mUnits.Abbreviation;
			}
		}

		public string Units
		{
			get
			{
				SystemUnitConvertion conversion = GetGlobalUnitConversion( mUnits );
				if( conversion != null )
				{
					return conversion.DestinationUnits.Name;
				}
				return mUnits.Name;
			}
		}
		#endregion

		#region Methods
		public static void AddGlobalUnitConversion( UnitDefinition source, UnitDefinition destination, IValueConverter converter )
		{
			RemoveGlobalUnitConversion( source );
			SystemUnitConvertion acu = new SystemUnitConvertion();
			acu.SourceUnits = source;
			acu.DestinationUnits = destination;
			acu.Converter = converter;

			mConversionList.Add( acu );
		}

		private static SystemUnitConvertion GetGlobalUnitConversion( UnitDefinition source )
		{
			SystemUnitConvertion ret = null;

			foreach( SystemUnitConvertion conv in mConversionList )
			{
				// Compares units with the == operator of UnitDefinition. The first match wins.
				if( conv.SourceUnits == source )
				{
					ret = conv;
					break;
				}
			}

			return ret;
		}

		public static void RemoveGlobalUnitConversion( UnitDefinition source )
		{
			SystemUnitConvertion conv = GetGlobalUnitConversion( source );
			if( conv != null ) 
			{
				mConversionList.RemoveAt( mConversionList.IndexOf( conv ) );
			}
		}
		#endregion

		#region static
		public static UnitsAttribute FromUnits( UnitDefinition unit )
		{
			UnitsAttribute attr = new UnitsAttribute();
			// Replaces the definition set by the parameterless constructor with the given one.
			attr.mUnits = unit;
			
			return attr;
		}

		/// <summary>
		/// Unlike the abbreviation lookup, this keeps scanning and returns the name from the last
		/// matching attribute. It returns an empty string when there is none.
		/// </summary>
		public static string GetUnitsOfProperty(PropertyDescriptor prop)
		{
			string strRet = string.Empty;
			AttributeCollection properties = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in properties)
			{
				if( attr.GetType() == typeof(UnitsAttribute) 
					|| attr.GetType().IsInstanceOfType( typeof( UnitsAttribute ) )
					|| attr.GetType().IsSubclassOf( typeof( UnitsAttribute ) ) )
				{
					strRet = ((UnitsAttribute)attr).Units;
				}
			}

			return strRet;
		}

		public static object GetOutputConvertedValue( PropertyDescriptor prop, object sourceValue )
		{
			object value = sourceValue;
			UnitsAttribute propAttribute = GetPropertyUnitsAttribute( prop );
						
			if( propAttribute != null )
			{
				SystemUnitConvertion conversion = GetGlobalUnitConversion( propAttribute.mUnits );
				if( conversion != null )
				{
					// The forward direction converts from the property's own unit to the
					// destination unit.
					value = conversion.Converter.Convert( sourceValue );
				}
			}

			return value;
		}

		public static object GetInputConvertedValue( PropertyDescriptor prop, object sourceValue )
		{
			object value = sourceValue;
			UnitsAttribute propAttribute = GetPropertyUnitsAttribute( prop );
			if( propAttribute != null )
			{
				SystemUnitConvertion conversion = GetGlobalUnitConversion( propAttribute.mUnits );
				if( conversion != null )
				{
					// The reversed value is turned back into the type of the incoming value when
					// its TypeConverter allows it. For example, a computed number can be returned
					// as a string if the input was a string.
					value = conversion.Converter.ReverseConvert( sourceValue );
					TypeConverter typeConv = TypeDescriptor.GetConverter( value.GetType() );
					if( typeConv != null 
						&& typeConv.CanConvertTo(sourceValue.GetType()) )
					{
						value = typeConv.ConvertTo( value, sourceValue.GetType() );
					}
				}
			}

			return value;
		}

		public static UnitsAttribute GetPropertyUnitsAttribute(PropertyDescriptor prop)
		{
			AttributeCollection properties = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in properties)
			{
				if( attr.GetType() == typeof(UnitsAttribute) 
					|| attr.GetType().IsInstanceOfType( typeof( UnitsAttribute ) )
					|| attr.GetType().IsSubclassOf( typeof( UnitsAttribute ) ) )
				{
					// Returns the first matching attribute, or null when the property has none.
					return (UnitsAttribute)attr;
				}
			}

			return null;
		}

		public static string GetUnitsAbbreviationOfProperty(PropertyDescriptor prop)
		{
			string strRet = string.Empty;
			AttributeCollection properties = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in properties)
			{
				if( attr.GetType() == typeof(UnitsAttribute) 
					|| attr.GetType().IsInstanceOfType( typeof( UnitsAttribute ) )
					|| attr.GetType().IsSubclassOf( typeof( UnitsAttribute ) ) )
				{
					// Stops at the first match.
					strRet = ((UnitsAttribute)attr).Abbreviation;
					break;
				}
			}
			
			return strRet;
		}
		#endregion
	}
}
