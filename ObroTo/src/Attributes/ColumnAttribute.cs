/*
 * Attributes that describe how a property is shown as a list column (header text, width, order,
 * horizontal alignment), plus static helpers that find them on PropertyDescriptor instances and
 * sort descriptors into column order. GetPropertyColumnAttribute scans
 * AttributeUtil.GetAttributes(prop) for an attribute whose runtime type is exactly ColumnAttribute
 * and stamps the property name onto it. GetOrderOfProperty and ColumnSorter build on that lookup,
 * and SortProperties returns a sorted copy. The four subclasses only add their own exact-type
 * lookups, so a property carrying one of them but no plain ColumnAttribute counts as unordered
 * when sorting.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;

namespace ObroTo.Attributes
{
	/// <summary>
	/// Text, width, order and alignment are fixed once the constructor runs; only Name is writable,
	/// and the lookup helper fills it.
	/// </summary>
	public class ColumnAttribute : Attribute
	{
        #region Private Members
        private string mText;
        /// <summary>
        /// Left null by the constructors; GetPropertyColumnAttribute sets it to the descriptor's
        /// property name each time it returns this instance.
        /// </summary>
        private string mName;
        /// <summary>
        /// Column position key: lower values sort first, and int.MaxValue marks a column with no
        /// explicit order.
        /// </summary>
        private int mOrder;
        private int mWidth;
        private HorizontalAlignment mHorAlign;
        #endregion // Private Members

        #region Constructors
        /// <summary>
        /// Empty header text, zero width, order int.MaxValue and left alignment.
        /// </summary>
        public ColumnAttribute() : this( "", 0 )
		{}

		/// <summary>
		/// Without an explicit order the column gets int.MaxValue, so ColumnSorter places it after
		/// every column that has a smaller order.
		/// </summary>
		public ColumnAttribute(string text, int width) : this( text, width, int.MaxValue, HorizontalAlignment.Left )
		{}

		public ColumnAttribute(string text, int width, int order ) : this( text, width, order, HorizontalAlignment.Left )
            {}

		public ColumnAttribute(string text, int width, HorizontalAlignment horAlign) : this( text, width, int.MaxValue, horAlign )
		{}

		/// <summary>
		/// All other constructors chain here; no value is checked, so a negative width or order is
		/// stored as given.
		/// </summary>
		public ColumnAttribute(string text, int width, int order, HorizontalAlignment horAlign)
		{
			mText = text;
			mWidth = width;
			mHorAlign = horAlign;
			mOrder = order;
		}
        #endregion // Constructors
        #region Properties

        public string Text
        {
            get { return mText; }
        }

        public int Order
        {
            get { return mOrder; }
        }

        public int Width
        {
            get { return mWidth; }
        }

        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public HorizontalAlignment TextHorizontalAlign
        {
            get { return mHorAlign; }
        }
        #endregion // Properties

        /// <summary>
        /// Falls back to int.MaxValue when the property carries no exact ColumnAttribute, so
        /// unordered properties share one key and end up sorted by name after the ordered ones.
        /// </summary>
        public static int GetOrderOfProperty( PropertyDescriptor prop )
        {
            ColumnAttribute colAttr = ColumnAttribute.GetPropertyColumnAttribute( prop );
            if( colAttr != null )
                return colAttr.Order;
            else
                return int.MaxValue;
        }

        /// <summary>
        /// Compares runtime types with ==, so a ColumnFieldAttribute or other subclass is skipped
        /// here; only the first exact match is used, and null comes back when there is none.
        /// </summary>
        public static ColumnAttribute GetPropertyColumnAttribute( PropertyDescriptor prop )
        {    // Returns the ColumnAttribute if found.
            AttributeCollection attrColl = AttributeUtil.GetAttributes( prop );

            foreach( Attribute attr in attrColl )
            {
                // The matched attribute object has its Name overwritten with prop.Name before it
                // is returned, so callers can read which property it came from.
                if( attr.GetType() == typeof( ColumnAttribute ) ) 
                {
                    ( ( ColumnAttribute )attr ).Name = prop.Name;
                    return ( ColumnAttribute )attr;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the descriptors into a new array and sorts that, leaving the passed collection in
        /// its original order. Example: Width (order 1), Alpha (no attribute) and Beta (order 1)
        /// come back as Beta, Width, Alpha.
        /// </summary>
        public static PropertyDescriptor[] SortProperties( PropertyDescriptorCollection propDescs )
        {
            PropertyDescriptor[] props = new PropertyDescriptor[ propDescs.Count ];
            for( int i = 0; i < props.Length; i++ )
                props[ i ] = propDescs[ i ];
            Array.Sort( props, 0, props.Length, new ColumnSorter() );
            return props;
        }

        public class ColumnSorter : IComparer
        {
            #region Constructors
            public ColumnSorter()
            {}
            #endregion // Constructors
            #region Methods
            #region Public Methods
            /// <summary>
            /// Orders by column order value first, then by property name with string.CompareTo when
            /// the orders are equal; two descriptors with the same order and name compare as 0.
            /// Anything that is not a PropertyDescriptor fails the cast with InvalidCastException.
            /// </summary>
            public int Compare( object x, object y )
            {
                PropertyDescriptor propDesX = ( PropertyDescriptor )x;
                PropertyDescriptor propDesY = ( PropertyDescriptor )y;
                int intOrderX = ColumnAttribute.GetOrderOfProperty( propDesX );
                int intOrderY = ColumnAttribute.GetOrderOfProperty( propDesY );
                if( intOrderX > intOrderY )
                    return 1;
                else if( intOrderX == intOrderY )
                    return propDesX.Name.CompareTo( propDesY.Name );
                return -1;
            }
            #endregion // Public Methods
            #endregion // Methods
        }
    }

	/// <summary>
	/// Adds no state; every constructor passes through to a base constructor without an order, so
	/// the order is always int.MaxValue.
	/// </summary>
	public class ColumnFieldAttribute : ColumnAttribute
	{
        #region Constructors
        public ColumnFieldAttribute() : base( "", 0 )
		{}
		
		public ColumnFieldAttribute(string text, int width) : base( text, width )
		{}

		public ColumnFieldAttribute(string text, int width, HorizontalAlignment horAlign) : base( text, width, horAlign )
		{}
        #endregion // Constructors
        #region Methods
        #region Public Methods
        /// <summary>
        /// Returns the first attribute whose runtime type is exactly ColumnFieldAttribute, or null;
        /// unlike the base lookup it does not set Name.
        /// </summary>
        public static ColumnFieldAttribute GetPropertyColumnFieldAttribute(PropertyDescriptor prop)
        {
            AttributeCollection attrColl = AttributeUtil.GetAttributes(prop);

            foreach(Attribute attr in attrColl)
            {
                if(attr.GetType() == typeof(ColumnFieldAttribute)) return (ColumnFieldAttribute)attr;
            }

            return null;
        }
        #endregion // Public Methods
        #endregion // Methods

	}

    /// <summary>
    /// Same shape as ColumnFieldAttribute: no extra state and order always int.MaxValue.
    /// </summary>
    public class ColumnDataValueAttribute : ColumnAttribute
    {
        #region Constructors
		public ColumnDataValueAttribute() : base( "", 0 )
        {}
		
		public ColumnDataValueAttribute(string text, int width) : base( text, width )
		{}

		public ColumnDataValueAttribute(string text, int width, HorizontalAlignment horAlign) : base( text, width, horAlign )
		{}
        #endregion // Constructors
        #region Methods
        #region Public Methods
        /// <summary>
        /// Exact-type match, so a subclass of ColumnDataValueAttribute would not be found; Name is
        /// left as it was.
        /// </summary>
        public static ColumnDataValueAttribute GetPropertyColumnDataValueAttribute(PropertyDescriptor prop)
        {
            AttributeCollection attrColl = AttributeUtil.GetAttributes(prop);

            foreach(Attribute attr in attrColl)
            {
                if(attr.GetType() == typeof(ColumnDataValueAttribute)) return (ColumnDataValueAttribute)attr;
            }

            return null;
        }
        #endregion // Public Methods
#endregion // Methods
    }

    /// <summary>
    /// Same shape as the other column subclasses, with order always int.MaxValue.
    /// </summary>
    public class ColumnDataTypeAttribute : ColumnAttribute
	{
        #region Constructors
		public ColumnDataTypeAttribute() : base( "", 0 )
		{}

		public ColumnDataTypeAttribute(string text, int width) : base( text, width )
		{}

		public ColumnDataTypeAttribute(string text, int width, HorizontalAlignment horAlign) : base( text, width, horAlign )
		{}
        #endregion // Constructors
        #region Methods
        #region Public Methods
        /// <summary>
        /// First exact ColumnDataTypeAttribute or null; Name is not set.
        /// </summary>
        public static ColumnDataTypeAttribute GetPropertyColumnDataTypeAttribute(PropertyDescriptor prop)
        {
            AttributeCollection attrColl = AttributeUtil.GetAttributes(prop);

            foreach(Attribute attr in attrColl)
            {
                if(attr.GetType() == typeof(ColumnDataTypeAttribute)) return (ColumnDataTypeAttribute)attr;
            }

            return null;
        }
        #endregion // Public Methods
        #endregion // Methods
    }

    /// <summary>
    /// Same shape as the other column subclasses, with order always int.MaxValue.
    /// </summary>
    public class ColumnDescriptionAttribute : ColumnAttribute
	{
        #region Constructors
        public ColumnDescriptionAttribute() : base( "", 0 )
		{}

		public ColumnDescriptionAttribute(string text, int width) : base( text, width )
		{}

		public ColumnDescriptionAttribute(string text, int width, HorizontalAlignment horAlign) : base( text, width, horAlign )
		{}
        #endregion // Constructors
        #region Methods
        #region Public Methods
        /// <summary>
        /// First exact ColumnDescriptionAttribute or null; Name is not set.
        /// </summary>
        public static ColumnDescriptionAttribute GetPropertyColumnDescriptionAttribute(PropertyDescriptor prop)
        {
            AttributeCollection attrColl = AttributeUtil.GetAttributes(prop);

            foreach(Attribute attr in attrColl)
            {
                if(attr.GetType() == typeof(ColumnDescriptionAttribute)) return (ColumnDescriptionAttribute)attr;
            }

            return null;
        }
        #endregion // Public Methods
        #endregion // Methods
    }
}
