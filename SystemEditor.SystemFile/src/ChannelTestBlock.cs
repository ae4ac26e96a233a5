/*
 * Holds one per-channel test setting (channel text, test type and enable flag) as a fixed-size
 * binary block. Read and Write move the fields in one fixed order after the part handled by the
 * base class. SkipBlock steps over a whole block in a stream without parsing it. Each setter
 * raises OnBlockChanged only when the new value differs from the stored one.
 */
namespace SystemEditor.SystemFile
{
    public class ChannelTestBlock : Block
    {
        public const ushort BLOCKTYPE = 6;
        /// <summary>
        /// The fields written here take 10 + 2 + 1 = 13 bytes, so the total counts 4 more bytes for
        /// the part written by base.Write; SkipBlock advances by this whole amount.
        /// </summary>
        public const ushort BLOCKSIZE = 17;

        public ChannelTestBlock(SystemDocument doc)
            : base(doc)
        {
            _BlockType = BLOCKTYPE;
            _BlockSize = BLOCKSIZE;
        }

        string _Channel = string.Empty;
        [IdentifierAttribute("CT01")]
        public string Channel
        {
            get { return _Channel; }
            set
            {
                // Equal values return early, so reloading a block with the same channel text
                // raises no change event.
                if (_Channel != value)
                {
                    _Channel = value;
                    OnBlockChanged();
                }
            }
        }
        ushort _TestType = 0;
        [IdentifierAttribute("CT02")]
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
        [IdentifierAttribute("CT03")]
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
        public override void Read(Reader r)
        {
            base.Read(r);
            // Read order must match Write order exactly, because the layout carries no field
            // markers; the channel text occupies a fixed 10-byte slot.
            this.Channel = r.ReadString(10);
            TestType = r.ReadUInt16();
            Enable = r.ReadByte();
        }

        public override void Write(Writer w)
        {
            base.Write(w);
            w.Write(this.Channel, 10);
            w.Write(TestType);
            w.Write(Enable);
        }

        public static bool SkipBlock(Reader r)
        {
            if (r != null && r.BaseStream.Position < r.BaseStream.Length)
            {
                // PeekChar looks at the next character without advancing, so on a type mismatch,
                // at end of stream or with a null reader the position is left where it was and
                // false is returned.
                if (r.PeekChar() == ChannelTestBlock.BLOCKTYPE)
                {
                    r.BaseStream.Position += ChannelTestBlock.BLOCKSIZE;
                    return true;
                }
            }
            return false;
        }
    }
}
