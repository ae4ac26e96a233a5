/*
 * Represents one channel record in a byte block. The header holds a 10-byte number at offset 4 and
 * a 42-byte name at offset 14, followed by single bytes at offsets 56 to 61 for type, direction,
 * full-scan flag, mini-scan flag, active flag and model. The type byte decides which child record
 * class, analog, digital or other, LoadChild reads after the header. SaveChild writes that child
 * back when it is present, and Clone copies it. The Order attributes give the display sequence,
 * with Name first and the child Channel last.
 */
using System;
using System.Text;
using ObroTo.Storage;
using ObroTo.LocalString;
using ObroTo;
using ObroTo.Attributes;

namespace SystemFile.ChannelPlan
{
    public class AvChannel : AvSystemData
    {
        /// <summary>
        /// Holds the type-specific child record. It stays null until LoadChild meets a known type
        /// or a caller assigns Channel, and SaveChild writes nothing while it is null.
        /// </summary>
        private AvSystemData mChannel;

        public AvChannel() : base()
        {

        }

        public AvChannel(Encoding enc)
            : base(enc)
        {

        }

        /// <summary>
        /// Storage reserves 10 bytes (offsets 4 to 13), but the modifier limits entry to 1 to 4
        /// characters. ToString returns this value.
        /// </summary>
        [Order(2)]
        [Tip("Channel Number identifies the channel with the maximum of 4 alphanumeric characters.")]
        [Column("Number", 110, 1)]
        [Modifier(typeof(string), "", 1, 4)]
        public string Number
        {
            get { return DataBlock.GetString(4, 10, TextEncoding); }
            set { DataBlock.SetString(4, value, 10, TextEncoding); }
        }

        /// <summary>
        /// The name uses 42 bytes, offsets 14 to 55, while the modifier limits entry to 1 to 20
        /// characters.
        /// </summary>
        [Order(1)]
        [Modifier(typeof(String), "", 1, 20)]
        public string Name
        {
            get { return DataBlock.GetString(14, 42, TextEncoding); }
            set { DataBlock.SetString(14, value, 42, TextEncoding); }
        }

        /// <summary>
        /// The stored byte codes 0, 1 and 2 differ from the enum values 6, 5 and 4, so the getter
        /// and setter translate between them. Any other stored byte reads as Unknown.
        /// </summary>
        [Order(3)]
        [Column("Type", 100, 2)]
        [CaptionValueList(new string[] { "Analog", "Digital", "Other" }, new object[] { ChannelType.Analog, ChannelType.Digital, ChannelType.Other })]
        public ChannelType Type
        {
            get
            {
                switch (DataBlock.GetByte(56))
                {
                    case 0:
                        return ChannelType.Analog;
                    case 1:
                        return ChannelType.Digital;
                    case 2:
                        return ChannelType.Other;
                    default:
                        return ChannelType.Unknown;
                }
            }
            set
            {
                switch (value)
                {
                    case ChannelType.Analog:
                        DataBlock.SetByte(56, (byte)0);
                        break;
                    case ChannelType.Digital:
                        DataBlock.SetByte(56, (byte)1);
                        break;
                    case ChannelType.Other:
                        DataBlock.SetByte(56, (byte)2);
                        break;
                    // Unknown and any other value are written as 2. For example, setting Type to
                    // Unknown makes the getter return Other afterwards.
                    default:
                        DataBlock.SetByte(56, (byte)2);
                        break;
                }
            }
        }

        /// <summary>
        /// The raw byte at offset 57 is cast directly: 0 is Upstream and 1 is Downstream, and any
        /// other byte gives an unnamed value.
        /// </summary>
        [Order(5)]
        [CaptionValueList(new string[] { "Upstream", "Downstream" }, new object[] { DirectionType.Upstream, DirectionType.Downstream })]
        public DirectionType Direction
        {
            get { return (DirectionType)DataBlock.GetByte(57); }
            set { DataBlock.SetByte(57, (byte)(int)value); }
        }

