/*
 * Orders PropertyDescriptor objects by their OrderAttribute position, breaking ties by property
 * name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObroTo.Attributes
{
		public class PropertySorter : IComparer 
		{
			public PropertySorter()
			{
			}

			public int Compare(object x, object y)
			{
				return CompareOrder(x, y);
			}

			public static int CompareOrder(object x, object y)
			{
				PropertyDescriptor propX = (PropertyDescriptor)x;
				PropertyDescriptor propY = (PropertyDescriptor)y;

				int iIx = OrderAttribute.GetPositionOfProperty(propX);
				int iIy = OrderAttribute.GetPositionOfProperty(propY);
				// A lower position sorts first. Equal positions fall back to a comparison of the
				// names.
				if(iIx > iIy) return 1;
				else if(iIx == iIy) return propX.Name.CompareTo(propY.Name);
				else return -1;
			}
		}
}
