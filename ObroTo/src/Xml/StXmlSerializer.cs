/*
 * Writes an object's instance fields, public and non-public, to XML elements by reflection and
 * reads them back into an existing instance. Serialization goes SerializeObject → SerializeTree,
 * which names the root after the type's CompactXmlElementAttribute or type name, then recurses
 * through SerializeNode. Deserialization goes DeserializeObject → DeserializeTree, then
 * DeserializeNode for fields and DeserializeArray for arrays, matching elements to fields by the
 * same naming rule. Fields marked NonSerialized are skipped both ways, array items are written as
 * item elements, and simple values are converted to and from text with ElneZo.GlobalXmlCulture.
 * The caller supplies the object to fill, so fields absent from the XML keep their current values.
 */
using System;
using System.Reflection;
using System.Xml;
using System.ComponentModel;

namespace ObroTo.Xml
{
	/// <summary>
	/// All members are static; the public constructor holds no state.
	/// </summary>
	public class StXmlSerializer
	{
		#region Constructors
		public StXmlSerializer() 
		{
		}
        #endregion // Constructors

        #region Methods
        #region SerializeObject

        /// <summary>
        /// Builds a new document whose root is the serialized object and saves it to pathFile.
        /// </summary>
        public static void SerializeObject( string pathFile, object objToSerialize )
        {
            XmlNode xmlNode = SerializeTree( objToSerialize, null );
            xmlNode.OwnerDocument.Save( pathFile );
        }

        public static void SerializeObject( object objToSerialize, out string xmlSerialization )
        {
            XmlNode xmlNode = SerializeTree( objToSerialize, null );
            // InnerXml holds only the field elements inside the root, without the root element's
            // own tags.
            xmlSerialization = xmlNode.InnerXml;
        }

        /// <summary>
        /// Writes into an existing document under nodeParent, reusing or creating the child element
        /// through ElneZo.GetNodeRef.
        /// </summary>
        public static void SerializeObject( object objToSerialize, XmlNode nodeParent )
        {
            SerializeTree( objToSerialize, nodeParent );
        }
        #endregion // SerializeObject

        #region DeserializeObject

        /// <summary>
        /// Parses xml into a fresh document; with XmlResolver set to null, no external resources
        /// referenced by the text are fetched. The document element must carry the object's root
        /// name or DeserializeTree throws SerializableNameNotFoundException, and the returned
        /// object can differ from the argument when it is an array.
        /// </summary>
        public static object DeserializeObject( object objToDeserialize, string xml )
        {
            XmlDocument xmlDocCustom = new XmlDocument();
            xmlDocCustom.XmlResolver = null;
            xmlDocCustom.LoadXml( xml );
            DeserializeTree( ref objToDeserialize, xmlDocCustom.DocumentElement );
            return objToDeserialize;
        }

        public static object DeserializeObject( object objToDeserialize, XmlNode parentNode )
        {
            // objToDeserialize must be non-null and its type marked serializable, otherwise
            // GetType or GetObjectRootNodeName throws.
            string nameXmlElem = GetObjectRootNodeName( objToDeserialize.GetType() );
            XmlNode node = ElneZo.SelectSingleNode( parentNode, nameXmlElem );
            // When no child with the root name exists, the object comes back untouched.
            if( node != null ) 
                DeserializeTree( ref objToDeserialize, node );
            return objToDeserialize;
        }

        public static object DeserializeObject( string pathFile, object objToDeserialize )
        {
            XmlDocument xmlDocCustom = new XmlDocument();
            xmlDocCustom.XmlResolver = null;
            xmlDocCustom.Load( pathFile );
            DeserializeTree( ref objToDeserialize, xmlDocCustom.DocumentElement );
            return objToDeserialize;
        }
        #endregion // DeserializeObject
        #region Nested Class: NotSerializableException

        [Serializable]
		public class NotSerializableException : ApplicationException 
		{
			/// <summary>
			/// The message is the name of the type that lacks the serializable flag.
			/// </summary>
			public NotSerializableException(string msg) : base(msg) {}
        }
        #endregion
        #region Nested Class: SerializableNameNotFoundException

