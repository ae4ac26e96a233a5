#region using directives

using SystemEditor.MidaNor.Serialize;

#endregion

namespace SystemEditor.MidaNor.GUI_Views
{
    #region enum ModulationType
    // 1	16QAM
    // 2	32QAM
    // 3	64QAM
    // 4	128QAM
    // 5	256QAM
    // 100	QPSK
    // 101	OddQAM16
    // 102	OddQAM32
    // 103	FSK
    // 104	BPSK
    // 105	CW
    // 106	VSB_AM_TV
    // 107	FM
    // 108	CDMA
    // 200	NTSC_M_TV
    // 201	PAL_B_TV
    // 202	PAL_G_TV
    // 203	PAL_I_TV
    // 204	PAL_M_TV
    // 205	PAL_N_TV
    // 206	SECAM_B_TV
    // 207	SECAM_G_TV
    // 208	SECAM_K_TV
    public enum ModulationType
    {
        /// <summary>
        /// The numeric values must match the codes listed above. AnalogChannelBlock.Read maps
        /// stored codes 100 to 108 down to 1 to 9, so the analog Modulation value does not line up
        /// with these members one-for-one.
        /// </summary>
        UNKNOWN, //0
        QAM16,   //1
        QAM32,   //2
        QAM64,   //3
        QAM128,  //4
        QAM256,  //5
        QPSK = 100,
        O_QAM16,
        O_QAM32,
        FSK,//103
        BPSK,//104
        CW,//105
        VSB_AM, //106
        FM,//107
        CDMA,//108
        NTSC_M = 200,
        PAL_B,
        PAL_GH,
        PAL_I,
        PAL_M,
        PAL_N,
        SECAM_B,
        SECAM_GH,
        SECAM_KL
    }
    #endregion // enum ModulationType
}
