/*
 * Defines block type 9, a 67-byte device setup record. After the 4-byte header come a 2-byte setup
 * type, a 1-byte data type and a 60-character value: 2 + 1 + 60 = 63, which is 67 − 4. Each setter
 * raises a change only when the new value differs. SkipBlock lets a reader step over such a record
 * without reading it.
 */
using System;

namespace SystemEditor.SystemFile
{
    public class DeviceSetupBlock:Block
    {
        public const UInt16 BLOCKTYPE = 0x09;
        public const UInt16 BLOCKSIZE = 67;
        private UInt16 _SetupType;
        private Byte _DataType;
        private String _Value = String.Empty;

        public DeviceSetupBlock(SystemDocument doc)
            :base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }
        [Identifier("DS01")]
        public UInt16 SetupType
        {
            get { return _SetupType;}
            set
            {
                if(_SetupType!=value)
                {
                    _SetupType = value;
                    OnBlockChanged();
                }
            }
        }
        [Identifier("DS02")]
        public Byte  DataType
        {
            get { return _DataType; }
            set
            {
                if (_DataType != value)
                {
                    _DataType = value;
                    OnBlockChanged();
                }
            }
        }
        [Identifier("DS03")]
        public String Value
        {
            get { return _Value; }
            set
            {
                if (_Value != value)
                {
                    _Value = value;
                    OnBlockChanged();
                }
            }
        }
        /// <summary>
        /// Values are assigned through the properties, so a read that changes any value marks the
        /// owning document modified.
        /// </summary>
        public override void Read(Reader r)
        {
            base.Read(r);
            SetupType = r.ReadUInt16();
            DataType = r.ReadByte();
            Value = r.ReadString(60);
        }
        public override void Write(Writer w)
        {
            base.Write(w);
            w.Write(SetupType);
            w.Write(DataType);
            // The value always takes 60 positions in the record, which keeps the block at its
            // fixed size.
            w.Write(Value, 60);
        }

        /// <summary>
        /// Returns false for a null reader or at end of stream. It compares the next character, as
        /// the reader decodes it, with type 9. On a match it advances the stream by the whole 67
        /// bytes, header included.
        /// </summary>
        public static Boolean SkipBlock(Reader r)
        {
            if(r==null)
                return false;
            if(r.BaseStream.Position>=r.BaseStream.Length)
                return false;
            if (r.PeekChar() == DeviceSetupBlock.BLOCKTYPE)
            {
                r.BaseStream.Position += DeviceSetupBlock.BLOCKSIZE;
                return true;
            }
            return false;
        }
    }
}