        [Serializable]
		public class SerializableNameNotFoundException : ApplicationException 
		{
			/// <summary>
			/// The message is the element name that was found where the object's root name was
			/// expected.
			/// </summary>
			public SerializableNameNotFoundException(string msg) : base(msg) {}
		}
        #endregion // Nested Class: SerializableNameNotFoundException

        #region Private Methods

        #region Serialize related methods
        #region GetObjectRootNodeName
        /// <summary>
        /// Throws before anything is written or read when the type is not marked [Serializable];
        /// only root types pass through here, so nested field types are not checked. The attribute
        /// lookup does not inherit, so a subclass uses its own type name unless it carries the
        /// attribute itself.
        /// </summary>
        private static string GetObjectRootNodeName( Type typeField )
        {
            string rootNodeName = string.Empty;
            if( typeField.IsSerializable == false )
                throw new StXmlSerializer.NotSerializableException( typeField.Name );

            CompactXmlElementAttribute attr = ( CompactXmlElementAttribute )GetTargetInfo( typeField.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
            if( attr != null )
                rootNodeName = attr.ElementName;
            else
                rootNodeName = typeField.Name;
            return rootNodeName;
        }
        #endregion // GetObjectRootNodeName

        #region SerializeTree
        /// <summary>
        /// With no parent, a new document is created and the root element appended to it; with a
        /// parent, the node from ElneZo.GetNodeRef is used in the parent's own document. The root's
        /// fields are read from its runtime type.
        /// </summary>
        private static XmlNode SerializeTree( object o, XmlNode nodeParent )
        {
            XmlDocument xmlDoc;
            Type type = o.GetType();
            if( nodeParent != null )
                xmlDoc = nodeParent.OwnerDocument;
            else
                xmlDoc = new XmlDocument();

            string rootNodeName = GetObjectRootNodeName( type );
            XmlNode serializedNode;
            if( nodeParent != null )
                serializedNode = ElneZo.GetNodeRef( nodeParent, rootNodeName, null, false );
            else
                serializedNode = xmlDoc.CreateElement( rootNodeName );

            XmlNode addedSerializedNode;
            if( nodeParent != null )
                addedSerializedNode = serializedNode;
            else
                addedSerializedNode = xmlDoc.AppendChild( serializedNode );

            SerializeNode( o, type, addedSerializedNode, xmlDoc );

            return addedSerializedNode;
        }
        #endregion // SerializeTree
        #region IsFieldSelfContained
        /// <summary>
        /// True for null and for objects whose runtime type has no instance field lacking
        /// NonSerialized, including types with no instance fields at all; such values are stored as
        /// one text node instead of child elements. Example: a class whose only field is
        /// [NonSerialized] counts as self-contained.
        /// </summary>
        private static bool IsFieldSelfContained( object oValue )
        {
            bool bSelfContained = true;
            if( oValue != null )
            {
                FieldInfo[] fields = oValue.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField );
                foreach( FieldInfo fld in fields )
                {
                    if( !fld.IsNotSerialized )
                    {
                        bSelfContained = false;
                        break;
                    }
                }
            }
            return bSelfContained;
        }
        #endregion // IsFieldSelfContained
        #region SerializeNode
        /// <summary>
        /// Writes one element per non-null, serializable field of typeField; fields holding null
        /// produce no element, so deserializing leaves the target field as it is. Non-array
        /// recursion uses the field's declared type, so fields added by a runtime subclass of a
        /// nested value are not written.
        /// </summary>
        private static void SerializeNode( object o, Type typeField, XmlNode nodeParent, XmlDocument xmlDoc )
        {
            FieldInfo[] fis = typeField.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField );
            if( fis.Length > 0 )
            {
                foreach( FieldInfo fi in fis )
                {
                    object oField = fi.GetValue( o );
                    if( oField != null && fi.IsNotSerialized == false )
                    {
                        // The element name comes from the field's CompactXmlElementAttribute if
                        // present, else the field name; DeserializeNode applies the same rule when
                        // matching.
                        CompactXmlElementAttribute cxea = ( CompactXmlElementAttribute )GetTargetInfo( fi.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
                        string xmlElemName;
                        if( cxea != null )
                            xmlElemName = cxea.ElementName;
                        else
                            xmlElemName = fi.Name;

                        XmlNode aNode = ElneZo.GetNodeRef( nodeParent, xmlElemName, null, false );
                        if( fi.FieldType.IsArray )
                        {
                            // Clears items left by an earlier serialization into the same node, so
                            // rewriting does not append a second set; XmlNode.RemoveAll also drops
                            // the node's attributes.
                            aNode.RemoveAll();
                            Array values = ( Array )oField;
                            // Array items recurse with their runtime type, unlike non-array
                            // fields.
                            foreach( object value in values )
                            {
                                XmlElement itemElem = xmlDoc.CreateElement( "item" );
                                if( value.GetType().IsPrimitive || value.GetType().IsEnum || 
                                        value is string || value is DateTime || value is decimal ||
                                        IsFieldSelfContained( value ) )
                                {
                                    // Uses ElneZo.GlobalXmlCulture so number formats do not
                                    // depend on the current thread culture.
                                    object convertedObject = Convert.ChangeType( value, typeof( string ), ElneZo.GlobalXmlCulture );
                                    if( convertedObject != null )
                                        itemElem.InnerText = convertedObject.ToString();
                                }
                                else
                                    SerializeNode( value, value.GetType(), itemElem, xmlDoc );
                                aNode.AppendChild( itemElem );
                            }
                        }
                        else if( fi.FieldType.IsPrimitive || fi.FieldType.IsEnum ||
                                    oField is string || oField is DateTime || oField is decimal ||
                                    IsFieldSelfContained( oField ) )
                        {
                            // Same culture-fixed text conversion as for array items; an enum
                            // becomes its ToString text, which the read side turns back through
                            // the field type's TypeConverter or Enum.Parse.
                            object convertedValue = Convert.ChangeType( oField, typeof( string ), ElneZo.GlobalXmlCulture );
                            if( convertedValue != null )
                                aNode.InnerText = convertedValue.ToString();
                        }
                        else
                            SerializeNode( fi.GetValue( o ), fi.FieldType, aNode, xmlDoc );

                        // AppendChild on a node already under nodeParent moves it to the end, so
                        // elements follow the order of fields in this pass.
                        nodeParent.AppendChild( aNode );
                    }
                }
            }
        }
        #endregion // SerializeNode

