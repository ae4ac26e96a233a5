/*
 * Plain struct of public fields holding one row of settings; as a value type, each assignment or
 * list read gives a separate copy, so editing that copy leaves the stored row unchanged.
 */
namespace SystemEditor
{
    public struct VesionRow
    {
        public bool isActive;
        public string channelNumber;
        public string channelName;
        public string modulation;
        public string videoFreq;
        public string auido1Freq;
        public string audio2Freq;
        public bool isScramble;

        /// <summary>
        /// Frequencies, rates and modes are kept as text, so this type does no parsing or range
        /// checks on them.
        /// </summary>
        public string centerFreq;
        public string symbolRate;
        public bool isInvertedSpectrum;
        public string FEC_Mode;

        public bool isTilt;
        public bool isInstChk;
        public bool isAdvancedDigital;
        public bool isExpert;
        public string user;
    }
}
