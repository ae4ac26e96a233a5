/*
 * Parses text into a value of the same runtime type as an existing object, replaces that object
 * through the ref parameter and reports success as a bool.
 */
using System;
using System.Reflection;
using ObroTo.Attributes;

namespace ObroTo
{
    public class StringConverter
    {
        public static bool ConvertFromString(ref object val, string strText)
        {
            bool bRet = true;
            // The type comes from the current value, so val must be non-null; a null value throws
            // here, outside the try.
            Type type = val.GetType();
            try
            {
                if (type == typeof(string))
                    val =  strText;
                else if (type.IsEnum)
                    val = EnumUtil.Parse(type, strText);                
                else if (type == typeof(System.Drawing.Color))
                {
                    System.Drawing.ColorConverter conv = new System.Drawing.ColorConverter();
                    val = conv.ConvertFrom(strText);
                }
                else
                {                    
                    // For other types a public Parse(string) is found by reflection, so int with
                    // "42" gives a boxed 42. With "abc", Parse throws, the catch returns false and
                    // val is left unchanged.
                    MethodInfo parseMethodInfo = type.GetMethod("Parse",  new Type[]{typeof(string)});
                    if (parseMethodInfo != null )
                    {
                        val = parseMethodInfo.Invoke(val, new object[]{strText});
                    }
                    else
                        bRet = false;
                }
            }
            catch (Exception)
            {
                bRet = false;
            }
            return bRet;
        }

        public StringConverter()
        {
        }
    }
}
