using System;
using ObroTo.Exceptions;
using System.IO;
using ObroTo.Storage;

namespace DeviceInfo.AT2000.Monitoring
{
    /// <summary>
    /// This alarm type will provide the user with information about the 
    /// block data which can be retrieved from the archive.  This class 
    /// tells the developer which structures must be filled in before 
    /// passing the alarm for archival.
    /// </summary>
    public class IngressAlarm : AT2X00MonitoringAlarm
    {
        #region Enumerations ---------------------------------------------------------------
        /// <summary>
        /// The values are implicit, so Amplitude is 0 and TenthdBmV is 1. Reordering the members
        /// changes what is stored in the format byte.
        /// </summary>
        public enum TraceFormats : byte
        {
            Amplitude,
            TenthdBmV
        }
        #endregion

        #region Fields ---------------------------------------------------------------------
        private Int16[] mAlarmTrace;
        private TraceFormats mTraceFormat;
        #endregion

        #region Constructor ----------------------------------------------------------------
        public IngressAlarm()
        {
            
        }
        #endregion

        #region Properties -----------------------------------------------------------------
        /// <summary>
        /// The alarm trace data
        /// </summary>
        public Int16[] AlarmTrace
        {
            get
            {
                return mAlarmTrace;
            }

            set
            {
                mAlarmTrace = value;
            }
        }


        /// <summary>
        /// There is no setter. Only ReadFromBlock assigns this, so a newly constructed alarm writes
        /// Amplitude.
        /// </summary>
        public TraceFormats TraceFormat
        {
            get { return mTraceFormat; }
        }
        #endregion


        #region Methods --------------------------------------------------------------------
        /// <summary>
        /// Get the ingress data block, which is the block complementary to the 
        /// AT2X00 information block of the given alarm block.
        /// </summary>
        /// <returns>The ingress block, or null if there is no AT2X00 information block</returns>
        protected static Block GetIngressBlock(Block AlarmBlock)
        {
            Block retVal = null;

            // There are two hops: from the alarm block to the AT2X00 block, then to the ingress
            // block. A missing first hop gives null.
            Block AT200Info = AlarmBlock.ComplementaryBlock;

            if (AT200Info != null)
            {
                retVal = AT200Info.ComplementaryBlock;
            }

            return retVal;
        }


        /// <summary>
        /// See whether the ingress alarm is able to create a monitoring alarm out of the provided block
        /// </summary>
        /// <param name="sourceBlock">input block data</param>
        /// <returns>True if create an alarm with an IngressMonitoringAlarm class could theoretically
        /// succeed; block data stream format is compatible.</returns>
        internal static new bool IsBlockCompatible(Block sourceBlock)
        {
            bool retVal = false;

            if (AT2X00MonitoringAlarm.IsBlockCompatible(sourceBlock))
            {
                Block IngressBlock = GetIngressBlock(sourceBlock);

                // The ingress block must be type 5.
                if ((IngressBlock != null) && (IngressBlock.Type == 5))
                {
                    retVal = true;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Read an ingress alarm from the data block provided
        /// </summary>
        /// <param name="sourceBlock">Level 1 Parent Alarm Block</param>
        protected override void ReadFromBlock(Block sourceBlock)
        {
            // This requires all three levels (types 2, 4 and 5) before anything is read.
            if (IsBlockCompatible(sourceBlock))
            {
                // lower-level parser will handle all AT2X00 monitoring alarms
                base.ReadFromBlock(sourceBlock);

                Block IngressInfo = GetIngressBlock(sourceBlock);

                if (IngressInfo != null)
                {
                    mTraceFormat = (TraceFormats)IngressInfo.GetByte(4);

                    // The 1000 bytes starting at offset 5 hold 500 Int16 values of 2 bytes each.
                    byte[] traceData = IngressInfo.Read(5, 1000);

                    mAlarmTrace = new Int16[500];
                    // This is a raw memory copy, so the byte order of each value is the machine's
                    // own.
                    Buffer.BlockCopy(traceData, 0, AlarmTrace, 0, 1000);
                }
            }
        }


        /// <summary>
        /// Write an alarm to the given stream using the block format of DataArchive version 2.5,
        /// which is the required reading format for the AT2000 family of spectrum analyzers.
        /// 
        /// The format will be a level 1 parent block with the following structure:
        /// 
        /// Level 1 (type 2; length 13)
        /// -----------------------------
        /// byte 4:        UInt32 SourceType
        /// byte 8:        UInt32 AlarmType
        /// byte 12:       Byte Severity
        /// byte 13:       UInt32 AlarmTime
        /// 
        ///  Level 2 (type 4; length 6)
        ///  ----------------------------
        ///  byte 4:        Byte MonitoringType
        ///  byte 5:        Bool CalibrationStatus
        ///  byte 6:        UShort StepNumber
        ///  byte 8:        Short ExternalTemperature
        /// 
        ///   Level 3 (type 5; length 1001)
        ///   ------------------------------
        ///    byte 4:        Byte Trace format
        ///    byte 5:        Byte[1000] Trace Buffer
        /// 
        ///    Trace buffer byte format: depends on TraceFormat
        ///       Amplitude: dBmV sensed traffic per pixel, amp/gain removed.  "Internal" format.
        ///       TenthdBmV: dBmV sensed traffic per pixel, amp/gain removed, shifted left 1 bit: all trace values expressed in 0.1dBmV
        /// </summary>
        /// <param name="stream">destination stream to write archive to</param>
        public override void WriteToStream(Stream stream)
        {
            // The base writes the type-2 and type-4 blocks first, so the type-5 block follows
            // them.
            base.WriteToStream(stream);

            DrarorenFileWriter writer = new DrarorenFileWriter(stream);

            // The length 1001 equals 1 format byte + 1000 trace bytes.
            writer.WriteBlockHeader(5, 1001);

            writer.WriteByte((byte)this.TraceFormat);
            byte[] TraceData = new byte[1000];
            // AlarmTrace must hold at least 500 values. If it is null or shorter, BlockCopy
            // throws, and values beyond the first 500 are not written.
            Buffer.BlockCopy(this.AlarmTrace, 0, TraceData, 0, 1000);

            writer.WriteBytes(TraceData);
        }
        #endregion
    }
}
