using System;
using System.Collections.Generic;

namespace SystemEditor.SystemFile
{
    public class TypeFilter
    {
        public string Text = string.Empty;
        public string Id = string.Empty;
    }

    /// <summary>
    /// sections include propertylist, sections, groups, tables.
    /// propertylist is a dictionary of properties
    /// each propertie is a list of values,
    /// each value is a tag and label string pair.
    /// properties are used in file section to mark locations and 
    /// channel setup grid columns.
    /// sections are collectionf of sections.
    /// groups are collections of fields.
    /// tables are collections of grid fields.
    /// Fields are a generic label/tag/constraint/id group.
    /// constraints are specific constraints.It isn't a type
    /// defined by the block writing framework. That is defined
    /// by Field elements. Each field will have a unique Id attribute
    /// which is matched with a field constant (defined by constraint Type attribute)
    /// and by that constant, the appropriate block type is created. (defined by 
    /// constraint Storage attribute, but it's duplicative)
    /// </summary>
    public class Section
    {
        public PropertyList Properties;
        public Sections Sections;
        public Groups Groups;
        public Tables Tables;

        public string Id = string.Empty;
        public string Label = string.Empty;

        /// <summary>
        /// Shallow copy: the clone shares the same property, section, group and table collections.
        /// </summary>
        public Section MemberClone()
        {
            return this.MemberwiseClone() as Section;
        }

        /// <summary>
        /// Searches groups first, then tables, and returns the first match; an empty id returns
        /// null.
        /// </summary>
        public Field FindField(string id)
        {
            if (id == string.Empty)
                return null;
            foreach (Group group in this.Groups)
            {
                foreach (Field field in group)
                {
                    if (field.Id == id)
                        return field;
                }
            }
            foreach (Table table in this.Tables)
            {
                foreach (Field field in table)
                {
                    if (field.Id == id)
                        return field;
                }
            }
            return null;
        }
    }

    public class PropertyItem
    {
        public string Label = string.Empty;
        public string Tag = string.Empty;
        public PropertyItem(string label)
        {
            this.Label = label;
        }
        public PropertyItem(string label, string tag) : this(label)
        {
            this.Tag = tag;
        }
    }
    public class PropertyItems : List<PropertyItem>
    {
        public List<EnumItem> ToEnumItem2()
        {
            List<EnumItem> items = new List<EnumItem>();
            foreach (PropertyItem item in this)
            {
                items.Add(new EnumItem2(item));
            }
            return items;
        }
    }

    public class Property
    {
        public string Name = string.Empty;
        public PropertyItems Values = new PropertyItems();
        public Property()
        {
            this.Name = string.Empty;
        }
        public Property(string name, params PropertyItem[] values) 
        {
            this.Name = name;
            foreach (PropertyItem item in values)
            {
                Values.Add(item);
            }
        }
    }

    public class Fields : List<Field>
    {
    }
    public class Group: Fields
    {
        public string Label = string.Empty;
        public string Tag = string.Empty;
    }

    public class Field
    {
        public string Id = string.Empty;
        public string Label = string.Empty;
        public string Tag = string.Empty;
        public Constraint Constraint = new Constraint();
        public bool Hide = false;
        /// <summary>
        /// Tag holds a comma-separated list; matching ignores case but not surrounding spaces.
        /// </summary>
        public bool HasTag(string tag)
        {
            string[] tags = this.Tag.Split(',');
            if (tags == null)
                return false;
            foreach (string str in tags)
            {
                if (string.Compare(str, tag, true) == 0)
                    return true;
            }
            return false;
        }
    }
    public class Table: Fields
    {
        public string Label = string.Empty;
        public string Tag = string.Empty;
        public string Width = string.Empty;
    }

    public class Constraint
    {
        public byte Storage = 0;
        public string Type = string.Empty;
        public string Min = string.Empty;
        public string Max = string.Empty;
        public string Default = string.Empty;
        public List<EnumItem> Values = new List<EnumItem>();
        public string Unit = string.Empty;
        public string Rate = string.Empty;

        public string Precision = string.Empty;
        public string Display = string.Empty;
    }

    public class EnumItem
    {
        /// <summary>
        /// index to current option.
        /// </summary>
        int _Value = 0;

        public int Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public string Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        string _Text = string.Empty;
        string _Tag = string.Empty;
    }

    /// <summary>
    /// Since the Tag field is used as the raw value in the 
    /// pc7 binary data, a second Value field is required.
    /// If the Value field is not specified the Text field
    /// is used.
    /// </summary>
    public class EnumItem2: EnumItem
    {
        string _Value = string.Empty;

        /// <summary>
        /// Hides the base int Value; this string form is used only when accessed through EnumItem2.
        /// </summary>
        public new string Value
        {
            get
            {
                if (!string.IsNullOrEmpty(this._Value))
                    return _Value;
                return Text;
            }
            set { _Value = value; }
        }
        public EnumItem2()
        {
        }

        /// <summary>
        /// The property tag becomes the value and the label the text, so an empty tag falls back to
        /// the label.
        /// </summary>
        public EnumItem2(PropertyItem item)
        {
            this.Value = item.Tag;
            this.Text = item.Label;
        }
    }

    public class ComplexField : Field
    {
        public Fields Items = new Fields();
    }
    /// <summary>
    /// Top level groups. a group of groups.
    /// </summary>
    public class Groups : List<Group>
    {
    }
    /// <summary>
    /// Channel table defined on the bottom part of the pane.
    /// </summary>
    public class Tables : List<Table>
    {
    }

	public class PropertyList: Dictionary<string, Property>
	{
		public string Description = string.Empty;
	}
    /// <summary>
    /// Top level sections. a section of sections.
    /// </summary>
    public class Sections : List<Section>
    {
    }

    public class TypeFilters : List<TypeFilter>
    {
    }
}