        #endregion // Serialize related methods

        #region Deserialize related methods

        #region DeserializeTree
        /// <summary>
        /// An array root is replaced by the new array DeserializeArray builds, which is why the
        /// object is passed by ref; fis then stays null and the field loop is skipped. For other
        /// types the element name must equal the type's root name, but the [Serializable] flag is
        /// not checked here.
        /// </summary>
        private static void DeserializeTree( ref object objToDeserialize, XmlNode xmlNode )
        {
            string customTagName;
            Type t = objToDeserialize.GetType();
            CompactXmlElementAttribute attr = ( CompactXmlElementAttribute ) GetTargetInfo( t.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
            if( attr != null )
                customTagName = attr.ElementName;
            else
                customTagName = t.Name;

            FieldInfo[] fis = null;
            if ( t.IsArray ) 
            {
                Array objArray = ( Array )objToDeserialize;
                objToDeserialize = DeserializeArray( objArray, xmlNode );
            }
            else 
            {
                if( xmlNode.Name != customTagName )
                    throw new StXmlSerializer.SerializableNameNotFoundException( xmlNode.Name );

                fis = t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField );
            }

            if( fis != null )
            foreach( XmlNode topNode in xmlNode )
            {
                // Each child element fills at most one field; the object is reassigned because
                // DeserializeNode returns the instance it filled.
                objToDeserialize = DeserializeNode( objToDeserialize, fis, topNode );
            }
        }
        #endregion // DeserializeTree
        #region DeserializeNode
        /// <summary>
        /// Finds the first serializable field whose element name equals xmlNodeParent.Name and
        /// fills it from that element. Elements matching no field are ignored, and the break at the
        /// end stops the search after the first match even when another field shares the name.
        /// </summary>
        private static object DeserializeNode( object objToDeserialize, FieldInfo[] fis, XmlNode xmlNodeParent )
        {
            string customTagName;
            foreach( FieldInfo fi in fis )
            {
                if( fi.IsNotSerialized == false )
                {
                    CompactXmlElementAttribute cxea = ( CompactXmlElementAttribute ) GetTargetInfo( fi.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
                    if( cxea != null )
                        customTagName = cxea.ElementName;
                    else
                        customTagName = fi.Name;
                    
                    if( customTagName == xmlNodeParent.Name )
                    {
                        if ( fi.FieldType.IsArray ) 
                        {
                            Array objArray = ( Array )fi.GetValue( objToDeserialize );
                            // When the element has children, DeserializeArray builds a new array
                            // and the existing one only supplies the element type; an element with
                            // no child nodes leaves the existing array, or a new zero-length one
                            // when the field was null.
                            if( objArray == null )
                                objArray = Array.CreateInstance( fi.FieldType.GetElementType(), xmlNodeParent.ChildNodes.Count );                            
                            fi.SetValue( objToDeserialize, DeserializeArray( objArray, xmlNodeParent ) );
                        }
                        else
                        {
                            // A field whose current value is null or has no serializable fields
                            // receives the element text converted to the field type.
                            if( IsFieldSelfContained( fi.GetValue( objToDeserialize ) ) )
                            {
                                // Uses the declared field type's TypeConverter; when it cannot
                                // convert from string the field keeps its value, and the break
                                // still ends the search.
                                TypeConverter fieldConv = TypeDescriptor.GetConverter( fi.FieldType );
                                if( fieldConv != null && fieldConv.CanConvertFrom( typeof( string ) ) )
                                    fi.SetValue( objToDeserialize, fieldConv.ConvertFrom( null, ElneZo.GlobalXmlCulture, xmlNodeParent.InnerText ) );
                                break;
                            }

                            // Otherwise each field of the field's type is visited: the enum,
                            // primitive and text cases write the whole element text to fi itself,
                            // and the remaining case looks up a child element named after tempFi
                            // and recurses with the field's current value.
                            FieldInfo[] tempFis = fi.FieldType.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField );
                            if( tempFis.Length > 0 )
                            {
                                foreach( FieldInfo tempFi in tempFis )
                                {
                                    if( ( fi.Attributes & FieldAttributes.NotSerialized ) != FieldAttributes.NotSerialized )
                                    {
                                        if( fi.FieldType.IsEnum )
                                        {
                                            object oVal = typeof( Enum ).InvokeMember( "Parse", BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, objToDeserialize, new object[] { fi.FieldType, xmlNodeParent.InnerText } );
                                            fi.SetValue( objToDeserialize, oVal );
                                        }
                                        else if( fi.FieldType.IsPrimitive || IsFieldSelfContained( objToDeserialize ) )
                                        {
                                            object oVal = Convert.ChangeType( xmlNodeParent.InnerText, tempFi.FieldType, ElneZo.GlobalXmlCulture );
                                            fi.SetValue( objToDeserialize, oVal );
                                        }
                                        else
                                        {
                                            CompactXmlElementAttribute cxeaFi = ( CompactXmlElementAttribute ) GetTargetInfo( tempFi.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
                                            XmlNode xmlFldNode = ElneZo.SelectSingleNode( xmlNodeParent, ( cxeaFi != null ) ? cxeaFi.ElementName : tempFi.Name );
                                            if( xmlFldNode != null )
                                            {
                                                // GetValue on a value-type field returns a boxed
                                                // copy, so the filled copy must be written back with
                                                // SetValue; a reference-type field is filled in
                                                // place.
                                                if( fi.FieldType.IsValueType )
                                                    fi.SetValue( objToDeserialize, DeserializeNode( fi.GetValue( objToDeserialize ), tempFis, xmlFldNode ) );
                                                else
                                                    DeserializeNode( fi.GetValue( objToDeserialize ), tempFis, xmlFldNode );
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            return objToDeserialize;
        }
        #endregion // DeserializeNode

        #region DeserializeArray
        /// <summary>
        /// Returns the argument unchanged when the node is null or has no children; otherwise a new
        /// array sized to the child count replaces it and existing items are discarded. Items are
        /// read by position and their element names are not checked. Example: ids holding two item
        /// elements with 3 and 7, read into any int[], yields a new int[2] holding 3 and 7.
        /// </summary>
        private static Array DeserializeArray( Array objToDeserialize, XmlNode xmlNodeParent )
        {
            if( xmlNodeParent != null && xmlNodeParent.HasChildNodes )
            {
                Type aType = objToDeserialize.GetType();
                Type itemType = aType.GetElementType();

                TypeConverter conv = TypeDescriptor.GetConverter( itemType );
                objToDeserialize = Array.CreateInstance( itemType, xmlNodeParent.ChildNodes.Count );
                for( int i = 0; i < xmlNodeParent.ChildNodes.Count && i < objToDeserialize.Length; i++ )
                {
                    object oItem = objToDeserialize.GetValue( i );
                    // Reference-type slots of the fresh array start null: strings get an empty
                    // string, and other types get an instance from Activator.CreateInstance, which
                    // needs a parameterless constructor and throws without one.
                    if( oItem == null )
                    {
                        if( itemType == typeof( string ) )
                            objToDeserialize.SetValue( string.Empty, i );
                        else
                            objToDeserialize.SetValue( Activator.CreateInstance( itemType ), i );
                    }

                    XmlNode xmlNode = xmlNodeParent.ChildNodes[i];

                    oItem = objToDeserialize.GetValue( i );
                    // Primitive or field-less items take the whole element text through the item
                    // type's TypeConverter with GlobalXmlCulture.
                    if( itemType.IsPrimitive || IsFieldSelfContained( oItem ) )
                    {
                        if( conv != null )
                            oItem = conv.ConvertFrom( null, ElneZo.GlobalXmlCulture, xmlNode.InnerText );
                    }
                    else
                    {
                        // Composite items: each serializable field is filled from the child
                        // element named by its CompactXmlElementAttribute or field name, with
                        // array, enum and text branches like those in DeserializeNode.
                        FieldInfo[] fis = itemType.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField );
                        if( fis.Length > 0 )
                        {
                            foreach( FieldInfo fi in fis )
                            {
                                if( ( fi.Attributes & FieldAttributes.NotSerialized ) != FieldAttributes.NotSerialized )
                                {
                                    CompactXmlElementAttribute cxea = ( CompactXmlElementAttribute ) GetTargetInfo( fi.GetCustomAttributes( typeof( CompactXmlElementAttribute ), false ) );
                                    XmlNode xmlFldNode = ElneZo.SelectSingleNode( xmlNode, ( cxea != null ) ? cxea.ElementName : fi.Name );
                                    if( xmlFldNode != null )
                                    {
                                        if( fi.FieldType.IsArray )
                                        {
                                            Array objArray = ( Array )fi.GetValue( oItem );
                                            if( objArray == null )
                                                objArray = Array.CreateInstance( fi.FieldType.GetElementType(), xmlNodeParent.ChildNodes.Count );
                                            fi.SetValue( oItem, DeserializeArray( objArray, xmlFldNode ) );
                                        }
                                        else if( fi.FieldType.IsEnum )
                                        {
                                            object oVal = typeof( Enum ).InvokeMember( "Parse", BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, oItem, new object[] { fi.FieldType, xmlFldNode.InnerText } );
                                            fi.SetValue( oItem, oVal );
                                        }
                                        else if( fi.FieldType.IsPrimitive || IsFieldSelfContained( fi.GetValue( oItem ) ) )
                                        {
                                            object oVal = Convert.ChangeType( xmlFldNode.InnerText, fi.FieldType, ElneZo.GlobalXmlCulture );
                                            fi.SetValue( oItem, oVal );
                                        }
                                        else if( fi.FieldType.IsValueType )
                                            fi.SetValue( oItem, fi.GetValue( DeserializeNode( oItem, fis, xmlFldNode ) ) );
                                        else
                                            DeserializeNode( oItem, fis, xmlFldNode );
                                    }
                                }
                            }
                        }
                    }
                    // Writes the item back, which matters for value-type items because GetValue
                    // returned a boxed copy.
                    objToDeserialize.SetValue( oItem, i );
                }
            }

            return objToDeserialize;
        }
        #endregion // DeserializeArray

        #endregion // Deserialize related methods

        #region GetTargetInfo
        /// <summary>
        /// GetCustomAttributes returns an empty array rather than null when nothing is found, so
        /// the length test is the only check needed; when several are present the first one is
        /// used.
        /// </summary>
        private static object GetTargetInfo(object[] attrItems) 
		{
			if( attrItems.Length <= 0 )
				return null;   // object has no attribute

			return attrItems[ 0 ];
		}		
        #endregion // GetTargetInfo

        #endregion // Private Methods

        #endregion // Methods
    }
}