        [Order(6)]
        [CaptionValueList(new string[] { "No", "Yes" }, new object[] { false, true })]
        [Caption("Full Scan Used")]
        public bool UseFullScan
        {
            get { return DataBlock.GetBool(58); }
            set { DataBlock.SetBool(58, value); }
        }

        [Order(7)]
        [CaptionValueList(new string[] { "No", "Yes" }, new object[] { false, true })]
        [Caption("Mini Scan Used")]
        public bool UseMiniScan
        {
            get { return DataBlock.GetBool(59); }
            set { DataBlock.SetBool(59, value); }
        }

        [Order(4)]
        [CaptionValueList(new string[] { "No", "Yes" }, new object[] { false, true })]
        public bool Active
        {
            get { return DataBlock.GetBool(60); }
            set { DataBlock.SetBool(60, value); }
        }

        /// <summary>
        /// The byte at offset 61 is cast to AvType.ModelType without range checking.
        /// </summary>
        [Order(8)]
        [CaptionValueList(new string[] { "CM", "AT" }, new object[] { AvType.ModelType.CM, AvType.ModelType.AT })]
        public AvType.ModelType Model
        {
            get
            {                
                return (AvType.ModelType)DataBlock.GetByte(61);
            }
            set
            {                
                DataBlock.SetByte(61, (byte)value);
            }
        }                        

        /// <summary>
        /// Setting Channel does not update the Type byte. Because LoadChild picks the child class
        /// from Type, keep the two matched when replacing the child so that a saved record loads
        /// back into the same class.
        /// </summary>
        [Visible(false, true)]
        [Order(9)]
        public AvSystemData Channel
        {
            get { return mChannel; }
            set { mChannel = value; }
        }

        [Visible(false)]
        public override AvType.BlockType BlockType
        {
            get { return AvType.BlockType.Channel; }
        }

        /// <summary>
        /// Reads Type from the header, so the header must already be loaded when this runs. For
        /// Unknown no case matches, and mChannel keeps whatever it held before.
        /// </summary>
        protected override void LoadChild(BlockReader br)
        {
            switch (Type)
            {
                case ChannelType.Analog:
                    mChannel = new AvChannelAnalog();
                    ((AvChannelAnalog)mChannel).Load(br);
                    break;
                case ChannelType.Digital:
                    mChannel = new AvChannelDigital();
                    ((AvChannelDigital)mChannel).Load(br);
                    break;
                case ChannelType.Other:
                    mChannel = new AvChannelOther();
                    ((AvChannelOther)mChannel).Load(br);
                    break;
            }
        }

        protected override void SaveChild(BlockStream bs)
        {
            if (mChannel != null)
            {
                mChannel.Save(bs);
            }
        }

        public override AvSystemData CreateNewInstance()
        {
            return new AvChannel(TextEncoding);
        }

        /// <summary>
        /// The base class produces or fills the target record first. The child is then cloned into
        /// the target's existing child, or set to null when this record has none.
        /// </summary>
        public override AvSystemData Clone(AvSystemData sdOld, bool recursive, BlockStream bs)
        {
            sdOld = base.Clone(sdOld, recursive, bs);
            ((AvChannel)sdOld).mChannel = mChannel != null ? mChannel.Clone(((AvChannel)sdOld).mChannel, recursive, bs) : null;
            return sdOld;
        }

        public override string ToString()
        {
            return Number;
        }

        /// <summary>
        /// These values are not what is stored: the Type property maps Analog, Digital and Other to
        /// bytes 0, 1 and 2.
        /// </summary>
        public enum ChannelType
        {
            Unknown = -1,
            Analog = 6,
            Digital = 5,
            Other = 4
        }

        public enum DirectionType
        {
            Upstream = 0,
            Downstream = 1,
        }
    }
}
