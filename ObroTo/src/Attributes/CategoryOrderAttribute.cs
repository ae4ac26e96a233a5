/*
 * Marks a property with a category sort position and looks that position up among the property's
 * attributes from AttributeUtil.GetAttributes.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
    public class CategoryOrderAttribute : OrderAttribute
    {
        public CategoryOrderAttribute(int Order)
            : base(Order)
        {
        }

        public static int GetPositionOfProperty(PropertyDescriptor prop)
        {
            AttributeCollection attributes = AttributeUtil.GetAttributes(prop);

            foreach (Attribute attr in attributes)
            {
                // Only the exact CategoryOrderAttribute type matches, so other OrderAttribute
                // kinds on the same property are skipped.
                if (attr.GetType() == typeof(CategoryOrderAttribute)) 
                {
                    return  ((CategoryOrderAttribute)attr).Position;
                }
            }

            // Properties without the attribute get int.MaxValue, so an ascending sort puts them
            // after every explicitly ordered one.
            return int.MaxValue;
        }
    }
}
