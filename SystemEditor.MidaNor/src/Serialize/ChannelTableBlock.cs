/*
 * Reads and writes a channel table block. The block holds a type and size word, four fixed-width
 * text fields and a channel count, followed by that many channel blocks, each parsed by
 * ChannelBlock with the shared document. Read fills the public fields and appends to channels
 * without clearing it, so a second call adds duplicate channels. Write emits the block from those
 * fields and takes the count from the list.
 */
using System;
using System.Collections.Generic;

namespace SystemEditor.MidaNor.Serialize
{
    public class ChannelTableBlock
    {
        public static ushort TABLEBLOCKTYPE = 0x0002;         
        public static ushort TABLEBLOCKSIZE = 159;

        public ushort TableBlockType;
        public ushort TableBlockSize;
        public string TableName;
        public string Description;
        public string Author;
        public string CountryCode;
        public ushort ChannelsCount;
        public List<ChannelBlock> channels = new List<ChannelBlock>();
        MidanorDocument doc;

        public ChannelTableBlock(MidanorDocument doc)
        {
            this.doc = doc;
        }


        /// <summary>
        /// Linear search by ordinal string equality that returns the first channel whose number
        /// matches, or null when none does.
        /// </summary>
        public ChannelBlock GetChannel(string chnlNum)
        {
            foreach (ChannelBlock cb in channels)
            {
                if (cb.ChannelNumber == chnlNum)
                {
                    return cb;
                }
            }

            return null; ;
        }

        public void Read(Reader bR)
        {
            TableBlockType = bR.ReadUInt16();
            TableBlockSize = bR.ReadUInt16();

            TableName = BlockHelper.ReadString(bR, 21);
            // An empty name, including one stored as all NUL bytes, falls back to a resource
            // string.
            if (TableName.Length == 0)
            {
                TableName = Properties.Resources.CompanyShortName;
            }
            
            Description = BlockHelper.ReadString(bR, 101);
            Author = BlockHelper.ReadString(bR, 31);
            CountryCode = BlockHelper.ReadString(bR, 4);
            ChannelsCount = bR.ReadUInt16();
            // Bytes declared beyond the known size are skipped before the channels. For example, a
            // size of 170 skips 11 bytes, and a size of 159 or less skips nothing.
            int skipBytes = TableBlockSize - TABLEBLOCKSIZE;
            BlockHelper.SkipBytes(bR, skipBytes);
            for (int i = 0; i < ChannelsCount; i++)
            {
                ChannelBlock cb = new ChannelBlock(doc);                
                cb.Read(bR);
                
                channels.Add(cb);
            }            
        }

        public void Write(Writer bw)
        {
            bw.Write(TABLEBLOCKTYPE);
            // The constant size is written rather than TableBlockSize, and no padding follows, so
            // extra bytes from a file that was read are not kept.
            bw.Write(TABLEBLOCKSIZE);
            BlockHelper.WriteString(bw, this.TableName,21);
            BlockHelper.WriteString(bw, this.Description, 101);
            BlockHelper.WriteString(bw, this.Author, 31);
            BlockHelper.WriteString(bw, this.CountryCode, 4);
            ChannelsCount = (ushort)(channels.Count);
            bw.Write(ChannelsCount);
            for (int i = 0; i < this.ChannelsCount; i++)
            {
                channels[i].Write(bw);
            }
        }
    }
}
