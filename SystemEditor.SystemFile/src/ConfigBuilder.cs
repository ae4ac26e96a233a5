/*
 * Turns an XML configuration tree into an in-memory model of nested sections, each with
 * properties, field groups and tables. BuildSections is the entry point: it builds one Section per
 * node and raises SectionFound for it, and BuildSection calls back into BuildSections for child
 * Section elements, so the event also fires for nested sections, children before their parent.
 * Fields and complex fields share BuildType for their type, enum items and limits, then read an
 * optional Unit element. CheckDefault then fills a zero-like default when none was given. Missing
 * Properties or DataFields elements leave those collections null.
 */
using System;
using System.Xml;

namespace SystemEditor.SystemFile
{
    internal class ConfigBuilder
    {
        /// <summary>
        /// Raised for every section built at any depth, keyed by the section's id. A child's event
        /// fires while its parent is still being built.
        /// </summary>
        public event SectionFoundEvent SectionFound;
        
        public Sections BuildSections(XmlNodeList sections)
        {
            // Null input gives null. BuildSection passes the result of SelectNodes, which is an
            // empty list when there are no matches, so a section without children gets an empty
            // Sections.
            if (sections == null) return null;
            Sections ss = new Sections();

            Section s;
            foreach (XmlNode n in sections)
            {
                s = BuildSection(n);
                if (s != null) ss.Add(s);
                // The event is raised only after the section has been added to the list being
                // returned.
                SectionFound(s.Id, s);
            }

            return ss;
        }

        /// <summary>
        /// Reads the id and label attributes, then builds properties from the Properties child,
        /// groups and tables from the single DataFields child, and finally recurses into direct
        /// Section children.
        /// </summary>
        private Section BuildSection(XmlNode node)
        {
            if (node == null) return null;

            Section section = new Section();

            //id
            XmlAttribute attribute = null;
            attribute = node.Attributes["id"];
            if (attribute != null) section.Id = attribute.Value;

            //label
            attribute = node.Attributes["label"];
            if (attribute != null) section.Label = attribute.Value;           

            //properties
            XmlNode pNode = node.SelectSingleNode("Properties");
            // With no Properties child, SelectSingleNode returns null, so Properties is set to
            // null.
            section.Properties = BuildProperties(pNode);

            //data
            XmlNode dNode = node.SelectSingleNode("DataFields");
            // Groups and tables are read from the same DataFields node; without one, both are
            // null.
            section.Groups = BuildGroups(dNode);
            section.Tables = BuildTables(dNode);

            //sections
            XmlNodeList slist = node.SelectNodes("Section");
            // The relative XPath matches only direct Section children; deeper levels are reached
            // through recursion.
            section.Sections = BuildSections(slist);

            return section;
        }

        /// <summary>
        /// Walks the child nodes in document order. Property children are keyed by name, and a
        /// Description child sets the list's description; a later Description replaces an earlier
        /// one.
        /// </summary>
        private PropertyList BuildProperties(XmlNode properties)
        {
            if (properties == null) return null;
            PropertyList pl = new PropertyList();

            Property p;
            foreach(XmlNode node in properties.ChildNodes)
            {
                if (node.Name == "Property")
                {
                    p = BuildProperty(node);
                    if (p != null) pl.Add(p.Name, p);
                }
                if (node.Name == "Description")
                    pl.Description = node.InnerText;
            }
            
            return pl;
        }

        /// <summary>
        /// Example: &lt;Property name="a"&gt;5&lt;/Property&gt; gives the single value "5";
        /// &lt;Property name="a"&gt;&lt;value
        /// tag="x"&gt;1&lt;/value&gt;&lt;value&gt;2&lt;/value&gt;&lt;/Property&gt; gives "1" tagged
        /// x, then "2".
        /// </summary>
        private Property BuildProperty(XmlNode node)
        {
            if (node == null) return null;
            
            Property p = new Property();
            p.Name = node.Attributes["name"].Value;

            XmlNodeList items = node.SelectNodes("value");
            // With no value children, the whole inner text becomes the only value and the loop
            // below does nothing.
            if (items.Count == 0)
                p.Values.Add(new PropertyItem(node.InnerText));
            
            PropertyItem item;
            XmlAttribute attribute;
            foreach (XmlNode n in items)
            {
                item = new PropertyItem(n.InnerText);
                attribute = null;
                attribute = n.Attributes == null ? null : n.Attributes["tag"];
                if (attribute != null) item.Tag = attribute.Value;
                p.Values.Add(item);
            }

            return p;
        }
        
