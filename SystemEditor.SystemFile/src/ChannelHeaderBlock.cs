/*
 * Stores one channel's number, name and six one-byte settings and moves them to and from a 62-byte
 * record. The record holds the base's 4 bytes, then 10 bytes of number text, 42 of name text and
 * six single bytes. Read and Write handle the fields in the same order and widths, and each setter
 * raises OnBlockChanged only on a real change, during Read as well. SkipBlock steps over a whole
 * record when the next value matches BLOCKTYPE 2.
 */
using System;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// Per-channel header: number, name and six one-byte settings.
    /// </summary>
    public class ChannelHeaderBlock : Block
    {
        public const ushort BLOCKTYPE = 2;
        /// <summary>
        /// Fields take 10 + 42 + 6 × 1 = 58 bytes. The other 4 of the 62 belong to base.Read and
        /// base.Write.
        /// </summary>
        public const ushort BLOCKSIZE = 62;    

        #region Member

        /// <summary>
        /// Channel number kept as 10-byte text, not as an integer, so values that are not numeric
        /// pass through unchanged.
        /// </summary>
        private string _Number = string.Empty;
        /// <summary>
        /// The name takes 42 bytes right after the 10 of Number. Passing both widths to ReadString
        /// and Write keeps the six single bytes at field offsets 52 to 57.
        /// </summary>
        private string _Name = string.Empty;
        private byte _Type = 0;
        private byte _Direction = 0;
        private byte _UseFullScan = 0;
        private byte _UseMiniScan = 0;
        private byte _Active = 0;
        /// <summary>
        /// The last byte of the record at field offset 57. With the base's 4 bytes this makes 62.
        /// </summary>
        private byte _UnitType = 0;

        #endregion


        #region ctor

        /// <summary>
        /// Records type 2 and size 62 in the base's fields. A new instance has empty strings and
        /// zero bytes.
        /// </summary>
        public ChannelHeaderBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        [Identifier("CH01")]
        public string Number
        {
            get { return _Number; }
            set
            {
                // String != compares contents, not references, so assigning an equal string read
                // from the file raises no notification.
                if (_Number != value)
                {
                    _Number = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH02")]
        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnBlockChanged();
                }
            }
        }

        /// <summary>
        /// One-byte value stored as is. This block does not limit it to any range.
        /// </summary>
        [Identifier("CH03")]
        public byte Type
        {
            get { return _Type; }
            set
            {
                if (_Type != value)
                {
                    _Type = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH04")]
        public byte Direction
        {
            get { return _Direction; }
            set
            {
                if (_Direction != value)
                {
                    _Direction = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH05")]
        public byte UseFullScan
        {
            get { return _UseFullScan; }
            set
            {
                if (_UseFullScan != value)
                {
                    _UseFullScan = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH06")]
        public byte UseMiniScan
        {
            get { return _UseMiniScan; }
            set
            {
                if (_UseMiniScan != value)
                {
                    _UseMiniScan = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH07")]
        public byte Active
        {
            get { return _Active; }
            set
            {
                if (_Active != value)
                {
                    _Active = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("CH08")]
        public byte UnitType
        {
            get { return _UnitType; }
            set
            {
                if (_UnitType != value)
                {
                    _UnitType = value;
                    OnBlockChanged();
                }
            }
        }

 
        #endregion

        #region Method

        // Import
        public override void Read(Reader r)
        {
            base.Read(r);

            // Widths 10 and 42 here must equal those in Write, or a round trip would shift every
            // later field.
            Number        = r.ReadString(10);
            Name          = r.ReadString(42);
            Type          = r.ReadByte();
            Direction     = r.ReadByte();
            UseFullScan   = r.ReadByte();
            UseMiniScan   = r.ReadByte();
            Active        = r.ReadByte();
            UnitType      = r.ReadByte();
        }

        // Export
        public override void Write(Writer w)
        {
            base.Write(w);

            // Uses the same widths, 10 and 42, as Read, so Type lands at field offset 52.
            w.Write(Number, 10);
            w.Write(Name, 42);
            w.Write(Type);
            w.Write(Direction);
            w.Write(UseFullScan);
            w.Write(UseMiniScan);
            w.Write(Active);
            w.Write(UnitType);
        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            if (r != null)
            {
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
                    // A match needs a peeked value of 2. From position 500 a match moves to 562.
                    if ((ushort)r.PeekChar() == BLOCKTYPE)
                    {
                        r.BaseStream.Position = r.BaseStream.Position + BLOCKSIZE;
                        return (true);
                    }
                }
            }

            return (false);
        }

        #endregion
    }
}
