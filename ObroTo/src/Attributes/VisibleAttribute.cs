/*
 * Marks whether a property is shown and, separately, whether its children are. A property without
 * this attribute counts as visible.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Summary description for VisibleAttribute.
	/// </summary>
	public class VisibleAttribute : System.Attribute
	{
		/// <summary>
		/// ChildVisible defaults to true.
		/// </summary>
		public VisibleAttribute(bool visible)
			: this( visible, true )
		{
		}

		public VisibleAttribute( bool visible, bool childVisible )
		{
			mVisible = visible;
			mChildVisible = childVisible;
		}

		public bool Visible
		{
			get{ return mVisible; }
		}

		public bool ChildVisible
		{
			get{ return mChildVisible; }
		}

		private bool mVisible;
		private bool mChildVisible;
		
		public static bool GetVisibleOfProperty( PropertyDescriptor prop )
		{
			VisibleAttribute vAttr = GetPropertyVisibleAttribute( prop );
				
			return vAttr == null || vAttr.Visible;
		}
		
		public static VisibleAttribute GetPropertyVisibleAttribute( PropertyDescriptor prop )
		{
			AttributeCollection properties = AttributeUtil.GetAttributes( prop );
			foreach (Attribute attr in properties)
			{
				// Matches the exact type only, so subclasses of VisibleAttribute are not found.
				if (attr.GetType() == typeof(VisibleAttribute))
				{
					return (VisibleAttribute) attr;
				}
			}
			return null;

		}
	}
}
