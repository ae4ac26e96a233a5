using System;
using System.IO;
using ObroTo.Storage;

namespace DeviceInfo.AT2000.Monitoring
{
    /// <summary>
    /// Base class for AT2X00 monitoring alarms.  Provides the basic fields and 
    /// properties which all monitoring alarms can expect to have.  Serves as the
    /// base class for Ingress Monitoring alarm fieldsfor example.
    /// </summary>
    public class AT2X00MonitoringAlarm : DeviceInfo.Monitoring.Alarm
    {
        #region Fields ---------------------------------------------------------------------
        private MonitoringTypes mMonitoringType;
        private bool mCalibrationStatus;
        private UInt16 mStepNumber;
        private Int16 mExternalTemperature;
        #endregion


        #region Constructor ----------------------------------------------------------------
        /// <summary>
        /// ReadFromBlock overwrites this with the SourceType stored in the block.
        /// </summary>
        public AT2X00MonitoringAlarm()
        {
            // all alarms associated with the AT2X00 instrument have this source type
            this.SourceType = 1;
        }
        #endregion

        #region Properties -----------------------------------------------------------------
        /// <summary>
        /// Device mode to which this alarm applies.  Provides the current test mode for the 
        /// AT2X00 instrument as the MonitoringType property provides a greater range of settings.
        /// 
        /// eAT2000Modes.Monitoring is synonymous with eAT2000Modes.IngressMonitoring_RESERVED.
        /// EM_CATV_MONITORING and EM_QAM_MONITORING return MonitoringTypes of "analog" and 
        /// "digital" respectively.
        /// 
        /// All other modes provide MonitoringTypes of "unknown".
        /// </summary>
        public eAT2000Modes DeviceMonitoringMode
        {
            // The round trip is lossy. Setting IngressMonitoring_RESERVED reads back as
            // Monitoring, and any non-monitoring mode becomes MonitoringTypes.Unknown, which reads
            // back as eAT2000Modes.Unknown.
            get { return AT2X00MonitoringAlarm.DeviceModeFromMonitoringType(this.MonitoringType); }
            set { this.MonitoringType = AT2X00MonitoringAlarm.MonitoringTypeFromDeviceMode(value); }
        }


        /// <summary>
        /// The MonitoringType as it was in use when the alarm occurred
        /// </summary>
        public MonitoringTypes MonitoringType
        {
            get
            {
                return mMonitoringType;
            }

            set
            {
                if (!this.MonitoringType.Equals(value))
                {
                    mMonitoringType = value;
                }
            }
        }


        /// <summary>
        /// The external temperature at the time of the alarm, if available, or 
        /// Int16.MinValue if not.
        /// </summary>
        public Int16 ExternalTemperature
        {
            get
            {
                return mExternalTemperature;
            }

            set
            {
                mExternalTemperature = value;
            }
        }


        /// <summary>
        /// The step which was executing at the time of the alarm (0 if not a multi-step test plan)
        /// </summary>
        public UInt16 StepNumber
        {
            get
            {
                return mStepNumber;
            }

            set
            {
                mStepNumber = value;
            }
        }


        /// <summary>
        /// The calibration status at the time of the alarm
        /// </summary>
        public bool CalibrationStatus
        {
            get
            {
                return mCalibrationStatus;
            }

            set
            {
                mCalibrationStatus = value;
            }
        }


        /// <summary>
        /// Convert the value of the Severity property to it's AlarmLevel 
        /// equivalent.
        /// </summary>
        public AlarmLevels AlarmLevel
        {
            get
            {
                // A severity outside these five throws, so ToString also throws for such an alarm.
                switch (this.Severity)
                {
                    case DeviceInfo.Monitoring.AlarmSeverity.Critical:
                        return AlarmLevels.LinkLoss;

                    case DeviceInfo.Monitoring.AlarmSeverity.Minor:
                        return AlarmLevels.Minor;

                    case DeviceInfo.Monitoring.AlarmSeverity.Major:
                        return AlarmLevels.Major;

                    case DeviceInfo.Monitoring.AlarmSeverity.Unknown:
                        return AlarmLevels.NoAlarm;

                    case DeviceInfo.Monitoring.AlarmSeverity.Restore:
                        return AlarmLevels.Restore;

                    default:
                        throw new ObroTo.Exceptions.UnsupportedTypeException();
                }
            }

            set
            {
                // A level not listed here leaves Severity unchanged. NoAlarm maps to Unknown,
                // which maps back to NoAlarm.
                switch (value)
                {
                    case AlarmLevels.LinkLoss:
                        this.Severity = DeviceInfo.Monitoring.AlarmSeverity.Critical;
                        break;

                    case AlarmLevels.Minor:
                        this.Severity = DeviceInfo.Monitoring.AlarmSeverity.Minor;
                        break;

                    case AlarmLevels.Major:
                        this.Severity = DeviceInfo.Monitoring.AlarmSeverity.Major;
                        break;

                    case AlarmLevels.NoAlarm:
                        this.Severity = DeviceInfo.Monitoring.AlarmSeverity.Unknown;
                        break;

                    case AlarmLevels.Restore:
                        this.Severity = DeviceInfo.Monitoring.AlarmSeverity.Restore;
                        break;
                }
            }
        }
        #endregion

