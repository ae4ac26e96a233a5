using System;
using System.ComponentModel;

namespace ObroTo.Units
{
	/// <summary>
	/// Converts between two tension units
	/// </summary>
	public class TensionUnitConverter : IValueConverter
	{
		private DefaultUnits mSourceUnits;
		private DefaultUnits mDestinationUnits;
		
		public TensionUnitConverter(DefaultUnits sourceUnits, DefaultUnits destinationUnits)
		{
			mSourceUnits = sourceUnits;
			mDestinationUnits = destinationUnits;
		}

		#region IValueConverter Membres
		
		// this is the main .NET Converter feature-complient method to convert a value
		// returns object ; the type conversions between int/double/float etc.. are done within


		/// <summary>
		/// method to convert value between two units;  
		/// work with this type only
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>

		public double Convert(double source)
		{
			// The value is returned unchanged when both units are equal, of different unit types,
			// or not tension units.
			double fRet = source;
			UnitDefinition ud1 = new UnitDefinition(mSourceUnits);
			UnitDefinition ud2 = new UnitDefinition(mDestinationUnits);

			if (mSourceUnits != mDestinationUnits)
			{
				if (ud1.Type == ud2.Type)
				{
					if (ud2.Type == UnitsTypes.Tension)
					{
						fRet = Tension.Convert(source, mSourceUnits, mDestinationUnits);
					}	
				}
			}

			return fRet;
		}

		/// <summary>
		/// inverse conversion of the same method
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public double ReverseConvert(double source)
		{
			double fRet = source;
			UnitDefinition ud1 = new UnitDefinition(mSourceUnits);
			UnitDefinition ud2 = new UnitDefinition(mDestinationUnits);

			if (mSourceUnits != mDestinationUnits)
			{
				if (ud1.Type == ud2.Type)
				{
					if (ud2.Type == UnitsTypes.Tension)
					{
						// Source and destination are swapped so this inverts Convert for the same
						// converter.
						fRet = Tension.Convert(source, mDestinationUnits, mSourceUnits);
					}	
				}
			}
			return fRet;
		}
		
		/// <summary>
		/// implementation of the .NET Converter directional method
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public object Convert(object source)
		{
			object objReturn = source;
			// source.GetType() throws on null. A type with no double converter is returned
			// unconverted and keeps its type.
			TypeConverter tc = TypeDescriptor.GetConverter(source.GetType());
			// we need to convert the object into a double before using it
			if (tc != null && tc.CanConvertTo(typeof(double)))
			{
				// The result is a boxed double regardless of the input's numeric type.
				objReturn = Convert((double)tc.ConvertTo(source, typeof(double)));
			}
			return objReturn;
		}
		/// <summary>
		/// converter for compactness framework, the GetConverter returns null of anything
		/// so we do not use the use obsolete TypeDescriptor engine, but simply use the cast operator
		/// that does the work
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public object ConvertCF(object source)
		{
			object objReturn = source;
			try
			{
				// Unboxing to double succeeds only for a boxed double; a boxed int or float throws
				// InvalidCastException and is returned as is.
				double dval = (double)source;
				objReturn = this.Convert(dval);
			}
			catch (System.InvalidCastException)
			{
				// value not convertible ; returned as is
			}
			return objReturn;
		}
		
		/// <summary>
		/// reverse convert to from the .NET Converter, based on the Convert(object)'s
		/// behaviour
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		public object ReverseConvert(object source)
		{
			object objReturn = source;
			TypeConverter tc = TypeDescriptor.GetConverter(source.GetType());
			// we need to convert the object into a double before using it
			if (tc != null && tc.CanConvertTo(typeof(double)))
			{
				objReturn = ReverseConvert((double)tc.ConvertTo(source, typeof(double)));
			}
			return objReturn;
		}
		/// <summary>
		/// For Compact Framework 
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		private object ReverseConvertCF(object source)
		{
			object objReturn = source;
			// we need to convert the object into a double before using it
			try
			{
				// Same exact-double unboxing rule as ConvertCF.
				double dval = (double)source;
				objReturn = this.ReverseConvert(dval);
			}
			catch (System.InvalidCastException )
			{
				// value not convertible ; returned as is
			}
			return objReturn;
		}



		#endregion

	}
}
