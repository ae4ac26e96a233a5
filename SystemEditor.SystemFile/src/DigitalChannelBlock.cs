/*
 * Holds the RF settings of one digital channel and moves them to and from a 24-byte record: the
 * base's 4 bytes, then 20 bytes of fields in one fixed order. The fields mix 32-, 16- and 8-bit
 * widths with no padding, so the order in Read and Write alone fixes each offset, and the two
 * methods must stay in step. Setters raise OnBlockChanged only when a value changes, during Read
 * as well. SkipBlock passes over a record whose next value is BLOCKTYPE 3.
 */
using System;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// RF settings of a digital channel.
    /// </summary>
    public class DigitalChannelBlock : Block
    {
        public const ushort BLOCKTYPE = 3;
        /// <summary>
        /// 4 + 4 + 2 + 4 + 4 × 1 + 2 = 20 bytes of fields. The other 4 of the 24 belong to
        /// base.Read and base.Write.
        /// </summary>
        public const ushort BLOCKSIZE = 24;

        #region Member

        /// <summary>
        /// Offsets after the base's 4 bytes are CenterFreq 0–3, Bandwidth 4–7, Modulation 8–9 and
        /// SymbolRate 10–13.
        /// </summary>
        private UInt32 _CenterFreq = 0;
        private UInt32 _Bandwidth = 0;
        /// <summary>
        /// 16 bits wide, between two 32-bit values. Widening it would shift SymbolRate and
        /// everything after it.
        /// </summary>
        private UInt16 _Modulation = 0;
        private UInt32 _SymbolRate = 0;
        /// <summary>
        /// Four single bytes at offsets 14 to 17, each stored as given with no range check.
        /// </summary>
        private byte _Polarity = 0;
        private byte _J83Annex = 0;
        private byte _UseFEC = 0;
        private byte _Equalizer = 0;
        /// <summary>
        /// The only signed field in this block. It is read and written as Int16.
        /// </summary>
        private Int16 _Docsis = 0;

        #endregion


        #region ctor

        /// <summary>
        /// Records type 3 and size 24 in the base's fields, and every field starts at zero.
        /// </summary>
        public DigitalChannelBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        [Identifier("DC01")]
        public UInt32 CenterFreq
        {
            get { return _CenterFreq; }
            set
            {
                if (_CenterFreq != value)
                {
                    _CenterFreq = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC02")]
        public UInt32 Bandwidth
        {
            get { return _Bandwidth; }
            set
            {
                if (_Bandwidth != value)
                {
                    _Bandwidth = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC03")]
        public UInt16 Modulation
        {
            get { return _Modulation; }
            set
            {
                if (_Modulation != value)
                {
                    _Modulation = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC04")]
        public UInt32 SymbolRate
        {
            get { return _SymbolRate; }
            set
            {
                if (_SymbolRate != value)
                {
                    _SymbolRate = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC05")]
        public byte Polarity
        {
            get { return _Polarity; }
            set
            {
                if (_Polarity != value)
                {
                    _Polarity = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC06")]
        public byte J83Annex
        {
            get { return _J83Annex; }
            set
            {
                if (_J83Annex != value)
                {
                    _J83Annex = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC07")]
        public byte UseFEC
        {
            get { return _UseFEC; }
            set
            {
                if (_UseFEC != value)
                {
                    _UseFEC = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC08")]
        public byte Equalizer
        {
            get { return _Equalizer; }
            set
            {
                if (_Equalizer != value)
                {
                    _Equalizer = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("DC09")]
        public Int16 Docsis
        {
            get { return _Docsis; }
            set
            {
                if (_Docsis != value)
                {
                    _Docsis = value;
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

            // Each assignment uses a setter, so loading raises OnBlockChanged for any field whose
            // value differs from before.
            CenterFreq = r.ReadUInt32();
            Bandwidth = r.ReadUInt32();
            Modulation = r.ReadUInt16();
            SymbolRate = r.ReadUInt32();
            Polarity = r.ReadByte();
            J83Annex = r.ReadByte();
            UseFEC = r.ReadByte();
            Equalizer = r.ReadByte();
            // Final 2 bytes of the block, read as signed.
            Docsis = r.ReadInt16();
          
        }

        // Export
        public override void Write(Writer w)
        {
            base.Write(w);
            
            // The Write overloads follow the property types, so Docsis goes out as 2 signed bytes
            // and Modulation as 2 unsigned ones. The total is the 20 bytes Read consumes.
            w.Write(CenterFreq);
            w.Write(Bandwidth);
            w.Write(Modulation);
            w.Write(SymbolRate);
            w.Write(Polarity);
            w.Write(J83Annex);
            w.Write(UseFEC);
            w.Write(Equalizer);
            w.Write(Docsis);
        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            if (r != null)
            {
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
                    // A match on 3 moves the position from, say, 40 to 64, past the whole record.
                    if ((ushort)r.PeekChar() == BLOCKTYPE)
                    {
                        r.BaseStream.Position = r.BaseStream.Position + BLOCKSIZE;
                        return (true);
                    }
                }
            }

            // Nothing is moved on this path, so the caller can try another block type's SkipBlock
            // at the same position.
            return (false);
        }

        #endregion
    }
}