        /// <summary>
        /// Explicit Group children come first, in document order. Loose Field children directly
        /// under the layout node are collected into one extra group labelled General, which is
        /// appended last and only when at least one such field exists.
        /// </summary>
        private Groups BuildGroups(XmlNode layout)
        {
            if (layout == null) return null;
            Groups gs = new Groups();

            XmlNodeList groups = layout.SelectNodes("Group");

            Group g;
            foreach (XmlNode node in groups)
            {
                g = BuildGroup(node);
                if (g != null) gs.Add(g);
            }

            XmlNodeList fields = layout.SelectNodes("Field");
            if (fields.Count > 0)
            {
                Group general = new Group();
                general.Label = "General";
                
                Field f;
                foreach (XmlNode node in fields)
                {
                    f = BuildField(node);
                    if (f != null) general.Add(f);
                }

                gs.Add(general);
            }

            return gs;
        }

        /// <summary>
        /// A group accepts Field and ComplexField children; any other child node, including text
        /// and comments, is skipped.
        /// </summary>
        private Group BuildGroup(XmlNode node)
        {
            if (node == null) return null;

            Group g = new Group();
            
            XmlAttribute attribute = null;

            //label
            attribute = node.Attributes == null ? null : node.Attributes["label"];
            if (attribute != null) g.Label = attribute.Value;
            
            //tag
            attribute = node.Attributes == null ? null : node.Attributes["tag"];
            if (attribute != null) g.Tag = attribute.Value;

            Field field;
            foreach (XmlNode n in node.ChildNodes)
            {
                // Reset on each pass so that a child of neither kind adds nothing, instead of
                // adding the previous field again.
                field = null;
                if (n.Name == "Field") 
                    field = BuildField(n);

                if (n.Name == "ComplexField")
                    field = BuildComplexField(n);

                if (field != null) g.Add(field);
            }

            return g;
        }

        /// <summary>
        /// Returns an empty Tables, not null, when DataFields exists but has no Table children.
        /// </summary>
        private Tables BuildTables(XmlNode layout)
        {
            if (layout == null) return null;
            Tables ts = new Tables();

            XmlNodeList tables = layout.SelectNodes("Table");

            Table t;
            foreach (XmlNode node in tables)
            {
                t = BuildTable(node);
                if (t != null) ts.Add(t);
            }

            return ts;
        }

        /// <summary>
        /// Unlike a group, a table takes only plain Field children, so a ComplexField inside a
        /// Table is ignored. Width is kept as a raw string.
        /// </summary>
        private Table BuildTable(XmlNode node)
        {
            if (node == null) return null;

            Table t = new Table();
            
            XmlAttribute attribute = null;

            //label
            attribute = node.Attributes == null ? null : node.Attributes["label"];
            if (attribute != null) t.Label = attribute.Value;
            
            //tag
            attribute = node.Attributes == null ? null : node.Attributes["tag"];
            if (attribute != null) t.Tag = attribute.Value;
            
            //width
            attribute = node.Attributes == null ? null : node.Attributes["width"];
            if (attribute != null) t.Width = attribute.Value;

            Field field;
            foreach (XmlNode n in node.ChildNodes)
            {
                field = null;
                if (n.Name == "Field")
                    field = BuildField(n);
                
                if (field != null) t.Add(field);
            }

            return t;
        }

