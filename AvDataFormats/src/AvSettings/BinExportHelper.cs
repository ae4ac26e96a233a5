/*
 * Counts the bytes written through the three-argument WriteBytes and throws once they pass a
 * target, or can pad with zero bytes up to that target.
 */
using System;
using ObroTo;
using AvDataFormats.SettingsInterfaces;


namespace AvSettings
{
    using ObroTo.Storage;

    internal class BinExportHelper : FileWriteHelper
    {
        /// <summary>
        /// Starts at -1, so after n bytes it holds n - 1, the index of the last byte written.
        /// </summary>
        private int m_nCurrentPosition = -1;
        /// <summary>
        /// The default of 199 allows 200 bytes, indices 0 to 199.
        /// </summary>
        private int m_nTargetPosition = 199;

        public int TargetPosition
        {
            get { return m_nTargetPosition; }
            set { m_nTargetPosition = value; }
        }

        
        public int CurrentPosition
        {
            get { return m_nCurrentPosition; }
        }

        /// <summary>
        /// After 50 bytes CurrentPosition is 49, so 150 zero bytes are written to reach 199; with a
        /// target of 0 or less nothing is written.
        /// </summary>
        public void FillBalance()
        {
            if(TargetPosition > 0)
            {
                byte[] buffer = new byte[TargetPosition - CurrentPosition];
                WriteBytes(buffer);
            }
        }

        private void IncrementPosition(int size)
        {
            m_nCurrentPosition += size;

            // The counter has already moved when this throws, and the base write that follows
            // never runs.
            if(TargetPosition > 0 && m_nCurrentPosition > m_nTargetPosition)
            {
                throw new Exception("Exceeded maximum length");
            }
        }

        public override void WriteBytes(byte[] Array, int offset, int count)
        {
            IncrementPosition(count);
            base.WriteBytes(Array, offset, count);

        }


    }
}
