/*
 * Holds one per-location system test setting: test type, enable flag, data type, minimum, maximum,
 * tolerance and a units byte. SystemConfiguration.CreateLocation fills one block per LMTS field.
 * Read and Write move the fields in one fixed order after the base part, and SkipBlock steps over
 * a whole block without parsing it. Setters raise OnBlockChanged only when the value changes.
 */
namespace SystemEditor.SystemFile
{
    public class SystemTestBlock : Block
    {
        public const ushort BLOCKTYPE = 7;
        /// <summary>
        /// Fields total 2 + 1 + 1 + 4 + 4 + 4 + 1 = 17 bytes; the size adds 4 for the base part.
        /// </summary>
        public const ushort BLOCKSIZE = 21;

        public SystemTestBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        ushort _TestType = 0;
        [IdentifierAttribute("ST01")]
        public ushort TestType
        {
            get { return _TestType; }
            set
            {
                if (_TestType != value)
                {
                    _TestType = value;
                    OnBlockChanged();
                }
            }
        }
        byte _Enable = 0;
        [IdentifierAttribute("ST02")]
        public byte Enable
        {
            get { return _Enable; }
            set
            {
                if (_Enable != value)
                {
                    _Enable = value;
                    OnBlockChanged();
                }
            }
        }
        /// <summary>
        /// Set from the constraint Storage of the configuration field that defines the test.
        /// </summary>
        byte _DataType = 0;
        [IdentifierAttribute("ST03")]
        public byte DataType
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

        float _MinValue = 0;
        [IdentifierAttribute("ST04")]
        public float MinValue
        {
            get { return _MinValue; }
            set
            {
                // Float inequality makes NaN always count as a change, because NaN never equals
                // itself.
                if (_MinValue != value)
                {
                    _MinValue = value;
                    OnBlockChanged();
                }
            }
        }
        float _MaxValue = 0;
        [IdentifierAttribute("ST05")]
        public float MaxValue
        {
            get { return _MaxValue; }
            set
            {
                if (_MaxValue != value)
                {
                    _MaxValue = value;
                    OnBlockChanged();
                }
            }
        }
        float _Tolerance = 0;
        [IdentifierAttribute("ST06")]
        public float Tolerance
        {
            get { return _Tolerance; }
            set
            {
                if (_Tolerance != value)
                {
                    _Tolerance = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// CreateLocation never sets Units, so new blocks keep 0 until a file is read.
        /// </summary>
        byte _Units = 0;
        [IdentifierAttribute("ST07")]
        public byte Units
        {
            get { return _Units; }
            set
            {
                if (_Units != value)
                {
                    _Units = value;
                    OnBlockChanged();
                }
            }
        }

        public override void Read(Reader r)
        {
            base.Read(r);
            // The three floats sit between single bytes with no padding; Read and Write must keep
            // this exact order.
            this.TestType = r.ReadUInt16();
            this.Enable = r.ReadByte();
            this.DataType = r.ReadByte();
            this.MinValue = r.ReadSingle();
            this.MaxValue = r.ReadSingle();
            this.Tolerance = r.ReadSingle();
            this.Units = r.ReadByte();
        }

        public override void Write(Writer w)
        {
            base.Write(w);
            w.Write(TestType);
            w.Write(Enable);
            w.Write(DataType);
            w.Write(MinValue);
            w.Write(MaxValue);
            w.Write(Tolerance);
            w.Write(Units);
        }

        public static bool SkipBlock(Reader r)
        {
            if (r != null && r.BaseStream.Position < r.BaseStream.Length)
            {
                if (r.PeekChar() == SystemTestBlock.BLOCKTYPE)
                {
                    // The stream advances by the fixed 21 bytes, so blocks of this type must
                    // always be stored at exactly that length.
                    r.BaseStream.Position += SystemTestBlock.BLOCKSIZE;
                    return true;
                }
            }
            return false;
        }
    }
}