        /// <summary>
        /// Builds a field that holds other fields and complex fields, recursively, in Items, and
        /// that also has its own Type and Unit constraint, read the same way as in BuildField.
        /// </summary>
        private ComplexField BuildComplexField(XmlNode node)
        {
            if (node == null) return null;

            ComplexField c = new ComplexField();

            XmlAttribute attribute = null;
            attribute = node.Attributes != null ? node.Attributes["label"] : null;
            if (attribute != null) c.Label = attribute.Value;
            
            attribute = node.Attributes != null ? node.Attributes["id"] : null;
            if (attribute != null) c.Id = attribute.Value;
            
            attribute = node.Attributes != null ? node.Attributes["tag"] : null;
            if (attribute != null) c.Tag = attribute.Value;

            Field field;
            foreach (XmlNode n in node.ChildNodes)
            {
                field = null;
                if (n.Name == "Field")
                    field = BuildField(n);

                if (n.Name == "ComplexField")
                    field = BuildComplexField(n);

                if (field != null) c.Items.Add(field);
            }

            XmlNode Type = node.SelectSingleNode("Type");
            // The return value is ignored; with no Type child, the constraint is left as it was
            // constructed.
            BuildType(Type, c);
            
            XmlNode Unit = node.SelectSingleNode("Unit");
            if (Unit != null)
            {
                attribute = Unit.Attributes["name"];
                if (attribute != null) c.Constraint.Unit = attribute.Value;
                
                attribute = Unit.Attributes["rate"];
                if (attribute != null) c.Constraint.Rate = attribute.Value;
                
                attribute = Unit.Attributes["precision"];
                if (attribute != null) c.Constraint.Precision = attribute.Value;
                
                attribute = Unit.Attributes["display"];
                if (attribute != null) c.Constraint.Display = attribute.Value;

            }

            // A default is filled in only while Default is still the empty string, so a default
            // attribute on Type takes precedence.
            if (c.Constraint.Default == string.Empty)
                CheckDefault(c.Constraint);

            return c;
        }

        /// <summary>
        /// Copies the Type element's name, items, min, max, default and storage onto the field's
        /// constraint. It returns false only when there is no Type element.
        /// </summary>
        private static bool BuildType(XmlNode Type, Field field)
        {
            if (Type == null) return false;
            
            //type
            XmlAttribute attribute = Type.Attributes["name"];
            if (attribute != null)
            {
                field.Constraint.Type = attribute.Value;

                // The name is lowercased only for this comparison; the stored Type keeps its
                // original case, and CheckDefault compares that exactly.
                if (attribute.Value.ToLower() == "enum")
                {
                    XmlNodeList items = Type.SelectNodes("item");
                    
                    // Each value without a usable number is the previous value plus one, starting
                    // from 0. Example: items with values (none), 5, "x", (none) get 0, 5, 6, 7.
                    int nOldValue = -1;
                    foreach (XmlNode n in items)
                    {
                        EnumItem item = new EnumItem();
                        attribute = n.Attributes != null ? n.Attributes["value"] : null;
                        if (attribute != null)
                        {
                            try
                            {
                                // Convert.ToInt32 throws on text that is not an integer or that
                                // lies outside the Int32 range. The catch turns either case into
                                // the next sequential value.
                                item.Value = Convert.ToInt32(attribute.Value);
                            }
                            catch (Exception)
                            {
                                item.Value = nOldValue + 1; 
                            }
                        }
                        else
                        {
                            item.Value = nOldValue + 1; 
                        }
                        // Explicit values also move the counter, so numbering continues from the
                        // last explicit value.
                        nOldValue = item.Value;
                        item.Text = n.InnerText;

                        attribute = n.Attributes == null ? null : n.Attributes["tag"];
                        // The tag is the empty string, not null, when the attribute is absent.
                        item.Tag = attribute==null ? string.Empty : attribute.Value;

                        field.Constraint.Values.Add(item);
                    }
                }
                else if (attribute.Value.ToLower() == "enum2")
                {
                    // enum2 items keep their value as a string and are not auto-numbered; a
                    // missing or empty value attribute leaves Value unset.
                    XmlNodeList items = Type.SelectNodes("item");
                    foreach (XmlNode n in items)
                    {
                        EnumItem2 item = new EnumItem2();

                        item.Text = n.InnerText;

                        attribute = n.Attributes != null ? n.Attributes["value"] : null;
                        if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
                        {
                            item.Value = attribute.Value;
                        }

                        attribute = n.Attributes == null ? null : n.Attributes["tag"];
                        item.Tag = attribute == null ? string.Empty : attribute.Value;

                        field.Constraint.Values.Add(item);

                    }

                }
            }

            //min
            attribute = Type.Attributes["min"];
            // Min, max and default are stored as raw strings even for numeric types; no range
            // check is done here.
            if (attribute != null) field.Constraint.Min = attribute.Value;
            
            //max
            attribute = Type.Attributes["max"];
            if (attribute != null) field.Constraint.Max = attribute.Value;

            //default
            attribute = Type.Attributes["default"];
            if (attribute != null) field.Constraint.Default = attribute.Value;

            //storage
            attribute = Type.Attributes["storage"];
            if (attribute != null)
            {
                byte value;
                // Storage must parse as a byte, 0 to 255. Anything else, such as "300", "-1" or
                // "abc", becomes 0.
                if (!byte.TryParse(attribute.Value, out value))
                    value = 0;

                field.Constraint.Storage = value;
            }

            return true;
        }

