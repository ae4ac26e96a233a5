/*
 * Attaches a display caption to a property and builds label text from it, falling back to the
 * property name when no caption is present.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public class CaptionAttribute: Attribute
	{

		private string mCaption = "";

		public CaptionAttribute(string Caption)
		{
			mCaption = Caption;
		}
		
		public string Caption
		{
			get {return mCaption;}
			set {mCaption = value;}
		}

		public static string GetCaptionOfProperty (PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				// The type must match exactly, so subclasses of CaptionAttribute are not found;
				// the first match wins.
				if (attr.GetType() == typeof(CaptionAttribute))
				{
					return ((CaptionAttribute)attr).Caption;
				}
			}
			return prop.Name;
		}

		public static CaptionAttribute GetCaptionAttribute (PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType() == typeof(CaptionAttribute))
				{
					return (CaptionAttribute) attr;
				}
			}
			return null;
		}
		public static void SetCaptionOfProperty( PropertyDescriptor prop, string caption)
		{
		}

		/// <summary>
		/// Caption "Length" with unit abbreviation "mm" and end sign ":" gives "Length (mm) :";
		/// with an empty unit string it gives "Length:".
		/// </summary>
		public static string GetStandardLabelCaption(PropertyDescriptor prop, string endCaptionSign)
		{
			string strCaption = string.Empty;
			string unitDescr = UnitsAttribute.GetUnitsAbbreviationOfProperty(prop);
			if ( unitDescr != string.Empty)
			{
				strCaption = CaptionAttribute.GetCaptionOfProperty(prop) + " (" + unitDescr + ") "+ endCaptionSign;
			}
			else
			{
				strCaption = CaptionAttribute.GetCaptionOfProperty(prop)+ endCaptionSign;
			}

			return strCaption;
		}
		public static string GetStandardLabelCaption(PropertyDescriptor prop)
		{
			// The colon is the default end sign.
			return GetStandardLabelCaption( prop, ":");
		}
	}
}
