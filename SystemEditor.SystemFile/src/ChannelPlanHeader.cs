/*
 * Holds a channel plan's header: name, description, author, channel count and GUID. Each value
 * sits behind a property that raises OnBlockChanged only when the value really changes. Read and
 * Write move the fields through fixed-width slots, in one matching order, after the base block
 * data. SkipBlock steps over a whole block of this type without parsing it.
 */
using System;

namespace SystemEditor.SystemFile
{
    public class ChannelPlanHeader : Block
    {
        public const ushort BLOCKTYPE = 1;
        /// <summary>
        /// BLOCKSIZE is how far SkipBlock jumps, so it must equal the bytes this block takes in the
        /// stream, or the blocks after it will be misread.
        /// </summary>
        public const ushort BLOCKSIZE = 384;    // 42 + 202 + 62 + 2 + 72

        #region Member

        private ushort _NumChannels = 0;
        private string _Name = string.Empty;
        private string _Description = string.Empty;
        private string _Author = string.Empty;
        private string _GUID = string.Empty;

        #endregion


        #region ctor

        public ChannelPlanHeader(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        #endregion


        #region Attribute

        [Identifier("PL01")]
        public string Name
        {
            get { return _Name; }
            set
            {
                // Comparing before assigning means setting an unchanged value, for example during
                // Read, raises no change notification.
                if (_Name != value)
                {
                    _Name = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("PL02")]
        public string Description
        {
            get { return _Description; }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("PL03")]
        public string Author
        {
            get { return _Author; }
            set
            {
                if (_Author != value)
                {
                    _Author = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("PL04")]
        public ushort NumChannels
        {
            get { return _NumChannels; }
            set
            {
                if (_NumChannels != value)
                {
                    _NumChannels = value;
                    OnBlockChanged();
                }
            }
        }

        [Identifier("PL05")]
        public string GUID
        {
            get { return _GUID; }
            set
            {
                if (_GUID != value)
                {
                    _GUID = value;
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

            // Assigning through the properties rather than the fields means loading raises
            // OnBlockChanged for each value that differs from the current one. The widths must
            // match Write: Name always takes a 42-wide slot, however short the text.
            Name        = r.ReadString(42);
            Description = r.ReadString(202);
            Author      = r.ReadString(62);
            NumChannels = r.ReadUInt16();
            GUID        = r.ReadString(72);
        }

        // Export
        public override void Write(Writer w)
        {
            base.Write(w);

            // Same order and widths as Read, so a written block reads back field for field.
            w.Write(Name, 42);
            w.Write(Description, 202);
            w.Write(Author, 62);
            w.Write(NumChannels);
            w.Write(GUID, 72);
        }

        // Skip
        public static Boolean SkipBlock(Reader r)
        {
            if (r != null)
            {
                // Returns false, without moving the stream, when the reader is null, the stream is
                // at its end, or the peeked value is not BLOCKTYPE.
                if (r.BaseStream.Position < r.BaseStream.Length)
                {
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
