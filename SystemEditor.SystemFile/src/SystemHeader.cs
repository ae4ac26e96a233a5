/*
 * Holds the system name and three 16-bit counts and moves them to and from a 52-byte record, after
 * the 4 bytes the base reads and writes. Read and Write use one order and one set of widths. Each
 * setter raises OnBlockChanged only when its value changes, during Read as well. SkipBlock steps
 * over the record when the next value is BLOCKTYPE 0.
 */
using System;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// System-wide header holding the system name and the counts of setups, simple channels and
    /// locations.
    /// </summary>
    public class SystemHeader : Block
    {
        public const ushort BLOCKTYPE = 0;
        /// <summary>
        /// The fields below take 42 + 2 + 2 + 2 = 48 bytes. The remaining 4 of the 52 belong to
        /// base.Read and base.Write.
        /// </summary>
        public const ushort BLOCKSIZE = 52;

        #region Member

        private string _SystemName = string.Empty;
        /// <summary>
        /// The counts are only stored and round-tripped here. Nothing in this block compares them
        /// with the blocks that follow.
        /// </summary>
        private ushort _NumberOfSetups = 0;
        private ushort _NumberOfSimpleChannels = 0;
        private ushort _NumberOfLocations = 0;

        #endregion


        #region ctor

        /// <summary>
        /// Records type 0 and size 52 in the base's fields. A new instance has an empty name and
        /// zero counts.
        /// </summary>
        public SystemHeader(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        [Identifier("SH01")]
        public string SystemName
        {
            get { return _SystemName; }
            set
            {
                if (_SystemName != value)
                {
                    _SystemName = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("SH02")]
        public ushort NumberOfSetups
        {
            get { return _NumberOfSetups; }
            set
            {
                if (_NumberOfSetups != value)
                {
                    _NumberOfSetups = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("SH03")]
        public ushort NumberOfSimpleChannels
        {
            get { return _NumberOfSimpleChannels; }
            set
            {
                if (_NumberOfSimpleChannels != value)
                {
                    _NumberOfSimpleChannels = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("SH04")]
        public ushort NumberOfLocations
        {
            get { return _NumberOfLocations; }
            set
            {
                if (_NumberOfLocations != value)
                {
                    _NumberOfLocations = value;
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

            // Fixed width of 42. Write pads or cuts to the same width, so the offsets of the
            // following fields stay fixed.
            SystemName         = r.ReadString(42);
            // The counts follow the 42-byte name at field offsets 42–43, 44–45 and 46–47.
            NumberOfSetups     = r.ReadUInt16();
            NumberOfSimpleChannels = r.ReadUInt16();
            NumberOfLocations  = r.ReadUInt16();
        }

        // Export
        public override void Write(Writer w)
        {
            base.Write(w);

            w.Write(SystemName, 42);        // 42
            w.Write(NumberOfSetups);        //  2
            w.Write(NumberOfSimpleChannels);    //  2
            w.Write(NumberOfLocations);     //  2
        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            if (r != null)
            {
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
                    // BLOCKTYPE here is 0, so a peeked value of 0 counts as a match. From position
                    // 0 a match moves to 52.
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
