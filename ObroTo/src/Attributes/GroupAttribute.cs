/*
 * Describes the group a property belongs to through its own ID, the ID of its parent group, a
 * caption and a sort order, and reads these back from a property's attributes. Each lookup takes
 * the first attribute whose type is exactly GroupAttribute.
 */
using System;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	public class GroupAttribute : Attribute
	{
		private string mGroupID;
		private string mParentGroupID;
		private string mGroupCaption;
		/// <summary>
		/// Stays Int32.MaxValue when the three-argument constructor is used, so such groups sort
		/// after any group with an explicit order.
		/// </summary>
		private int mGroupOrder = Int32.MaxValue;

		public GroupAttribute(string parentGroupID, string groupID, string groupCaption)
		{
			mParentGroupID = parentGroupID;
			mGroupID = groupID;
			mGroupCaption = groupCaption;
		}

		public GroupAttribute(string parentGroupID, string groupID, string groupCaption, int groupOrder)
		{
			mParentGroupID = parentGroupID;
			mGroupID = groupID;
			mGroupCaption = groupCaption;
			mGroupOrder = groupOrder;
		}

		public string GroupID
		{
			get {return mGroupID;}
		}

		public string ParentGroupID
		{
			get {return mParentGroupID;}
		}

		public string GroupCaption
		{
			get {return mGroupCaption;}
		}

		public int GroupOrder
		{
			get {return mGroupOrder;}
		}

		public static GroupAttribute GetPropertyGroupAttribute (PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType() == typeof(GroupAttribute))
				{
					return (GroupAttribute) attr;
				}
			}
			return null;
		}
		public static string GetGroupCaptionOfProperty(PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType() == typeof(GroupAttribute))
				{
					return ((GroupAttribute)attr).GroupCaption;
				}
			}
			// When the property has no group, its own name is returned.
			return prop.Name;
		}
		public static int GetGroupOrderOfProperty(PropertyDescriptor prop)
		{
			AttributeCollection attributes = AttributeUtil.GetAttributes(prop);
			foreach (Attribute attr in attributes)
			{
				if (attr.GetType() == typeof(GroupAttribute))
				{
					return ((GroupAttribute)attr).GroupOrder;
				}
			}
			// This matches the default of an unset GroupOrder, so ungrouped properties sort
			// together with unordered groups at the end.
			return Int32.MaxValue;
		}
	}
}
