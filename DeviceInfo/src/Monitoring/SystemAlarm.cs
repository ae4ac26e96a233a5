/*
 * An alarm whose only data is a text description, stored as a SystemAlarm block. ReadFromBlock
 * loads the description only when IsBlockCompatible accepts the block, and otherwise leaves it
 * unchanged. WriteToStream writes the matching block header followed by the description.
 */
using System;
using System.Text;

namespace DeviceInfo.Monitoring
{
    public class SystemAlarm : Alarm
    {
        public SystemAlarm() { }

        #region Members

        private string mDescription;
        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }


        #endregion

        protected override void ReadFromBlock(ObroTo.Storage.Block sourceBlock)
        {
            if (IsBlockCompatible(sourceBlock))
            {
                // Reads only from the complementary block, whose type IsBlockCompatible has
                // already checked.
                mDescription = sourceBlock.ComplementaryBlock.GetString(4, 255);
            }
        }

        public override void WriteToStream(System.IO.Stream stream)
        {
            ObroTo.Storage.DrarorenFileWriter writer = new ObroTo.Storage.DrarorenFileWriter(stream);

            // Start writing alarm block
            writer.WriteBlockHeader((ushort)AlarmStorageConverter.FileBlocks.SystemAlarm,
                (ushort)256-1);
            // The header length and the string field both use 255 (256 - 1).
            writer.WriteString(mDescription, 256 - 1);
        }

        // Static function that returns true
        // if the ComplementaryBlock of the sourceBlock is compatible
        // with the underlying structure that the SystemAlarm can contain.
        internal static bool IsBlockCompatible(ObroTo.Storage.Block sourceBlock)
        {
            bool blockIsCompatible = false;

            // Evaluation stops at the first false test, so the null check runs before Type is
            // read.
            if (Alarm.IsBlockCompatible(sourceBlock)
                && sourceBlock.ComplementaryBlock != null
                && sourceBlock.ComplementaryBlock.Type == (uint)AlarmStorageConverter.FileBlocks.SystemAlarm)
                blockIsCompatible = true;

            return blockIsCompatible;
        }
    }
}