        #region Methods --------------------------------------------------------------------
        /// <summary>
        /// Convert the device mode as defined in the test plan to an instrument monitoring type
        /// </summary>
        /// <param name="mode">Device mode to convert to a monitoring type</param>
        /// <returns>The monitoring type corresponding to the device mode</returns>
        public static MonitoringTypes MonitoringTypeFromDeviceMode(eAT2000Modes mode)
        {
            // Every mode other than these four gives Unknown.
            MonitoringTypes retVal = MonitoringTypes.Unknown;

            switch (mode)
            {
                case eAT2000Modes.Monitoring:
                case eAT2000Modes.IngressMonitoring_RESERVED:
                    retVal = MonitoringTypes.Ingress;
                    break;

                case eAT2000Modes.CATV_Monitoring:
                    retVal = MonitoringTypes.Analog;
                    break;

                case eAT2000Modes.QAM_Monitoring:
                    retVal = MonitoringTypes.Digital;
                    break;
            }

            return retVal;
        }


        /// <summary>
        /// Convert the monitoring type to the appropriate test setup mode
        /// </summary>
        /// <param name="type">mode to convert to a device mode</param>
        /// <returns>The device mode corresponding to the monitoring type</returns>
        public static eAT2000Modes DeviceModeFromMonitoringType(MonitoringTypes type)
        {
            // Ingress always maps to Monitoring, never to IngressMonitoring_RESERVED. Unknown and
            // any unlisted type give eAT2000Modes.Unknown.
            eAT2000Modes retVal = eAT2000Modes.Unknown;

            switch (type)
            {
                case MonitoringTypes.Analog:
                    retVal = eAT2000Modes.CATV_Monitoring;
                    break;

                case MonitoringTypes.Digital:
                    retVal = eAT2000Modes.QAM_Monitoring;
                    break;

                case MonitoringTypes.Ingress:
                    retVal = eAT2000Modes.Monitoring;
                    break;
            }

            return retVal;
        }


        /// <summary>
        /// Override of the ToString method.  Provides a string of minimal information
        /// contained by the alarm, decent troubleshooting tool.
        /// </summary>
        public override string ToString()
        {
            // The string relies on AlarmLevel, so it throws for any severity that AlarmLevel
            // cannot map.
            return AlarmLevel + " " + MonitoringType.ToString() + " alarm at " + AlarmTime.ToString();
        }


        /// <summary>
        /// Populate the alarm from the block.  Parent 1 block.
        /// </summary>
        /// <param name="sourceBlock">Input data</param>
        protected override void ReadFromBlock(Block sourceBlock)
        {
            // This binds to this class's static check, so a complementary type-4 block exists
            // before it is read below.
            if (IsBlockCompatible(sourceBlock))
            {
                base.ReadFromBlock(sourceBlock);

                Block AT200Block = sourceBlock.ComplementaryBlock;

                // The byte is cast with no range check, so an undefined value is kept as a number.
                MonitoringType = (MonitoringTypes)AT200Block.GetByte(4);
                // The bool occupies one byte at 5, which puts StepNumber at 6 and
                // ExternalTemperature at 8.
                mCalibrationStatus = AT200Block.GetBool(5);
                mStepNumber = AT200Block.GetUInt16(6);
                mExternalTemperature = AT200Block.GetInt16(8);
            }
        }
        

        /// <summary>
        /// see if we're able to create a monitoring alarm out of the block
        /// </summary>
        /// <param name="sourceBlock">input block data</param>
        /// <returns>True if we're able to create an alarm with an AT2X00MonitoringAlarm 
        /// class; block data stream format compatible.</returns>
        internal static new bool IsBlockCompatible(Block sourceBlock)
        {
            bool retVal = false;

            // The base check runs first, so the complementary block is examined only for type-2
            // blocks.
            if (DeviceInfo.Monitoring.Alarm.IsBlockCompatible(sourceBlock))
            {
                if ((sourceBlock.ComplementaryBlock != null) && 
                    (sourceBlock.ComplementaryBlock.Type == 4))
                {
                    retVal = true;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Write an alarm to the given stream using the block format of DataArchive version 2.5,
        /// which is the required reading format for the AT2000 family of spectrum analyzers.
        /// Virtual, may be over-ridden in derived classes to accomodate additional alarm details.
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
        /// </summary>
        public override void WriteToStream(Stream stream)
        {
            // The type-2 block is written first and the type-4 block follows it. This mirrors the
            // nesting that ReadFromBlock expects.
            base.WriteToStream(stream);

            DrarorenFileWriter writer = new DrarorenFileWriter(stream);

            // The length 6 equals 1 (MonitoringType) + 1 (CalibrationStatus) + 2 (StepNumber) + 2
            // (ExternalTemperature).
            writer.WriteBlockHeader(4, 6);

            writer.WriteByte((byte)MonitoringType);
            writer.WriteBool(CalibrationStatus);
            writer.WriteUShort(StepNumber);
            writer.WriteShort(ExternalTemperature);
        }
        #endregion
    }
}
