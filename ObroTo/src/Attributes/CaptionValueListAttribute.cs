/*
 * An attribute attaches two parallel lists to a property: captions and their matching values.
 * CaptionValueItem pairs one caption with one value. Either constructor fills two ArrayLists that
 * stay index-aligned, and GetItem rebuilds a pair from one index. The static helpers read a
 * PropertyDescriptor's attributes through AttributeUtil.GetAttributes and return this attribute or
 * one of its lists.
 */
using System;
using System.Collections;
using System.ComponentModel;



namespace ObroTo.Attributes
{
	#region public class CaptionValueItem

	/// <summary>
	/// Summary description for CaptionValueItem.
	/// </summary>
	public class CaptionValueItem
	{
		private string mCaption;
		private object mValue;

		public CaptionValueItem(string caption, object val)
		{
			mCaption = caption;
			mValue = val;
		}

		public string Caption
		{
			get { return this.mCaption; }
		}

		public object Value
		{
			get { return this.mValue; }
		}

	}
	#endregion

	#region public class CaptionValueListAttribute
	/// <summary>
	/// Summary description for CaptionValueListAttribute.
	/// </summary>
	public class CaptionValueListAttribute : Attribute
	{
		/// <summary>
		/// Entry i of mArrCaption is the caption for entry i of mArrValue; GetItem relies on this
		/// alignment.
		/// </summary>
		ArrayList mArrCaption;
		ArrayList mArrValue;

		public CaptionValueListAttribute(CaptionValueItem[] arrCaptionValueItem)
		{
			ArrayList arrCaption = new ArrayList();
			ArrayList arrValue = new ArrayList();

			// Each item adds to both lists in the same step, so the two lists keep equal lengths.
			foreach (CaptionValueItem item in arrCaptionValueItem)
			{
				arrCaption.Add(item.Caption);
				arrValue.Add(item.Value);
			}

			this.mArrCaption = arrCaption;
			this.mArrValue = arrValue;
		}


		/// <summary>
		/// arrCaption[i] is paired with arrValue[i]; both arrays are copied into new lists.
		/// </summary>
		public CaptionValueListAttribute(string[] arrCaption, object[] arrValue)
		{
			this.mArrCaption = new ArrayList(arrCaption);
			this.mArrValue = new ArrayList(arrValue);
		}

		public CaptionValueItem GetItem(int index)
		{
			// The caption entry is cast to string, and an index past the end throws from
			// ArrayList.
			return new CaptionValueItem((string)this.CaptionList[index], this.ValueList[index]);
		}

		public ArrayList CaptionList
		{
			// Returns the stored list itself, so a caller's changes alter this attribute's
			// captions.
			get { return this.mArrCaption; }
		}

		public ArrayList ValueList
		{
			get { return this.mArrValue; }
		}
	
		public static CaptionValueListAttribute GetPropertyCaptionValueListAttribute(PropertyDescriptor prop)
		{
			CaptionValueListAttribute acCaptionValueList = null;

			AttributeCollection acoll = AttributeUtil.GetAttributes(prop);
			
			foreach (Attribute attrib in acoll)
			{
				// An exact type match, so a subclass of this attribute is skipped; the first match
				// wins, and null is returned if none is found.
				if (attrib.GetType() == typeof(CaptionValueListAttribute))
				{
					acCaptionValueList = (CaptionValueListAttribute)attrib;
					break;
				}
			}
			return acCaptionValueList;
		}

	

		public static ArrayList GetCaptionListOfProperty(PropertyDescriptor prop)
		{
			AttributeCollection acoll = AttributeUtil.GetAttributes(prop);

			foreach (Attribute attrib in acoll)
			{
				if (attrib.GetType() == typeof(CaptionValueListAttribute))
				{
					return ((CaptionValueListAttribute)attrib).CaptionList;
				}
			}

			// With no attribute present, a new empty list is returned instead of null.
			return new ArrayList();
		}
		public static ArrayList GetValueListOfProperty(PropertyDescriptor prop)
		{
			AttributeCollection acoll = AttributeUtil.GetAttributes(prop);

			foreach (Attribute attrib in acoll)
			{
				if (attrib.GetType() == typeof(CaptionValueListAttribute))
				{
					return ((CaptionValueListAttribute)attrib).ValueList;
				}
			}

			return new ArrayList();
		}

	}
	#endregion
}
