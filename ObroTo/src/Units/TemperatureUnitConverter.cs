/*
 * Converts temperatures between Celsius and Farenheits. Convert picks its formula by the source
 * unit and ReverseConvert by the destination unit, so each undoes the other. The object overloads
 * turn the input into a double through its TypeDescriptor converter, and return the input itself
 * when that is not possible.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Units
{
	public class TemperatureUnitConverter : IValueConverter
	{
		DefaultUnits mSource ;
		DefaultUnits mDestination ;

		public TemperatureUnitConverter(DefaultUnits source , DefaultUnits destination)
		{
			mSource = source ;
			mDestination = destination ;
		}

		public double Convert(double source)
		{
			double result = source;

			UnitDefinition sourceDef		= new UnitDefinition(mSource);
			UnitDefinition destinationDef	= new UnitDefinition(mDestination);

			// Equal units, or units that are not both of temperature type, return the input
			// unchanged. So does a temperature unit with no case below.
			if (mSource != mDestination && 
				sourceDef.Type == destinationDef.Type &&
				destinationDef.Type == UnitsTypes.Temperature)
			{
				switch(mSource)
				{
					case DefaultUnits.Celsius:
						// Example: 100 Celsius gives 32 + 180 = 212.
						result = 32.0 + source * 1.8;
						break ;
					case DefaultUnits.Farenheits:
						result = (result - 32.0) / 1.8;
						break ;
				}
			}

			return result;
		}

		public double ReverseConvert(double source)
		{
			double result = source;

			UnitDefinition sourceDef		= new UnitDefinition(mSource);
			UnitDefinition destinationDef	= new UnitDefinition(mDestination);

			if (mSource != mDestination && 
				sourceDef.Type == destinationDef.Type &&
				destinationDef.Type == UnitsTypes.Temperature)
			{
				// A Celsius destination means the input is in Celsius, so it maps back to
				// Farenheits: 0 gives 32.
				switch(mDestination)
				{
					case DefaultUnits.Celsius:
						result = 32.0 + source * 1.8;
						break ;
					case DefaultUnits.Farenheits:
						result = (result - 32.0) / 1.8;
						break ;
				}
			}

			return result;
		}

		public object Convert(object source)
		{
			object result = source;

			// Try to convert
			TypeConverter myConverter = 
				TypeDescriptor.GetConverter(source.GetType());
			// A null source throws at GetType above, before this check.
			if (myConverter != null && myConverter.CanConvertTo(typeof(double)))
			{
				result = Convert(
					(double)myConverter.ConvertTo(source , typeof(double))
					);
			}
			return result;
		}

		private object ConvertCF(object source)
		{
			object result = source;

			try{
				// Only a boxed double unboxes here. Other boxed types throw InvalidCastException,
				// and the input comes back unchanged.
				double meter = (double)source;
				result = Convert(meter);
			}
			catch(System.InvalidCastException)
			{
			}

			return result;
		}

		public object ReverseConvert(object source)
		{
			object result = source;

			// Try to convert
			TypeConverter myConverter = 
				TypeDescriptor.GetConverter(source.GetType());
			if (myConverter != null && myConverter.CanConvertTo(typeof(double)))
			{
				result = ReverseConvert(
					(double)myConverter.ConvertTo(source , typeof(double))
					);
			}
			return result;
		}

		private object ReverseConvertCF(object source)
		{
			object result = source;

			try{
				double meter = (double)source;
				result = ReverseConvert(meter);
			}
			catch(System.InvalidCastException)
			{
			}

			return result;
		}
	}
}
