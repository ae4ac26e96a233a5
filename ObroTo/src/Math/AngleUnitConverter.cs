using System;
using ObroTo.Units;
using System.ComponentModel;

namespace ObroTo.Math
{
	/// <summary>
	/// Converts angle values between degrees and radians according to
	/// a source and a destination unit.
	/// </summary>
    public class AngleUnitConverter : IValueConverter
    {
        /// <summary>
        /// Both units are fixed when the converter is built; every conversion compares these two
        /// values.
        /// </summary>
        private DefaultUnits mSource;
        private DefaultUnits mDestination;

        /// <summary>
        /// Constructs an AngleUnitConverter object with a source and destination unit
        /// both specified as DefaultUnits values.
        /// </summary>
        /// <param name="source">The source unit.</param>
        /// <param name="destination">The destination unit.</param>
        public AngleUnitConverter(DefaultUnits source, DefaultUnits destination)
        {
            mSource = source;
            mDestination = destination;
        }

        /// <summary>
        /// Converts a source value to a destination value according to the 
        /// source and destination units set in the constructor.
        /// </summary>
        /// <param name="source">The source value to convert.</param>
        /// <returns>The converted value.</returns>
        public double Convert(double source)
        {
            double toReturn = source;
            // Make unit descriptors for the source and destination
            UnitDefinition sourceUnitDesc = new UnitDefinition(mSource);
            UnitDefinition destinationUnitDesc = new UnitDefinition(mDestination);

            // Conversion happens only when the units differ and both are angle units. Otherwise
            // the value comes back unchanged.
            if (mSource != mDestination &&
                sourceUnitDesc.Type == destinationUnitDesc.Type &&
                destinationUnitDesc.Type == UnitsTypes.Angle)
            {
                // Only Degrees and Radians have a conversion; any other angle unit falls through
                // and the value is returned as given.
                switch (mSource)
                {
                    case DefaultUnits.Degrees:
                        // Narrowing to float drops double precision, so converting there and back
                        // may not return exactly the original value.
                        toReturn = ObroTo.Math.Angle.ToRadians((float)source);
                        break;
                    case DefaultUnits.Radians:
                        toReturn = ObroTo.Math.Angle.ToDegrees((float)source);
                        break;
                    default:
                        break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Converts a destination value to a source value according to the 
        /// source and destination units set in the constructor.
        /// </summary>
        /// <param name="source">The destination value to convert.</param>
        /// <returns>The converted value.</returns>
        public double ReverseConvert(double source)
        {
            double toReturn = source;
            // Make unit descriptors for the source and destination
            UnitDefinition sourceUnitDesc = new UnitDefinition(mSource);
            UnitDefinition destinationUnitDesc = new UnitDefinition(mDestination);

            if (mSource != mDestination &&
                sourceUnitDesc.Type == destinationUnitDesc.Type &&
                destinationUnitDesc.Type == UnitsTypes.Angle)
            {
                // The reverse direction switches on the destination unit. A value in degrees is
                // turned back into radians, and a value in radians into degrees.
                switch (mDestination)
                {
                    case DefaultUnits.Degrees:
                        // The value is also narrowed to float on the way back, with the same loss
                        // of precision.
                        toReturn = ObroTo.Math.Angle.ToRadians((float)source);
                        break;
                    case DefaultUnits.Radians:
                        toReturn = ObroTo.Math.Angle.ToDegrees((float)source);
                        break;
                    default:
                        break;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Converts a source value to a destination value according to the 
        /// source and destination units set in the constructor.
        /// The source can be any object that can be converted to a double.
        /// </summary>
        /// <param name="source">The source value to convert.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object source)
        {
            // A null source throws here at source.GetType(). A value whose converter cannot
            // produce a double is returned unchanged, without any unit conversion.
            object toReturn = source;
            // Get the converter for the source
            TypeConverter sourceConverter
                = TypeDescriptor.GetConverter(source.GetType());
            // If the source can be converted to a Double
            // convert it and call Convert above
            if (sourceConverter != null &&
                sourceConverter.CanConvertTo(typeof(double)))
            {
                // This overload returns a boxed double, not the caller's original type.
                toReturn = Convert((double)sourceConverter.ConvertTo(
                    source, typeof(double)));
            }
            return toReturn;
        }

        /// <summary>
        /// Converts a destination value to a source value according to 
        /// the source and destination units set in the constructor.
        /// The source can be any object that can be converted to a double.
        /// </summary>
        /// <param name="source">The destination value to convert.</param>
        /// <returns>The converted value.</returns>
        public object ReverseConvert(object source)
        {
            // A null source throws here as well; values that cannot be converted to double are
            // passed through unchanged.
            object toReturn = source;
            // Get the converter for the source
            TypeConverter sourceConverter
                = TypeDescriptor.GetConverter(source.GetType());
            // If the source can be converted to a Double
            // convert it and call ReverseConvert above

            if (sourceConverter != null &&
                sourceConverter.CanConvertTo(typeof(double)))
            {
                toReturn = ReverseConvert((double)sourceConverter.ConvertTo(
                    source, typeof(double)));
            }
            return toReturn;
        }
    }
}
