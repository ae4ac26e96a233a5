/*
 * Attaches a display format to a property and turns property values into strings. A
 * FormatAttribute holds a custom .NET format string, one of the DefaultFormats presets resolved
 * against the current culture, or a callback. Its GetFormattedValue tries the callback first, then
 * a ToString(string) overload found by reflection, then plain ToString. The static helpers find
 * the attribute on a PropertyDescriptor, read the property value when given a container, and fall
 * back to ToString or a CaptionValueListAttribute caption when no format is attached. Failures
 * become strings: a NotAvailableException yields its DefaultValue text and any other exception
 * yields "Format error".
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Reflection;

namespace ObroTo.Attributes
{
    public class FormatAttribute : Attribute
    {
        #region Private Members
        /// <summary>
        /// Selects how Format is computed; stays None when only a callback is supplied, which makes
        /// Format empty.
        /// </summary>
        private DefaultFormats mDefaultFormat;
        private FormatCallBackFunction mFormatCallback;
        /// <summary>
        /// Read only when mDefaultFormat is Custom.
        /// </summary>
        private string mCustomFormat = string.Empty;
        #endregion // Private Members

        #region Enums
        /// <summary>
        /// None, Custom and DerivedCustom have no preset pattern, so GetDefaultFormatString returns
        /// an empty string for them.
        /// </summary>
        public enum DefaultFormats
        {
            None,
            Custom,
            DerivedCustom,
            ShortDate,
            LongDate,
            FullDateTime,
            ShortDateTime,
            SortableDateTime,
            ShortTime,
            LongTime,
            FloatWith1Decimal,
            FloatWith2Decimals,
            FloatWith3Decimals
        }
        #endregion // Enums

        #region Constructors
        /// <summary>
        /// For subclasses: DerivedCustom gives an empty Format, so values are shown with plain
        /// ToString unless GetFormattedValue is overridden.
        /// </summary>
        protected FormatAttribute()
		{
            mDefaultFormat = DefaultFormats.DerivedCustom;
		}

		public FormatAttribute( string format ) 
		{
            mCustomFormat = format;
            mDefaultFormat = DefaultFormats.Custom;
		}

        public FormatAttribute( DefaultFormats format ) 
        {
            mDefaultFormat = format;
        }
		
		/// <summary>
		/// Leaves mDefaultFormat at None; the callback alone decides the output for non-null
		/// values.
		/// </summary>
		public FormatAttribute( FormatCallBackFunction formatFunction )
		{
			mFormatCallback = formatFunction;
		}
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Example: DefaultFormats.FloatWith2Decimals gives "0.00". Date presets are looked up on
        /// every read, so a culture change on the thread changes the returned pattern.
        /// </summary>
        public string Format
        {
            get
            {
                string strRetFormat = string.Empty;
                if( mDefaultFormat == DefaultFormats.Custom )
                    strRetFormat = mCustomFormat;
                else
                    strRetFormat = GetDefaultFormatString( mDefaultFormat );
                return strRetFormat;
            }
        }
        #endregion // Properties

        #region Methods
        public delegate string FormatCallBackFunction( object Value );

        /// <summary>
        /// Date and time presets come from DateTimeFormatInfo.CurrentInfo, and ShortDateTime joins
        /// the short date and short time patterns with two spaces. The float presets are custom
        /// numeric patterns: 3.14159 formatted with "0.00" gives "3.14" with the current culture's
        /// decimal separator.
        /// </summary>
        public static string GetDefaultFormatString( DefaultFormats format )
        {
            string strFormat = string.Empty;
            switch( format )
            {
                case DefaultFormats.ShortDate:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                    break;

                case DefaultFormats.LongDate:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongDatePattern;
                    break;
                
                case DefaultFormats.ShortTime:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
                    break;

                case DefaultFormats.LongTime:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.LongTimePattern;
                    break;

                case DefaultFormats.FullDateTime:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.FullDateTimePattern;
                    break;
                
                case DefaultFormats.ShortDateTime:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + "  " + System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern;
                    break;

                case DefaultFormats.SortableDateTime:
                    strFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern;
                    break;

                case DefaultFormats.FloatWith1Decimal:
                    strFormat = "0.0";
                    break;
                
                case DefaultFormats.FloatWith2Decimals:
                    strFormat = "0.00";
                    break;

                case DefaultFormats.FloatWith3Decimals:
                    strFormat = "0.000";
                    break;
            }

            return strFormat;
        }

        /// <summary>
        /// Empty string when the property has no FormatAttribute.
        /// </summary>
        public static string GetPropertyFormat( PropertyDescriptor prop )
        {
            string strRetFormat = string.Empty;
            FormatAttribute formatAtt = FormatAttribute.GetPropertyFormatAttribute( prop );
            if( formatAtt != null )
                strRetFormat = formatAtt.Format;
            return strRetFormat;
        }

        /// <summary>
        /// Uses is, so any FormatAttribute subclass matches; only the first one in the collection
        /// is returned.
        /// </summary>
        public static FormatAttribute GetPropertyFormatAttribute( PropertyDescriptor prop ) 
        {
            FormatAttribute ret = null;
            AttributeCollection attrColl = AttributeUtil.GetAttributes( prop );

            foreach( Attribute attr in attrColl )
            {
                if( attr is FormatAttribute )
                {
                    ret = ( FormatAttribute )attr;
                    break;
                }
            }

            return ret;
        }
        
        /// <summary>
        /// Formats an already-read value for prop, and returns an empty string when prop is null.
        /// Without a FormatAttribute, a null val throws inside the try and the result is "Format
        /// error".
        /// </summary>
        public static string GetFormattedValue( PropertyDescriptor prop, object val ) 
        {
            string retStr = string.Empty;
            try
            {
                if( prop != null )
                {
                    FormatAttribute formatAtt = FormatAttribute.GetPropertyFormatAttribute( prop );
                    if( formatAtt != null )
                        retStr = formatAtt.GetFormattedValue( val );
                    else
                    {
                        retStr = val.ToString();

				        // When a caption list is attached, the caption at the value's position in
				        // ValueList replaces the ToString text.
				        CaptionValueListAttribute capValListAttr = CaptionValueListAttribute.GetPropertyCaptionValueListAttribute( prop );
					    if( capValListAttr != null )
                            retStr = (string)capValListAttr.CaptionList[ capValListAttr.ValueList.IndexOf( val ) ];
                    }
                }
            }
            catch( Exceptions.NotAvailableException e )
            {
                if( e.DefaultValue != null )
                    retStr = e.DefaultValue.ToString();
            }
            catch( Exception )
            {
                retStr = "Format error";
            }
            return retStr;
        }

        /// <summary>
        /// Works like GetFormattedValue(prop, val), but first reads the value from
        /// propertyContainer and passes it through UnitsAttribute.GetOutputConvertedValue; returns
        /// an empty string when either argument is null.
        /// </summary>
        public static string GetPropertyFormattedValue( PropertyDescriptor prop, object propertyContainer )
        {
            string retStr = string.Empty;
            try
            {
                if( prop != null && propertyContainer != null )
                {
                    // This placeholder stays when GetValue throws a TargetInvocationException
                    // whose inner exception fails the check below, and that text is then what gets
                    // formatted.
                    object oPropertyVal = "Format Error";
                    try
                    {
                        oPropertyVal = prop.GetValue( propertyContainer );
                        oPropertyVal = UnitsAttribute.GetOutputConvertedValue( prop, oPropertyVal );
                    }
                    catch( TargetInvocationException e )
                    {
                        // A NotAvailableException raised inside the getter arrives wrapped by
                        // reflection; rethrowing a new one with the same DefaultValue lets the
                        // outer handler return the default's text instead of "Format error".
                        if( e.InnerException != null && e.InnerException.GetType().IsAssignableFrom( typeof( Exceptions.NotAvailableException ) ) == true )
                        {
                            Exceptions.NotAvailableException notAvailableException = new Exceptions.NotAvailableException( ((Exceptions.NotAvailableException)e.InnerException).DefaultValue );
                            throw notAvailableException;
                        }
                    }
                    FormatAttribute formatAtt = FormatAttribute.GetPropertyFormatAttribute( prop );
                    if( formatAtt != null )
                        retStr = formatAtt.GetFormattedValue( oPropertyVal );
                    else
                    {
                        retStr = oPropertyVal.ToString();

                        CaptionValueListAttribute capValListAttr = CaptionValueListAttribute.GetPropertyCaptionValueListAttribute( prop );
                        if( capValListAttr != null )
                            retStr = ( string )capValListAttr.CaptionList[ capValListAttr.ValueList.IndexOf( oPropertyVal ) ];
                    }
                }
            }
            catch( Exceptions.NotAvailableException e )
            {
                if( e.DefaultValue != null )
                    retStr = e.DefaultValue.ToString();
            }
            catch( Exception )
            {
                retStr = "Format error";
            }
            return retStr;
        }

        /// <summary>
        /// The base version never parses and returns null; subclasses may override it.
        /// </summary>
        public virtual object Parse( string formattedValue, Type type )
        {
            return null;            
        }

        /// <summary>
        /// Null gives an empty string even when a callback is set. The ToString(string) overload is
        /// looked up on the runtime type, so a type without one is shown with plain ToString and
        /// the format is ignored.
        /// </summary>
        public virtual string GetFormattedValue( object value )
        {
            string strRetStr = string.Empty;
            if( value != null )
            {
                if( mFormatCallback != null )
                    return mFormatCallback( value );
                else if( Format != string.Empty )
                {
                    MethodInfo methodInfo = value.GetType().GetMethod( "ToString", new Type[] { typeof( string ) } );
                    if( methodInfo != null )
                        strRetStr = ( string )methodInfo.Invoke( value, new object[] { Format } );
                    else
                        strRetStr = value.ToString();
                }
                else
                    strRetStr = value.ToString();
            }
            return strRetStr;
        }
        #endregion // Methods
    }
}
