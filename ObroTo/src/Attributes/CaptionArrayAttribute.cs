/*
 * Attaches an array of caption strings to a property and reads it back from a PropertyDescriptor,
 * taking the property's attributes from AttributeUtil.GetAttributes.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
    public class CaptionArrayAttribute : System.Attribute  
    {
        string[] mArrCaption; 
        
        public CaptionArrayAttribute(string[] arrCaption)
        {
            mArrCaption = arrCaption;
        }
        
        public string[] ArrayCaption 
        {
            get 
            {
                return mArrCaption;
            }
        }

        public static string[] GetArrayCaptionOfProperty(PropertyDescriptor prop)
        {
            AttributeCollection attributes = AttributeUtil.GetAttributes(prop);

            foreach (Attribute attr in attributes)
            {
                // The comparison is on the exact runtime type, so a subclass of this attribute is
                // not matched; the first match wins, and the method returns null when there is
                // none.
                if (attr.GetType() == typeof(CaptionArrayAttribute)) 
                {
                    return  ((CaptionArrayAttribute)attr).ArrayCaption;
                }
            }

            return null;
        }
    }
}
