using System;

namespace DeviceInfo.AT2000
{
    /// <summary>
    /// This class provides simple methods for operating on the eAT2000Modes enumeration.
    /// </summary>
    public class AT2000Modes
    {
        /// <summary>
        /// Is the specified mode a monitoring mode?
        /// </summary>
        /// <param name="mode">Mode to test</param>
        /// <returns>True if the mode is a monitoring mode</returns>
        public static bool IsModeMonitoring(eAT2000Modes mode)
        {
            // Only these four modes count as monitoring modes. Every other value returns false,
            // including numbers with no defined member.
            bool returnFlag = false;

            switch(mode)
            {
                case eAT2000Modes.Monitoring:
                case eAT2000Modes.IngressMonitoring_RESERVED:
                case eAT2000Modes.QAM_Monitoring:
                case eAT2000Modes.CATV_Monitoring:
                    returnFlag = true;
                    break;

                default:
                    break;
            }

            return returnFlag;
        }
   

        /// <summary>
        /// This method converts the mode into the human readable value as displayed
        /// on the analyzer.  Modes without such a value are returned as their enumeration name.
        /// </summary>
        /// <param name="mode">Mode to convert</param>
        /// <returns>String of the corresponding mode</returns>
        public static string ModeNameToString(eAT2000Modes mode)
        {
            // This delegates to the menu lookup, so callers get the analyzer's own wording, or the
            // member name for modes the lookup does not list.
            return GetModeNameAsATMenu(mode);
        }


        /// <summary>
        /// Implementation of method to convert a particular mode number to a friendly name 
        /// without the use of an enumeration
        /// </summary>
        public static string ModeNameFromModeNumber(int ModeNumber)
        {
            // ISA is the result when the conversion below throws.
            eAT2000Modes EnumeratedMode = eAT2000Modes.ISA;

            try
            {
                // Only one byte is kept. In an unchecked build 258 becomes 2; in a checked build a
                // number outside 0..255 throws and the mode stays ISA.
                EnumeratedMode = (eAT2000Modes)(byte)ModeNumber;
            }
            catch (Exception)
            {
            }

            return GetModeNameAsATMenu(EnumeratedMode);
        }


        /// <summary>
        ///  Lookup the mode name (all 20 chars) as found in the AT 2000s user interface
        ///  so that they can be displayed in the client software and so our conversion
        ///  can follow the same logic as the rest of the AT2000 firmware
        /// </summary>
        /// <param name="mode">The mode to convert for display</param>
        /// <returns>The text associated with this mode as displayed on the analyzer</returns>
        public static string GetModeNameAsATMenu(eAT2000Modes mode)
        {
            // Monitoring and IngressMonitoring_RESERVED share one menu name, matching their
            // treatment as the same mode elsewhere.
            switch (mode)
            {
                case eAT2000Modes.ISA:
                    return "Spectrum Analyser";
                case eAT2000Modes.SS:
                    return "System Sweep";
                case eAT2000Modes.DCP:
                    return "Digital Channel Power";
                case eAT2000Modes.SM1:
                    return "Frequency Counter";
                case eAT2000Modes.SM2:
                    return "TV Channel";
                case eAT2000Modes.SM6:
                    return "Multi-Carrier";
                case eAT2000Modes.SMn:
                    return "Auto Test";
                case eAT2000Modes.NI:
                    return "Noise and Interference";
                case eAT2000Modes.FR:
                    return "In-Channel Frequency";
                case eAT2000Modes.DM:
                    return "Depth of Modulation";
                case eAT2000Modes.Monitoring:
                case eAT2000Modes.IngressMonitoring_RESERVED:
                    return "Ingress Monitoring";
                case eAT2000Modes.TDMA:
                    return "Time Domain";
                case eAT2000Modes.QAM_Monitoring:
                    return "Digital Monitoring";
                case eAT2000Modes.CATV_Monitoring:
                    return "Analog Monitoring";
                case eAT2000Modes.QAM:
                    return "QAM";
                case eAT2000Modes.RSA:
                    return "Return Spectrum Analyzer";
                case eAT2000Modes.FCSW:
                    return "Forward Calan Sweep";
                case eAT2000Modes.RCSW:
                    return "Return Calan Sweep";
                case eAT2000Modes.TKG:
                    return "Tracking Generator"; 
                case eAT2000Modes.CM:
                    return "Cable Modem";
                case eAT2000Modes.VOIP:
                    return "Voice over IP";
                case eAT2000Modes.RSAR:
                    return "Return SA from RealView";
                case eAT2000Modes.OPM:
                    return "Optical Power Meter";
            }
            // Any value not listed above falls through to here. That gives the member name, or
            // just the decimal number when no member has that value.
            return mode.ToString();
        }
    }
}
