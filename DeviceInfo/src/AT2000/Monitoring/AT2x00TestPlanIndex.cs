using System;

namespace DeviceInfo.AT2000.Monitoring
{
    /// <summary>
    /// This structure uniquely identifies a test plan.  Used throughout any code
    /// which deals with test plan identification, monitoring, etc.
    /// </summary>
    public struct AT2x00TestPlanIndex
    {
        /// <summary>
        /// The device mode as it was in the AT2000 test plan header.  
        /// Used to determine the MonitoringType property.
        /// </summary>
        public eAT2000Modes Mode;

        /// <summary>
        /// The serial number assigned to this test-plan/monitoring checklist
        /// </summary>
        public uint TestPlanNumber;

        /// <summary>
        /// The 4-digit version number of the test-plan/monitoring schedule
        /// </summary>
        public uint TestPlanVersion;

        /// <summary>
        /// The serial number of the AT2000 device to which this test plan applies.
        /// </summary>
        public uint SystemSerialNumber;

        /// <summary>
        /// The calculated CRC32 for the test plan data section
        /// </summary>
        public uint TestPlanCRC32;

        /// <summary>
        /// The exact length in bytes of the test plan data section
        /// </summary>
        public uint TestPlanLength; 

        /// <summary>
        /// This is derived from Mode on every read rather than stored, so it always follows the
        /// current Mode.
        /// </summary>
        public MonitoringTypes MonitoringType
        {
            get { return AT2X00MonitoringAlarm.MonitoringTypeFromDeviceMode(Mode); }
        }

        public override int GetHashCode()
        {
            // The sum wraps silently on overflow. Mode is left out so that a Monitoring index and
            // an IngressMonitoring_RESERVED index, which Equals treats as equal, also get the same
            // hash.
            return (int)TestPlanNumber + (int)TestPlanVersion + (int)SystemSerialNumber + 
                   (int)TestPlanCRC32 + (int)TestPlanLength;
        }


        public override bool Equals(object obj)
        {
            bool retVal = false;

            if (obj is AT2x00TestPlanIndex)
            {
                AT2x00TestPlanIndex Other = (AT2x00TestPlanIndex)obj;

                // All five numeric fields must match exactly before the modes are compared at all.
                if ((this.TestPlanNumber == Other.TestPlanNumber) &&
                    (this.TestPlanVersion == Other.TestPlanVersion) &&
                    (this.SystemSerialNumber == Other.SystemSerialNumber) &&
                    (this.TestPlanCRC32 == Other.TestPlanCRC32) &&
                    (this.TestPlanLength == Other.TestPlanLength))
                {
                    // the mode in the test plan header is either Monitoring or Ingress Monitoring
                    // which are synonymous
                    if (this.Mode == Other.Mode)
                    {
                        retVal = true;
                    }
                    else if ((this.Mode == eAT2000Modes.IngressMonitoring_RESERVED) || (this.Mode == eAT2000Modes.Monitoring))
                    {
                        // one or the other but not both proved false above
                        if ((Other.Mode == eAT2000Modes.IngressMonitoring_RESERVED) || (Other.Mode == eAT2000Modes.Monitoring))
                        {
                            retVal = true;
                        }
                    }
                }
            }

            return retVal;

        }


        /// <summary>
        /// Value comparison through Equals. As a struct, neither side can be null.
        /// </summary>
        public static bool operator ==(AT2x00TestPlanIndex First, AT2x00TestPlanIndex Second)
        {
            return First.Equals(Second);
        }


        public static bool operator !=(AT2x00TestPlanIndex First, AT2x00TestPlanIndex Second)
        {
            return !First.Equals(Second);
        }
    }
}