        /// <summary>
        /// Reads the shared label, id, tag and hide attributes, then the Type and Unit children
        /// into the field's constraint.
        /// </summary>
        private Field BuildField(XmlNode field)
        {
            if (field == null) return null;

            Field f = new Field();

            XmlAttribute attribute = null;
            
            //label
            attribute = field.Attributes != null ? field.Attributes["label"] : null;
            if (attribute != null) f.Label = attribute.Value;
            
            //id
            attribute = field.Attributes != null ? field.Attributes["id"] : null;
            if (attribute != null) f.Id = attribute.Value;

            //tag
            attribute = field.Attributes != null ? field.Attributes["tag"] : null;
            if (attribute != null) f.Tag = attribute.Value;
            
            //hide
            attribute = field.Attributes != null ? field.Attributes["hide"] : null;
            if (attribute != null)
            {
                string val = attribute.Value.ToLower();
                // Hide is true for "true", "yes" or "1" in any letter case, and false for any
                // other value, including empty. An absent attribute leaves Hide untouched.
                f.Hide = val == "true" || val == "yes" || val == "1";
            }

            //type
            XmlNode Type = field.SelectSingleNode("Type");
            BuildType(Type, f);
            
            //unit
            XmlNode Unit = field.SelectSingleNode("Unit");
            // Unit attributes are copied as strings; rate, precision and display are not parsed
            // here.
            if (Unit != null)
            {
                attribute = Unit.Attributes["name"];
                if (attribute != null) f.Constraint.Unit = attribute.Value;
                
                attribute = Unit.Attributes["rate"];
                if (attribute != null) f.Constraint.Rate = attribute.Value;
               
                attribute = Unit.Attributes["precision"];
                if (attribute != null) f.Constraint.Precision = attribute.Value;
                
                attribute = Unit.Attributes["display"];
                if (attribute != null) f.Constraint.Display = attribute.Value;

            }

            if (f.Constraint.Default == string.Empty)
                CheckDefault(f.Constraint);

            return f;
        }

        /// <summary>
        /// Picks a zero-like default for known type names. The comparisons are exact and
        /// case-sensitive, so any other name, such as enum2 or string, leaves Default unchanged.
        /// </summary>
        private void CheckDefault(Constraint constraint)
        {
            string cType = constraint.Type;
            
            if (cType == "bool")
                constraint.Default = "0";

            if (cType == "byte")
                constraint.Default = "0";

            if (cType == "uint" || cType == "int" || cType == "float")
                constraint.Default = "0";

            if (cType == "ipv4")
                constraint.Default = "0.0.0.0";

            if (cType == "mac")
                constraint.Default = "00-00-00-00-00-00";

            // An enum takes its first item's value as its default; for example, items 3 and 4 give
            // "3". An enum with no items throws, and no catch in this class stops that from ending
            // the whole build.
            if (cType == "enum")
            {
                if (constraint.Values.Count > 0)
                    constraint.Default = constraint.Values[0].Value.ToString();
                else
                    throw new Exception("enum empty.");
            }
        }
    }
}
