/*
 * Reads, writes and edits the fixed-size records of a system document. Each record begins with a
 * 2-byte type and a 2-byte length, and the length leaves out those 4 header bytes. A subclass sets
 * _BlockType and _BlockSize in its constructor. Its Read and Write call the base versions first,
 * so the header comes before the record's own data. Property setters report changes through
 * OnBlockChanged. Fields can also be reached by string identifiers through FieldMapping and
 * IdentifierAttribute.
 */
using System;
using System.Reflection;

namespace SystemEditor.SystemFile
{
    public class Block : ICloneable
    {
        public event EventHandler BlockChanged;
        protected Object _Tag;
        protected UInt16 _BlockType;
        protected UInt16 _BlockSize;
        protected SystemDocument _Document;
        /// <summary>
        /// Only subclasses create blocks. They must set _BlockType and _BlockSize here, or Read and
        /// Write use zeros.
        /// </summary>
        protected Block(SystemDocument doc)
        {
            _Document = doc;
        }

        public Object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        public UInt16 BlockSize
        {
            get { return _BlockSize; }
        }
        public UInt16 BlockType
        {
            get { return _BlockType; }
        }
        public SystemDocument OwnerDoc
        {
            get {
                return _Document; 
            }
            set
            {
                _Document = value;
            }
        }
        /// <summary>
        /// Marks the owning document modified before raising BlockChanged. A block with no document
        /// only raises the event.
        /// </summary>
        protected void OnBlockChanged()
        {
            if(_Document!=null)            
                _Document.Modified = true;
            if (BlockChanged != null)            
                BlockChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Reads the 4-byte header and checks it against this block. The stored length must be the
        /// block size minus 4. For DeviceSetupBlock (67) the length must be 63. A type of 0xFFFF
        /// with length 0 is rejected before the general check.
        /// </summary>
        public virtual void Read(Reader r)
        {
            UInt16 type = r.ReadUInt16();
            UInt16 size = r.ReadUInt16();
            if (type==0xFFFF && size==0)/* Non-data block */
                throw new Exception(Properties.Resources.InvalidSystemFile);
            if (type != _BlockType || size != _BlockSize - 4)
                throw new Exception(Properties.Resources.InvalidSystemFile);
        }
        public virtual void Write(Writer w)
        {
            w.Write(_BlockType);
            // The stored length leaves out the 4 header bytes; Read expects the same.
            w.Write((UInt16)(_BlockSize - 4));
        }
        /// <summary>
        /// True only when the identifier maps to a property declared on this exact runtime type. A
        /// property declared on a base class of the instance counts as absent.
        /// </summary>
        public virtual bool HasField(String id)
        {
            PropertyInfo info = FieldMapping.Map(id);
            if (info == null || !info.DeclaringType.Equals(GetType()))
                return false;
            return true;
        }
        /// <summary>
        /// Looks up the public property by name and returns its first IdentifierAttribute. It
        /// throws when the property has none.
        /// </summary>
        public String GetFieldId(String name)
        {
            Type type = GetType();
            PropertyInfo info = type.GetProperty(name);
            Object[] attrs = info.GetCustomAttributes(false);
            foreach (Object attr in attrs) {
                IdentifierAttribute attribute = attr as IdentifierAttribute;
                if(attribute!=null)
                    return attribute.Identifier;
            }
            throw new Exception("name is invalid.");
        }
        public virtual String this[String id]
        {
            get {
                PropertyInfo info = FieldMapping.Map(id);
                return info.GetValue(this, null).ToString();
            }
            set {
                FieldMapping.SetField(this, id, value);
            }
        }

        /// <summary>
        /// Shallow copy: the document reference, Tag and event subscribers are shared with the
        /// original.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
