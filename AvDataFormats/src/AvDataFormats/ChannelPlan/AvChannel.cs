/*
 * Reads and edits one channel record of a channel plan that is stored in binary Blocks. Every
 * property reads and writes fixed offsets of its block directly rather than keeping its own copy
 * of the value. An AvChannel wraps a type-3 block holding the number, name, type byte, test flag
 * and FwdRev byte, plus one description object chosen by the type byte: Other, Digital or Analog,
 * each with its own fixed layout. LoadFromBlock binds these objects to existing blocks,
 * SaveToBlockStream appends the channel block and then its description block to a stream, and
 * Clone chains the two. Changing the channel type installs a default description, and the analog
 * description is further split into measure objects that each cover a slice of the same block.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObroTo.Storage;
using ObroTo.Attributes;
using ObroTo;

namespace AvDataFormats.ChannelPlan
{
    /// <summary>
    /// One channel record: the channel block in mBlock and the description matching its type byte.
    /// The description block is kept apart from mBlock and only placed next to it when saving.
    /// </summary>
    public class AvChannel
    {
        /// <summary>
        /// Block header types. The channel record uses 3, and a description block uses 4, 5 or 6.
        /// These are the same numbers as the Other, Digital and Analog channel types, which is why
        /// LoadFromBlock can compare the stored type byte against these header constants.
        /// </summary>
        const int HEADER_TYPE_CHANNEL          = 3;
        const int HEADER_TYPE_CHANNEL_OTHER    = 4;
        const int HEADER_TYPE_CHANNEL_DIGITAL  = 5;
        const int HEADER_TYPE_CHANNEL_ANALOG   = 6;

        /// <summary>
        /// Values stored in the type byte at offset 30 and reused by eChannelTypes. Each must stay
        /// equal to the matching HEADER_TYPE_CHANNEL_* code, because LoadFromBlock picks the
        /// description by comparing the type byte with those header codes.
        /// </summary>
        const int CH_TYPE_OTHER                = 4;
        const int CH_TYPE_DIGITAL              = 5;
        const int CH_TYPE_ANALOG               = 6;

        const int CH_FORWARD                   = 1;
        const int CH_REVERSE                   = 2;

        /// <summary>
        /// Polarity codes behind SChannelDigital.PolarityType; ToDigital starts every new
        /// description at CH_POLARITY_NORMAL.
        /// </summary>
        const int CH_POLARITY_NORMAL           = 1;
        const int CH_POLARITY_REVERSE          = 2;
        const int CH_POLARITY_AUTO             = 3;

        /// <summary>
        /// J83 annex codes. J83AnnexType names A to USG but not NONE, and ToDigital writes NONE
        /// (0), so a fresh digital description reads back annex value 0 with no enum name.
        /// </summary>
        const int CH_J83_ANNEXE_NONE           = 0;
        const int CH_J83_ANNEXE_A              = 1;
        const int CH_J83_ANNEXE_B              = 2;
        const int CH_J83_ANNEXE_C              = 3;
        const int CH_J83_ANNEXE_D              = 4;
        const int CH_J83_ANNEXE_USG            = 5;

        const int CH_OTHER_MODUL_QPSK          = 1;
        const int CH_OTHER_MODUL_QAM16         = 2;
        const int CH_OTHER_MODUL_QAM32         = 3;
        const int CH_OTHER_MODUL_FSK           = 4;
        const int CH_OTHER_MODUL_BPSK          = 5;
        const int CH_OTHER_MODUL_CW            = 6;
        const int CH_OTHER_MODUL_VSB_AM        = 7;
        const int CH_OTHER_MODUL_FM            = 8;
        const int CH_OTHER_MODUL_CDMA          = 9;

        /// <summary>
        /// Analog standard codes; ToAnalog writes CH_ANALOG_MODUL_UNKNOWN into the two-byte
        /// modulation field at offset 29.
        /// </summary>
        const int CH_ANALOG_MODUL_UNKNOWN      = 0;
        const int CH_ANALOG_MODUL_NTSC_M       = 1;
        const int CH_ANALOG_MODUL_PAL_B        = 2;
        const int CH_ANALOG_MODUL_PAL_GH       = 3;
        const int CH_ANALOG_MODUL_PAL_I        = 4;
        const int CH_ANALOG_MODUL_PAL_M        = 5;
        const int CH_ANALOG_MODUL_PAL_N        = 6;
        const int CH_ANALOG_MODUL_SECAM_B      = 7;
        const int CH_ANALOG_MODUL_SECAM_GH     = 8;
        const int CH_ANALOG_MODUL_SECAM_KL     = 9;

        /// <summary>
        /// Digital modulation codes, mapped one to one by SChannelDigital.DigitalModulation.
        /// </summary>
        const int CH_DIGITAL_MODUL_QAM16       = 1;
        const int CH_DIGITAL_MODUL_QAM32       = 2;
        const int CH_DIGITAL_MODUL_QAM64       = 3;
        const int CH_DIGITAL_MODUL_QAM128      = 4;
        const int CH_DIGITAL_MODUL_QAM256      = 5;
        const int CH_DIGITAL_MODUL_QAM8VSG     = 6;

        const int CH_BURST_CONTINOUS           = 1;
        const int CH_BURST_DISCONTINOUS        = 2;

        /// <summary>
        /// Audio 2 type codes; ToAnalog starts new analog descriptions with CH_A2TYPE_NONE.
        /// </summary>
        const int CH_A2TYPE_NONE               = 0;
        const int CH_A2TYPE_FM                 = 1;
        const int CH_A2TYPE_DIGITAL            = 2;

        /// <summary>
        /// Hum type codes wrapped by SHumMeasure.HumType.
        /// </summary>
        const int CH_ANALOG_HUM_CW             = 1;
        const int CH_ANALOG_HUM_VIDEO          = 2;

        //Main
        internal Block mBlock;

        //Channel Description
        SChannelDesc mChannelDesc;

        //Access Methods
        [Order(2)]
        [Caption("Channel Number")]
        [Tip("Channel Number identifies the channel with the maximum of 4 alphanumeric characters.")]
        [Modifier((string) "", 1, 4)]
        public string Number
        {
            // Reads and writes 5 bytes starting at offset 4 of the channel block, so the field
            // ends exactly where Name begins at offset 9. Its Modifier attribute gives 1 and 4 as
            // the length bounds.
            get {return mBlock.GetString(4,5);}
            set {mBlock.SetString(4, value,5);}
        }

        /// <summary>
        /// Name spans 21 bytes, from offset 9 to 29, ending directly before the type byte at offset
        /// 30. Its Modifier gives 0 and 20.
        /// </summary>
        [Order(1)]
        [Modifier((string) "", 0, 20)]
        public string Name
        {
            get { return mBlock.GetString(9, 21); }
            set { mBlock.SetString(9, value, 21); }
        }
        
        /// <summary>
        /// Raw channel type byte at offset 30. Writing Other, Digital or Analog also rebuilds
        /// ChannelDesc. Any other value, Unknown included, only changes the byte and keeps the
        /// current description. Writing the value already stored does nothing at all, so setting
        /// Analog on an Analog channel keeps its audio frequencies and measure settings.
        /// </summary>
        [Visible(false)]
        public byte Type
        {
            get { return mBlock.GetByte(30); }
            set
            {
                if (Type != value)
                {
                    // The byte is written before the description is rebuilt. Each new description
                    // lives in its own freshly created BlockStream and is joined to the channel's
                    // output only when SaveToBlockStream appends it.
                    mBlock.SetByte(30, value);
                    switch ((eChannelTypes)value)
                    {
                        // Switching to Other discards the previous description and installs one
                        // with every field zero.
                        case eChannelTypes.Other:
                            mChannelDesc = new SChannelOther();
                            mChannelDesc.LoadFromBlock(new BlockStream((ushort)8553, (ushort)3, (ushort)0).AppendNewBlock(HEADER_TYPE_CHANNEL_OTHER, 27));
                            break;
                        // ToDigital and ToAnalog build their result from scratch; no value of the
                        // previous description is carried over.
                        case eChannelTypes.Digital:
                            mChannelDesc = AvChannel.ToDigital(mChannelDesc);
                            break;
                        case eChannelTypes.Analog:
                            mChannelDesc = AvChannel.ToAnalog(mChannelDesc);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Typed view of Type. Setting it goes through the Type setter, so it can replace
        /// ChannelDesc too. The caption list offers only Analog, Digital and Other, not Unknown.
        /// </summary>
        [Order(3)]
        [Caption("Type")]
        [Tip("Channel Type identifies the type of channel, Analog, Digital or Other, and the required measurement configuration information.")]
        [Column("Type", 100, 2)]
        [CaptionValueList(new string[] { "Analog","Digital","Other" }, 
                          new object[] { eChannelTypes.Analog, eChannelTypes.Digital,eChannelTypes.Other })]
        [RefreshDataRequired(true)]
        public eChannelTypes ChannelType
        {
            get { return (eChannelTypes)Type; }
            set { Type = (byte) value; }        
        }

        /// <summary>
        /// Boolean flag stored at offset 31 of the channel block.
        /// </summary>
        [Order(5)]
        public bool Test
        {
            get { return mBlock.GetBool(31); }
            set { mBlock.SetBool(31, value); }
        }

        /// <summary>
        /// Raw byte at offset 32 of the channel block, read and written without translation.
        /// </summary>
        [Order(6)]
        public byte FwdRev
        {
            get { return mBlock.GetByte(32); }
            set { mBlock.SetByte(32, value); }
        }

        /// <summary>
        /// Assigning here does not touch the type byte, while SaveToBlockStream writes the
        /// description under its own header type. A caller that assigns directly must therefore
        /// keep ChannelType matching; going through ChannelType does this automatically.
        /// </summary>
        [Order(7)]
        [Caption("Channel Description")]
        public SChannelDesc ChannelDesc{ get{return mChannelDesc;} set{mChannelDesc=value;}}

        //Access Methods
        public static ushort GetBlockType()
        {
            // Header type of the channel record, checked by LoadFromBlock and used by
            // SaveToBlockStream.
            return HEADER_TYPE_CHANNEL;
        }


        /// <summary>
        /// A block whose header type is not 3 is ignored and leaves the channel unchanged.
        /// Otherwise the given block becomes the store that every channel property reads and
        /// writes.
        /// </summary>
        public void LoadFromBlock(Block ChannelBlock)
        {
            if (ChannelBlock.Type == AvChannel.GetBlockType())
            {
                mBlock = ChannelBlock;
                // Clearing first means that a type byte other than 4, 5 or 6 leaves the channel
                // with no description.
                ChannelDesc = null;
                switch ((int)Type)
                {
                    case HEADER_TYPE_CHANNEL_OTHER:
                        ChannelDesc = new SChannelOther();
                        break;
                    case HEADER_TYPE_CHANNEL_DIGITAL:
                        ChannelDesc = new SChannelDigital();
                        break;
                    case HEADER_TYPE_CHANNEL_ANALOG:
                        ChannelDesc = new SChannelAnalog();
                        break;
                    default:
                        break;
                }
                // Only the first child block is used. With no children, the description object is
                // still created but is bound to no block, so its properties have nothing to read.
                if (ChannelDesc != null)
                    if (ChannelBlock.ChildCount > 0)
                    {
                        ChannelDesc.LoadFromBlock(ChannelBlock.Childs[0]);
                    }
            }
        }

        /// <summary>
        /// Appends a channel block sized to mBlock.DataLength and filled through CopyTo, then lets
        /// the description append its own block to the same stream after it. Only the channel block
        /// is returned; the description block is reached through the stream.
        /// </summary>
        public Block SaveToBlockStream(BlockStream bs)
        {
            //Save Main ChannelPlan data
            Block block = bs.AppendNewBlock(AvChannel.GetBlockType(), mBlock.DataLength);
            mBlock.CopyTo(block);

            if (ChannelDesc != null)
                ChannelDesc.SaveToBlockStream(bs);

            return block;
        }


        //Other Methods
        public static AvChannel Clone(AvChannel channelSource)
        {
            // Copies a channel by a round trip: save into a new BlockStream, then load from the
            // returned block, so the copy works on newly appended blocks. Its description is
            // rebuilt from Childs[0] of that block, so it comes along only if the stream records
            // the description block as that block's child.
            AvChannel chann = new AvChannel();
            // Built with the same three constructor arguments used by every BlockStream in this
            // class.
            BlockStream bs = new BlockStream((ushort)8553, (ushort)3, (ushort)0);
            Block b;
            
            b = channelSource.SaveToBlockStream(bs);
            chann.LoadFromBlock(b);
            
            return chann;
        }

        //Other Methods
        public static SChannelDesc ToDigital(SChannelDesc cDesc)
        {
            // Builds a default digital description on a new 20-byte block of type 5. The size
            // covers the last digital field, the annex byte at offset 19. The defaults are centre
            // 0, modulation 0, symbol rate 0, normal polarity, no annex and width 1000000.
            SChannelDigital newDigChann = new SChannelDigital();
            BlockStream bs = new BlockStream((ushort)8553, (ushort)3, (ushort)0);
            Block b = bs.AppendNewBlock(HEADER_TYPE_CHANNEL_DIGITAL, 20);

            // Bind first: every setter below writes straight into b, so calling them before
            // LoadFromBlock would find no block to write to.
            newDigChann.LoadFromBlock(b);
            newDigChann.CenterFreqMHz = 0;
            newDigChann.m_J83_Annexe = CH_J83_ANNEXE_NONE;
            newDigChann.m_Modulation = 0;
            newDigChann.m_Polarity = CH_POLARITY_NORMAL;
            newDigChann.m_SymbolRate = 0;
            newDigChann.m_Width = 1000000;

            return newDigChann;
        }

        public static SChannelDesc ToAnalog(SChannelDesc cDesc)
        {
            // Builds a default analog description on a new block of type 6. Its 122 bytes end with
            // the last sub-measure, m_SN, which starts at offset 118 and takes 4 bytes (118 to
            // 121).
            SChannelAnalog newAnaChann = new SChannelAnalog();
            BlockStream bs = new BlockStream((ushort)8553, (ushort)3, (ushort)0);
            Block b = bs.AppendNewBlock(HEADER_TYPE_CHANNEL_ANALOG, 122);

            // The analog LoadFromBlock also binds every sub-measure object to its offset in b.
            // That binding is what makes the nested assignments below land in the block.
            newAnaChann.LoadFromBlock(b);
            newAnaChann.CenterFreqMHz = 0;
            newAnaChann.m_Audio1_Freq = 0;
            newAnaChann.m_Audio2_BW = 0;
            newAnaChann.m_Audio2_Freq = 0;
            newAnaChann.m_Audio2_Type = CH_A2TYPE_NONE;
            newAnaChann.m_Width_Lower = 0;
            newAnaChann.m_Width_Upper = 0;
            newAnaChann.m_Modulation = CH_ANALOG_MODUL_UNKNOWN;
            newAnaChann.m_Scrambling = 0;

            newAnaChann.m_Hum.m_Freq = 0;
            newAnaChann.m_Hum.m_Type = 0;

            newAnaChann.m_CCN.m_Field = 1;
            newAnaChann.m_CCN.m_Line = 7;
            // Assigning a new zero array writes both CCN frequency offsets as 0 through the
            // property setter, which needs at least two elements.
            newAnaChann.m_CCN.m_FreqOffsets = new int[2];
            newAnaChann.m_CCN.m_VideoNoiseBW = 0;

            newAnaChann.m_CTB.m_Field = 1;
            newAnaChann.m_CTB.m_Line = 7;
            newAnaChann.m_CTB.m_FreqOffset = 0;

            newAnaChann.m_CSO.m_Field = 1;
            newAnaChann.m_CSO.m_Line = 7;
            // The CSO offsets are four STagValue objects already bound by LoadFromBlock, so each
            // one is cleared in place at its own offset.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    newAnaChann.m_CSO.m_FreqOffset[i, j].m_Tag = false;
                    newAnaChann.m_CSO.m_FreqOffset[i, j].m_Value = 0;
                }
            }

            newAnaChann.m_ICR.m_Field = 1;
            newAnaChann.m_ICR.m_Line = 7;
            // A new uint[5] clears all five ICR frequencies through the property setter.
            newAnaChann.m_ICR.m_Freq = new uint[5];
            newAnaChann.m_ICR.m_SigType = 0;

            // SStdMeasure is a class, so the array holds references to the four measures of
            // newAnaChann. The loop therefore changes those measures themselves, not copies of
            // them.
            SChannelAnalog.SStdMeasure[] stdMeasures = new SChannelAnalog.SStdMeasure[] {
                newAnaChann.m_DOM, newAnaChann.m_VideoDiffGainPhase, newAnaChann.m_YC, newAnaChann.m_SN };
            foreach (SChannelAnalog.SStdMeasure measure in stdMeasures)
            {
                measure.m_Field = 1;
                measure.m_Line = 7;
                measure.m_SigType = 0;
            }

            return newAnaChann;
        }

        //Create Description about Channel
        public override string ToString()
        {
            // The channel number alone serves as display text.
            return this.Number;
        }

        //****************************************************************
        //Auxiliary Classes
        public abstract class SChannelDesc
        {
            /// <summary>
            /// Block holding the description bytes, bound by LoadFromBlock. Every description
            /// property reads this same block at its own offset, and the lowest offset any of them
            /// uses is 4.
            /// </summary>
            internal Block mBlock;

            //Acess Propieties

            [Visible(false)]
            virtual public uint m_CenterFreq
            {
                // Centre frequency as a uint at offset 4 in all three layouts; CenterFreqMHz
                // treats it as hertz.
                get { return mBlock.GetUInt32(4); }
                set { mBlock.SetUInt32(4, value); }
            }

            /// <summary>
            /// Converts between the hertz in m_CenterFreq and megahertz: 1000000 reads as 1.0, and
            /// writing 547.25 stores about 547250000. The write multiplies in float, whose 24-bit
            /// mantissa cannot hold every integer above 16777216, so a stored value can be off by
            /// some tens of hertz. A uint caps the stored value at about 4295 MHz.
            /// </summary>
            [Order(1)]
            [Caption("Center Frequency")]
            [Unit("Megahertz","MHz")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            [Modifier(1.0,1.0,1500)]
            public float CenterFreqMHz
            {
                get { return (float) (m_CenterFreq / 1000000.0); }
                set { m_CenterFreq = (uint)(value * 1000000); }
            }

            //Other Methods
            public virtual void LoadFromBlock(Block block)
            {
                // Only records the block; the analog subclass extends this to bind its nested
                // measures.
                this.mBlock = block;
            }

            /// <summary>
            /// Writes the current values, read from mBlock, into another block at the same offsets.
            /// Subclasses call this first and then add their own fields, so the target must be at
            /// least as long as the layout.
            /// </summary>
            protected virtual void SaveToBlock(Block block)
            {
                block.SetUInt32(4, m_CenterFreq);
            }

            /// <summary>
            /// Each subclass appends a block under its own header type (4, 5 or 6), sized and
            /// filled from mBlock.
            /// </summary>
            public abstract void SaveToBlockStream(BlockStream bs);
        }

        /// <summary>
        /// Description for the Other type, 27 bytes. The fields are: centre at 4, width at 8,
        /// modulation at 12 (2 bytes), symbol rate at 14, burst at 18 (1 byte), TDMA length at 19
        /// and repeat rate at 23, which ends at byte 26.
        /// </summary>
        public class SChannelOther : SChannelDesc
        {

            //Acess Propieties
            [Unit("Megahertz","MHz")]
            [Caption("Center Frequency")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            [HzToMHz]
            override public uint m_CenterFreq
            {
                // Same storage as the base property; the override only attaches different display
                // attributes.
                get { return mBlock.GetUInt32(4); }
                set { mBlock.SetUInt32(4, value); }
            }

            [Unit("Megahertz", "MHz")]
            [Caption("Bandwidth")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            [HzToMHz]
            public uint m_Width
            {
                get { return mBlock.GetUInt32(8); }
                set { mBlock.SetUInt32(8, value); }
            }

            [Caption("Modulation")]
            public ushort m_Modulation
            {
                get { return mBlock.GetUInt16(12); }
                set { mBlock.SetUInt16(12, value); }
            }

            [Caption("Symbole Rate")]
            [Unit("Symbol/Second", "S/s")]
            public uint m_SymbolRate
            {
                get { return mBlock.GetUInt32(14); }
                set { mBlock.SetUInt32(14, value); }
            }

            [Caption("Burst")]
            public byte m_Burst
            {
                get { return mBlock.GetByte(18); }
                set { mBlock.SetByte(18, value); }
            }

            [Caption("TDMA Length")]
            public uint m_TDM_Lenght
            {
                get { return mBlock.GetUInt32(19); }
                set { mBlock.SetUInt32(19, value); }
            }

            [Caption("Repeat Rate")]
            public uint m_TDM_RepeatRate
            {
                get { return mBlock.GetUInt32(23); }
                set { mBlock.SetUInt32(23, value); }
            }

            /// <summary>
            /// The base call writes offset 4, and the Other fields follow in layout order.
            /// </summary>
            protected override void SaveToBlock(Block block)
            {
                base.SaveToBlock(block);

                block.SetUInt32(8, m_Width);
                block.SetUInt16(12, m_Modulation);
                block.SetUInt32(14, m_SymbolRate);
                block.SetByte(18, m_Burst);
                block.SetUInt32(19, m_TDM_Lenght);
                block.SetUInt32(23, m_TDM_RepeatRate);
            }

            public override void SaveToBlockStream(BlockStream bs)
            {
                // The size comes from mBlock.DataLength, so a 27-byte block stays 27 bytes when
                // saved.
                Block b = bs.AppendNewBlock((ushort)HEADER_TYPE_CHANNEL_OTHER, mBlock.DataLength);
                mBlock.CopyTo(b);
            }
        }

        /// <summary>
        /// Description for the Digital type, 20 bytes. The fields are: centre at 4, width at 8,
        /// modulation at 12 (2 bytes), symbol rate at 14, polarity at 18 and J83 annex at 19 (1
        /// byte each).
        /// </summary>
        public class SChannelDigital : SChannelDesc
        {
            [Caption("Center Frequency")]
            [Unit("Megahertz", "MHz")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            [HzToMHz]
            override public uint m_CenterFreq
            {
                get { return mBlock.GetUInt32(4); }
                set { mBlock.SetUInt32(4, value); }
            }

            [Caption("Bandwidth")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            [Unit("Megahertz", "MHz")]
            [HzToMHz]
            public uint m_Width
            {
                get { return mBlock.GetUInt32(8); }
                set { mBlock.SetUInt32(8, value); }
            }


            /// <summary>
            /// Raw modulation code, hidden in favour of the Modulation view below; both read the
            /// same two bytes at offset 12.
            /// </summary>
            [Visible(false)]
            public ushort m_Modulation
            {
                get { return mBlock.GetUInt16(12); }
                set { mBlock.SetUInt16(12, value); }
            }

            /// <summary>
            /// A plain cast, so any stored code shows up, named or not; for example, 3 reads as
            /// QAM_64.
            /// </summary>
            [Caption("QAM")]
            [CaptionValueList(new string[] { "16","32","64","128","256","8VSB"},
                          new object[] { DigitalModulation.QAM_16, DigitalModulation.QAM_32, DigitalModulation.QAM_64, DigitalModulation.QAM_128,DigitalModulation.QAM_256,DigitalModulation.QAM_8VSG})]
            public DigitalModulation Modulation
            {
                get { return (DigitalModulation) m_Modulation;}
                set { m_Modulation = (ushort) value; }
            }

            [Caption("Symbole Rate")]
            [Unit("Symbol/Second", "S/s")]
            public uint m_SymbolRate
            {
                get { return mBlock.GetUInt32(14); }
                set { mBlock.SetUInt32(14, value); }
            }

            /// <summary>
            /// Raw polarity byte; Polarity below maps 1, 2 and 3 to Normal, Reverse and Auto.
            /// </summary>
            [Visible(false)]
            public byte m_Polarity
            {
                get { return mBlock.GetByte(18); }
                set { mBlock.SetByte(18, value); }
            }

            [CaptionValueList(new string[] { "Normal", "Reverse", "Auto" },
                          new object[] { PolarityType.Normal, PolarityType.Reverse, PolarityType.Auto })]
            public PolarityType Polarity
            {
                get { return (PolarityType)m_Polarity; }
                set { m_Polarity = (byte)value; }
            }

            /// <summary>
            /// Raw annex byte at offset 19, shown through J83Annex below.
            /// </summary>
            [Visible(false)]
            public byte m_J83_Annexe
            {
                get { return mBlock.GetByte(19); }
                set { mBlock.SetByte(19, value); }
            }

            [CaptionValueList(new string[] { "A", "B", "C", "D", "USG" },
                          new object[] { J83AnnexType.A, J83AnnexType.B, J83AnnexType.C, J83AnnexType.D,J83AnnexType.USG})]
            [Caption("J83 Annex")]
            public J83AnnexType J83Annex
            {
                get { return (J83AnnexType) m_J83_Annexe;}
                set { m_J83_Annexe = (byte) value; }
            }

            /// <summary>
            /// Nested enums can use AvChannel's private constants. Their values are the codes
            /// written to the block, so renumbering a constant changes the stored data.
            /// </summary>
            public enum J83AnnexType { A = CH_J83_ANNEXE_A, B = CH_J83_ANNEXE_B, C = CH_J83_ANNEXE_C, D = CH_J83_ANNEXE_D, USG = CH_J83_ANNEXE_USG };
            public enum DigitalModulation { QAM_16 = CH_DIGITAL_MODUL_QAM16, QAM_32 = CH_DIGITAL_MODUL_QAM32, QAM_64 = CH_DIGITAL_MODUL_QAM64, QAM_128 = CH_DIGITAL_MODUL_QAM128, QAM_256 = CH_DIGITAL_MODUL_QAM256, QAM_8VSG = CH_DIGITAL_MODUL_QAM8VSG};
            public enum PolarityType { Normal = CH_POLARITY_NORMAL, Reverse = CH_POLARITY_REVERSE, Auto = CH_POLARITY_AUTO };
            

            /// <summary>
            /// Writes the digital fields in layout order after the base centre frequency.
            /// </summary>
            protected override void SaveToBlock(Block block)
            {
                base.SaveToBlock(block);
                block.SetUInt32(8, m_Width);
                block.SetUInt16(12, m_Modulation);
                block.SetUInt32(14, m_SymbolRate);
                block.SetByte(18, m_Polarity);
                block.SetByte(19, m_J83_Annexe);
            }
            public override void SaveToBlockStream(BlockStream bs)
            {
                // Saves a block of type 5 with the same length as the bound block.
                Block b = bs.AppendNewBlock((ushort)HEADER_TYPE_CHANNEL_DIGITAL, mBlock.DataLength);
                mBlock.CopyTo(b);
            }
        }

        /// <summary>
        /// Description for the Analog type, 122 bytes. Scalar fields fill offsets 4 to 31. The
        /// measure objects follow at fixed offsets, each sized by its own layout: hum at 32 (5
        /// bytes), CCN at 37 (15), CTB at 52 (7), CSO at 59 (23) and ICR at 82 (24). Four 4-byte
        /// standard measures then sit at 106, 110, 114 and 118.
        /// </summary>
        public class SChannelAnalog : SChannelDesc
        {

            public enum ModulationType { NTSC = 0, PAL = 1, Audio = 2 }
            public enum VideoDwellTimeType { Zero = 0, Standard = 1, Vertical = 2, Horizontal = 3 }
            /// <summary>
            /// Offset 4 again, captioned here as the video frequency.
            /// </summary>
            [Order(1)]
            [Unit("Megahertz","MHz")]
            [HzToMHz]
            [Caption("Video Frequency")]
            [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
            override public uint m_CenterFreq
            {
                get { return mBlock.GetUInt32(4); }
                set { mBlock.SetUInt32(4, value); }
            }

            /// <summary>
            /// Audio fields: uints at 8 and 12, the audio 2 bandwidth at 16 and the audio 2 type
            /// byte at 20.
            /// </summary>
            [Order(2)]
            public uint m_Audio1_Freq
            {
                get { return mBlock.GetUInt32(8); }
                set { mBlock.SetUInt32(8, value); }
            }

            [Order(3)]
            public uint m_Audio2_Freq
            {
                get { return mBlock.GetUInt32(12); }
                set { mBlock.SetUInt32(12, value); }
            }
            [Order(4)]
            public uint m_Audio2_BW
            {
                get { return mBlock.GetUInt32(16); }
                set { mBlock.SetUInt32(16, value); }
            }
            [Order(5)]
            public byte m_Audio2_Type
            {
                get { return mBlock.GetByte(20); }
                set { mBlock.SetByte(20, value); }
            }

            /// <summary>
            /// Lower and upper widths are signed 32-bit values at 21 and 25, unlike the unsigned
            /// frequency fields.
            /// </summary>
            [Order(7)]
            public int m_Width_Lower
            {
                get { return mBlock.GetInt32(21); }
                set { mBlock.SetInt32(21, value); }
            }
            [Order(8)]
            public int m_Width_Upper
            {
                get { return mBlock.GetInt32(25); }
                set { mBlock.SetInt32(25, value); }
            }

            /// <summary>
            /// Two-byte code at 29, followed by the scrambling byte at 31, which closes the scalar
            /// part.
            /// </summary>
            [Order(9)]
            [Caption("Modulation")]
            public ushort m_Modulation
            {
                get { return mBlock.GetUInt16(29); }
                set { mBlock.SetUInt16(29, value); }
            }

            [Order(10)]
            [Caption("Scrambling")]
            public byte m_Scrambling
            {
                get { return mBlock.GetByte(31); }
                set { mBlock.SetByte(31, value); }
            }

            /// <summary>
            /// Each measure object exists from construction but has no block until LoadFromBlock
            /// binds it. An object assigned through a setter is unbound until LoadFromBlock runs
            /// again.
            /// </summary>
            SHumMeasure mm_Hum = new SHumMeasure();
            [Caption("Hum")]
            public SHumMeasure m_Hum
            {
                get { return mm_Hum ; }
                set { mm_Hum = value; }
            }

            SCCNMeasure mm_CCN = new SCCNMeasure();
            [Caption("Carrier to Composite Noise")]
            public SCCNMeasure m_CCN
            {
                get { return mm_CCN; }
                set { mm_CCN = value; }
            }

            SCTBMeasure mm_CTB = new SCTBMeasure();
            [Caption("Composite Triple Beat")]
            public SCTBMeasure m_CTB
            {
                get { return mm_CTB; }
                set { mm_CTB = value; }
            }

            SCSOMeasure mm_CSO = new SCSOMeasure();
            [Caption("Composite Second Order")]
            public SCSOMeasure m_CSO
            {
                get { return mm_CSO; }
                set { mm_CSO = value; }
            }

            SICRMeasure mm_ICR = new SICRMeasure();
            [Caption("ICR")]
            public SICRMeasure m_ICR
            {
                get { return mm_ICR; }
                set { mm_ICR = value; }
            }

            SStdMeasure mm_DOM = new SStdMeasure();
            [Caption("DOM")]
            public SStdMeasure m_DOM
            {
                get { return mm_DOM; }
                set { mm_DOM = value; }
            }

            SStdMeasure mm_VideoDiffGainPhase = new SStdMeasure();
            [Caption("Video Difference Gain/Phase")]
            public SStdMeasure m_VideoDiffGainPhase
            {
                get { return mm_VideoDiffGainPhase; }
                set { mm_VideoDiffGainPhase = value; }
            }

            SStdMeasure mm_YC = new SStdMeasure();
            [Caption("YC")]
            public SStdMeasure m_YC
            {
                get { return mm_YC; }
                set { mm_YC = value; }
            }

            SStdMeasure mm_SN = new SStdMeasure();
            [Caption("Signal to Noise")]
            public SStdMeasure m_SN
            {
                get { return mm_SN; }
                set { mm_SN = value; }
            }

            /// <summary>
            /// Binds every nested measure to the same block at the offsets listed for this class.
            /// Each one stores only a reference and a position, so the order of these calls does
            /// not matter.
            /// </summary>
            public override void LoadFromBlock(Block block)
            {
                base.LoadFromBlock(block);
                m_Hum.LoadFromBlock(block, 32);
                m_CCN.LoadFromBlock(block, 37);
                m_CTB.LoadFromBlock(block, 52);
                m_CSO.LoadFromBlock(block, 59);
                m_ICR.LoadFromBlock(block, 82);
                m_DOM.LoadFromBlock(block, 106);
                m_VideoDiffGainPhase.LoadFromBlock(block, 110);
                m_YC.LoadFromBlock(block, 114);
                m_SN.LoadFromBlock(block, 118);
            }

            /// <summary>
            /// Writes the scalar fields, then has each measure write its own slice at the same
            /// offsets used for loading.
            /// </summary>
            protected override void SaveToBlock(Block block)
            {
                base.SaveToBlock(block);
                block.SetUInt32(8, m_Audio1_Freq);
                block.SetUInt32(12, m_Audio2_Freq);
                block.SetUInt32(16, m_Audio2_BW);
                block.SetByte(20, m_Audio2_Type);
                block.SetInt32(21, m_Width_Lower);
                block.SetInt32(25, m_Width_Upper);
                block.SetUInt16(29, m_Modulation);
                block.SetByte(31, m_Scrambling);
                m_Hum.SaveToBlock(block, 32);
                m_CCN.SaveToBlock(block, 37);
                m_CTB.SaveToBlock(block, 52);
                m_CSO.SaveToBlock(block, 59);
                m_ICR.SaveToBlock(block, 82);
                m_DOM.SaveToBlock(block, 106);
                m_VideoDiffGainPhase.SaveToBlock(block, 110);
                m_YC.SaveToBlock(block, 114);
                m_SN.SaveToBlock(block, 118);
            }

            public override void SaveToBlockStream(BlockStream bs)
            {
                // Saves a block of type 6; the measure data is already inside mBlock, so it
                // travels with the copy.
                Block b = bs.AppendNewBlock((ushort)HEADER_TYPE_CHANNEL_ANALOG, mBlock.DataLength);
                mBlock.CopyTo(b);
            }

            //Component Sruct
            public class SFramePos
            {
                /// <summary>
                /// Block and start offset shared by the gated measures. Line is a ushort at the
                /// start and field a byte at +2, so subclasses begin their own data at +3.
                /// </summary>
                protected Block mBlock;
                protected int mPosition;

                [Order(1)]
                [Caption("Line")]
                [Modifier((ushort)1, (ushort)7, (ushort)35)]
                virtual public ushort m_Line
                {
                    get { return mBlock.GetUInt16(mPosition); }
                    set { mBlock.SetUInt16(mPosition, value); }
                }
                
                [Order(2)]
                [Caption("Field")]
                [Modifier((byte)1, (byte)1, (byte)2)]
                virtual public byte m_Field
                {
                    get { return mBlock.GetByte(mPosition + 2); }
                    set { mBlock.SetByte(mPosition + 2, value); }
                }

                /// <summary>
                /// Binding only; nothing is read until a property is used.
                /// </summary>
                public virtual void LoadFromBlock(Block block, int position)
                {
                    this.mBlock = block;
                    this.mPosition = position;
                }

                /// <summary>
                /// Copies line and field to position in block, which may differ from the bound
                /// position. Subclasses call this before writing their extra bytes.
                /// </summary>
                public virtual void SaveToBlock(Block block, int position)
                {
                    block.SetUInt16(position, m_Line);
                    block.SetByte(position + 2, m_Field);
                }
            }

            /// <summary>
            /// Flag-and-value pair of 5 bytes: a bool at the position and a signed int at +1.
            /// SCSOMeasure lays four of these end to end.
            /// </summary>
            public class STagValue
            {
                protected Block mBlock;
                protected int mPosition;

                [Order(0)]
                [CaptionValueList(new string[] { "On", "Off" },
                                new object[] { true, false })]
                public bool m_Tag
                {
                    get { return mBlock.GetBool(mPosition); }
                    set { mBlock.SetBool(mPosition, value); }
                }
                [Unit("Megahertz", "MHz")]
                [Order(1)]
                [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
                [KHzToMHz]
                [Modifier((double) 1, (double) -9999, (double) 9999)]
                public int m_Value
                {
                    get { return mBlock.GetInt32(mPosition + 1); }
                    set { mBlock.SetInt32(mPosition + 1, value); }
                }

                public virtual void LoadFromBlock(Block block, int position)
                {
                    this.mBlock = block;
                    this.mPosition = position;
                }

                /// <summary>
                /// Writes the same 5-byte layout at another position.
                /// </summary>
                public virtual void SaveToBlock(Block block, int position)
                {
                    block.SetBool(position, m_Tag);
                    block.SetInt32(position+1, m_Value);
                }
            }

            /// <summary>
            /// Hum settings, 5 bytes: the type byte at the position and a uint frequency at +1. It
            /// does not derive from SFramePos, so it has no line or field.
            /// </summary>
            public class SHumMeasure
            {
                protected Block mBlock;
                protected int mPosition;

                public enum HumType { CW = CH_ANALOG_HUM_CW, VIDEO = CH_ANALOG_HUM_VIDEO }

                /// <summary>
                /// Raw type byte, shown through the Type enum view below.
                /// </summary>
                [Visible(false)]
                public byte m_Type
                {
                    get { return mBlock.GetByte(mPosition); }
                    set { mBlock.SetByte(mPosition, value); }
                }

                [Caption("Type")]
                [CaptionValueList(new string[] { "CW", "VIDEO" },
                              new object[] { HumType.CW, HumType.VIDEO })]
                public HumType Type
                {
                    get { return (HumType)m_Type; }
                    set { m_Type = (byte)value; }
                }

                [Caption("Frequency")]
                [Unit("Hertz", "Hz")]
                public uint m_Freq
                {
                    get { return mBlock.GetUInt32(mPosition + 1); }
                    set { mBlock.SetUInt32(mPosition + 1, value); }
                }

                public virtual void LoadFromBlock(Block block, int position)
                {
                    this.mBlock = block;
                    this.mPosition = position;
                }

                /// <summary>
                /// Not virtual, unlike the other measures; it writes type then frequency.
                /// </summary>
                public void SaveToBlock(Block block, int position)
                {
                    block.SetByte(position, this.m_Type);
                    block.SetUInt32(position + 1, this.m_Freq);
                }
            }

            /// <summary>
            /// CCN settings, 15 bytes: line and field, two signed offsets at +3 and +7, and a uint
            /// noise bandwidth at +11.
            /// </summary>
            public class SCCNMeasure : SFramePos
            {
                /// <summary>
                /// The line and field overrides only forward to SFramePos and change the captions;
                /// the other gated measures below do the same.
                /// </summary>
                [Order(1)]
                [Caption("Gated Line")]
                [Modifier((ushort)1, (ushort)7, (ushort)35)]
                override public ushort m_Line { get { return base.m_Line; } set { base.m_Line = value; } }
                [Order(2)]
                [Caption("Gated Field")]
                [Modifier((byte)1, (byte)1, (byte)2)]
                override public byte m_Field { get { return base.m_Field; } set { base.m_Field = value; } }
                [Unit("Megahertz", "MHz")]
                [KHzToMHz]
                [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
                [CaptionArray(new string[] {"[0]Lower", "[1]Upper"})]
                [Modifier((double) 1, (double) -9999, (double) 9999)]
                [Caption("Offset Frequency")]
                public int [] m_FreqOffsets
                {
                    // The getter reads absolute offsets 40 and 44, which equal mPosition + 3 and +
                    // 7 only at position 37, where SChannelAnalog binds this object. The setter
                    // uses mPosition, so the two agree only there. Each call returns a new array,
                    // so changing one element of it does not write back; assign a whole array
                    // instead.
                    get { 
                            int[] w=new int[2];
                            w[0]=mBlock.GetInt32(40);
                            w[1] = mBlock.GetInt32(44);
                            return w;
                        }
                    // Needs at least two elements; any beyond the second are ignored.
                    set { 
                            mBlock.SetInt32(mPosition + 3, value[0]);
                            mBlock.SetInt32(mPosition + 7, value[1]);
                        }
                }

                public uint m_VideoNoiseBW
                {
                    get { return mBlock.GetUInt32(mPosition + 11); }
                    set { mBlock.SetUInt32(mPosition + 11, value); }
                }

                /// <summary>
                /// Reads the offsets through the property, from offsets 40 and 44 of the bound
                /// block, and writes them relative to position.
                /// </summary>
                override public void SaveToBlock(Block block, int position)
                {
                    base .SaveToBlock (block, position);
                    int[] w = m_FreqOffsets;
                    block.SetInt32(position + 3, w[0]);
                    block.SetInt32(position + 7, w[1]);
                    block.SetUInt32(position + 11, m_VideoNoiseBW);
                }
            }

            /// <summary>
            /// CTB settings, 7 bytes: line, field and an unsigned offset at +3.
            /// </summary>
            public class SCTBMeasure : SFramePos
            {
                [Order(1)]
                [Caption("Gated Line")]
                [Modifier((ushort)1, (ushort)7, (ushort)35)]
                override public ushort m_Line { get { return base.m_Line; } set { base.m_Line = value; } }
                [Order(2)]
                [Caption("Gated Field")]
                [Modifier((byte)1, (byte)1, (byte)2)]
                override public byte m_Field { get { return base.m_Field; } set { base.m_Field = value; } }
                [Unit("Megahertz", "MHz")]
                [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
                [KHzToMHz]
                [Modifier((double) 1, (double) -9999, (double) 9999)]
                [Caption("Offset Frequency")]
                [Order(3)]
                public uint m_FreqOffset
                {
                    get { return mBlock.GetUInt32(mPosition + 3); }
                    set { mBlock.SetUInt32(mPosition + 3, value); }
                }

                /// <summary>
                /// Line and field, then the offset at +3.
                /// </summary>
                override public void SaveToBlock(Block block, int position)
                {
                    base .SaveToBlock (block, position);
                    block.SetUInt32(position + 3, m_FreqOffset);
                }
            }

            /// <summary>
            /// CSO settings, 23 bytes: line and field, then four STagValue pairs of 5 bytes at +3,
            /// +8, +13 and +18. At position 59 these land on 62, 67, 72 and 77, and the last pair
            /// ends at 81.
            /// </summary>
            public class SCSOMeasure : SFramePos
            {
                [Modifier((ushort)1, (ushort)7, (ushort)35)]
                [Caption("Quiet Line")]
                [Order(1)]
                override public ushort m_Line { get { return base.m_Line; } set { base.m_Line = value; } }
                [Modifier((byte)1, (byte)1, (byte)2)]
                [Order(2)]
                [Caption("Quiet Line Field")]
                override public byte m_Field { get { return base.m_Field; } set { base.m_Field = value; } }

                /// <summary>
                /// 2 by 2 grid: the first index is lower or upper, the second is the first or
                /// second offset, following the CaptionArray labels.
                /// </summary>
                public STagValue[,] mm_FreqOffset;
                [CaptionArray(new string[] { "[0,0]0:Lower 1 Offset","[0,0]1:Lower 1 Frequency",
                                             "[0,1]0:Lower 2 Offset","[0,1]1:Lower 2 Frequency",
                                             "[1,0]0:Upper 1 Offset","[1,0]1:Upper 1 Frequency",
                                             "[1,1]0:Upper 2 Offset","[1,1]1:Upper 2 Frequency"})]
                [Order(3)]
                [Caption("Offset Frequency")]
                public STagValue[,] m_FreqOffset { get { return mm_FreqOffset; } set { mm_FreqOffset = value; } }

                /// <summary>
                /// All four cells are created here so that LoadFromBlock can bind them. A grid
                /// assigned later through m_FreqOffset must also be filled before loading.
                /// </summary>
                public SCSOMeasure()
                {
                    mm_FreqOffset=new STagValue[2,2];
                    mm_FreqOffset[0,0] = new STagValue();
                    mm_FreqOffset[0,1] = new STagValue();
                    mm_FreqOffset[1,0] = new STagValue();
                    mm_FreqOffset[1,1] = new STagValue();
                }

                /// <summary>
                /// Steps of 5 match the size of one STagValue.
                /// </summary>
                override public void LoadFromBlock(Block block, int position)
                {
                    base.LoadFromBlock(block, position);
                    m_FreqOffset [0,0].LoadFromBlock(block ,position+3);
                    m_FreqOffset [0,1].LoadFromBlock(block ,position+3+5);
                    m_FreqOffset [1,0].LoadFromBlock(block ,position+3+5+5);
                    m_FreqOffset [1,1].LoadFromBlock(block ,position+3+5+5+5);
                }

                /// <summary>
                /// Writes the four pairs at the same steps relative to position.
                /// </summary>
                override public void SaveToBlock(Block block, int position)
                {
                    base .SaveToBlock (block, position);
                    m_FreqOffset [0,0].SaveToBlock(block ,position+3);
                    m_FreqOffset [0,1].SaveToBlock(block ,position+3+5);
                    m_FreqOffset [1,0].SaveToBlock(block ,position+3+5+5);
                    m_FreqOffset [1,1].SaveToBlock(block ,position+3+5+5+5);
                }
            }

            /// <summary>
            /// ICR settings, 24 bytes: line and field, a signal-type byte at +3, and five uint
            /// frequencies at +4, +8, +12, +16 and +20, ending at +23.
            /// </summary>
            public class SICRMeasure : SFramePos
            {
                [Order(1)]
                [Caption("Line")]
                [Modifier((ushort)1, (ushort)7, (ushort)35)]
                override public ushort m_Line { get { return base.m_Line; } set { base.m_Line = value; } }
                [Modifier((byte)1, (byte)1, (byte)2)]
                [Order(2)]
                [Caption("Field")]
                override public byte m_Field { get { return base.m_Field; } set { base.m_Field = value; } }
                [Caption("Signal Type")]
                public byte m_SigType
                {
                    get { return mBlock.GetByte(mPosition + 3); }
                    set { mBlock.SetByte(mPosition + 3, value); }
                }
                [Unit("Megahertz", "MHz")]
                [CaptionArray(new string[] { "[0]Frequency 1", "[1]Frequency 2", "[2]Frequency 3", "[3]Frequency 4", "[4]Frequency 5" })]
                [Caption("Frequency")]
                [Format(FormatAttribute.DefaultFormats.MHzHighResolutionFloat)]
                [KHzToMHz]
                [Modifier((double) 1, (double) 0, (double) 6000)]
                public uint[] m_Freq
                {
                    // Builds a fresh array from the block on each call, so an element changed in
                    // the returned array is not written back.
                    get 
                    {
                        uint[] w=new uint[5];
                        w[0]=mBlock.GetUInt32(mPosition + 4);
                        w[1]=mBlock.GetUInt32(mPosition + 8);
                        w[2]=mBlock.GetUInt32(mPosition + 12);
                        w[3]=mBlock.GetUInt32(mPosition + 16);
                        w[4]=mBlock.GetUInt32(mPosition + 20);
                        return w;
                    }
                    // Needs at least five elements.
                    set 
                    { 
                        mBlock.SetUInt32(mPosition + 4, value[0]);
                        mBlock.SetUInt32(mPosition + 8, value[1]);
                        mBlock.SetUInt32(mPosition + 12, value[2]);
                        mBlock.SetUInt32(mPosition + 16, value[3]);
                        mBlock.SetUInt32(mPosition + 20, value[4]);
                    }
                }

                /// <summary>
                /// Writes the signal type and all five frequencies, read back through the getter.
                /// </summary>
                override public void SaveToBlock ( Block block, int position)
                {
                    base .SaveToBlock (block, position);
                    block.SetByte(position + 3, m_SigType);
                    uint[] w = m_Freq;
                    block.SetUInt32(position + 4, w[0]);
                    block.SetUInt32(position + 8, w[1]);
                    block.SetUInt32(position + 12, w[2]);
                    block.SetUInt32(position + 16, w[3]);
                    block.SetUInt32(position + 20, w[4]);
                }
            }

            /// <summary>
            /// Standard measure of 4 bytes: line, field and a signal-type byte at +3. DOM, video
            /// differential gain/phase, YC and S/N use this layout at 106, 110, 114 and 118.
            /// </summary>
            public class SStdMeasure : SFramePos
            {
                [Caption("Signal Type")]
                public byte m_SigType
                {
                    get { return mBlock.GetByte(mPosition + 3); }
                    set { mBlock.SetByte(mPosition + 3, value); }
                }

                /// <summary>
                /// Line and field, then the signal-type byte at +3.
                /// </summary>
                override public void SaveToBlock(Block block, int position)
                {
                    base .SaveToBlock (block, position);
                    block.SetByte(position + 3, m_SigType);
                }
            }
        }

        //****************************************************************
        //EnumDescription

        public enum eChannelTypes
        {
            /// <summary>
            /// Unknown (0) has no description. The Type setter keeps the current description for
            /// it, and LoadFromBlock leaves ChannelDesc null.
            /// </summary>
            Unknown = 0,
            Other = CH_TYPE_OTHER,
            Digital = CH_TYPE_DIGITAL,
            Analog = CH_TYPE_ANALOG
        };
    }
}
