/*
 * Presents the video waveform measurement results as read-only properties for a property grid,
 * reading each value from the wrapped waveform BLL's VIDSettings at the moment it is requested.
 * The attributes set each value's category, its group and row order, caption, units and display
 * format. Every category has an Active flag property, and each value getter checks MeasureActive
 * and its group's flag before returning a value, clamping some results. The class keeps no state
 * other than the BLL reference and has no setters, so nothing here needs to be called in any
 * order.
 */
using System;
using System.ComponentModel;
using ObroTo.Attributes;
using ObroTo;
using System.Windows.Forms;
using AvDataFormats;
using ObroTo.Exceptions;

namespace ModesBLL
{
    /// <summary>
    /// Read-only property panel over the video waveform settings. Each measured value is available
    /// only when the general "Measured" flag and its own group's "Active" flag are both set;
    /// otherwise the getter throws NotAvailableException.
    /// </summary>
    public class VIDWaveFormMeasures : IPropertiesBLL
    {
        /// <summary>
        /// The only field; if it is null, the error appears only when a property reads settings.
        /// </summary>
        private VIDWaveFormBLL mBll;

        public VIDWaveFormMeasures(VIDWaveFormBLL bll)
        {
            // The BLL is stored as given, with no null check.
            mBll = bll;
        }

        /// <summary>
        /// Cast is resolved on every access, so it always reflects the BLL's current settings
        /// object.
        /// </summary>
        private VIDSettings settings { get { return (VIDSettings)mBll.Settings; } }

        #region Test Signal Properties

        /// <summary>
        /// The enum's integer value is used as an index into TestSignalLookup. This property is not
        /// gated by MeasureActive, so it is always readable.
        /// </summary>
        [Category("General"),
            Order(0),
            CategoryOrder(0),
            Caption("Test Signal"),
            Description("")]
        public string TestSignal { get { return settings.TestSignalLookup[(int)settings.TestSignal]; } }

        #endregion

        #region Chroma Luma (Y/C)

        /// <summary>
        /// CategoryOrder places this group third in the grid, after General (0) and Diff Gain/Phase
        /// (1), even though it is declared first.
        /// </summary>
        [Category("Chroma/Luma (Y/C)"),
            CategoryOrder(2),
            Order(0),
            Caption("Active"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.ActiveInactive),
            Description("")]
        public bool ChromaActive { get { return settings.ChromaActive; } }


        #endregion

        #region Diff Gain/Phase Luma (Y/C)

        /// <summary>
        /// CategoryOrder(1) puts this group right after General, and Order(0) puts this flag above
        /// DiffGain and DiffPhase. Its value gates both of those getters.
        /// </summary>
        [Category("Diff Gain/Phase"),
            CategoryOrder(1),
            Order(0),
            Caption("Active"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.ActiveInactive),
            Description("")]
        public bool DiffGainPhaseActive { get { return settings.DiffGainPhaseActive; } }

        #endregion

        #region Depth Of Modulation

        /// <summary>
        /// This flag gates DepthOfModulation and is shown as the group's first row.
        /// </summary>
        [Category("Depth Of Modulation"),
            CategoryOrder(3),
            Order(0),
            Caption("Active"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.ActiveInactive),
            Description("")]
        public bool DepthOfModulationActive { get { return settings.DepthOfModulationActive; } }

        #endregion

        #region Modulation Linearity

        /// <summary>
        /// This flag gates ModulationLinearity.
        /// </summary>
        [Category("Modulation Linearity"),
            CategoryOrder(4),
            Order(0),
            Caption("Active"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.ActiveInactive),
            Description("")]
        public bool ModulationLinearityActive { get { return settings.ModulationLinearityActive; } }

        #endregion

        #region Signal to Noise

        /// <summary>
        /// This flag gates SignalToNoise.
        /// </summary>
        [Category("Signal to Noise"),
            CategoryOrder(5),
            Order(0),
            Caption("Active"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.ActiveInactive),
            Description("")]
        public bool SignalToNoiseActive { get { return settings.SignalToNoiseActive; } }

        #endregion

        #region General 

        /// <summary>
        /// Gate for every measured value below.
        /// </summary>
        [Category("General"),
            CategoryOrder(0),
            Order(1),
            Caption("Measured"),
            BooleanCustomFormat(ObroTo.Attributes.BooleanCustomFormatAttribute.DefaultBooleanFormats.YesNo),
            Description("")]
        public bool MeasureActive { get { return settings.MeasureActive; } }

        #endregion

        #region Diff Gain/Phase

        /// <summary>
        /// IntRangeValidation declares -20 to 20, but the getter applies only its own upper cap of
        /// 100 and no lower bound.
        /// </summary>
        [Category("Diff Gain/Phase"),
            CategoryOrder(1),
            Order(1),
            Caption("Diff Gain"),
            IntRangeValidation(-20, 20),
            Units(ObroTo.Units.DefaultUnits.Percents),
            Description("")]
        public int DiffGain
        {
            // The value is capped at 100 from above only. A stored 150 shows as 100, and negative
            // values pass through unchanged.
            get
            {
                // The && short-circuits, so the group flag is read only when MeasureActive is
                // true. If either flag is false, the getter throws instead of returning a value.
                if (this.MeasureActive && this.DiffGainPhaseActive)
                    return Math.Min(settings.DiffGain, 100);
                else throw new NotAvailableException();
            }
        }

        /// <summary>
        /// This property shares the DiffGainPhaseActive gate with DiffGain.
        /// </summary>
        [Category("Diff Gain/Phase"),
            CategoryOrder(1),
            Order(2),
            Caption("Diff Phase"),
            IntRangeValidation(-10, 10),
            Units(ObroTo.Units.DefaultUnits.Degrees),
            Description("")]
        public int DiffPhase
        {
            get
            {
                // The value is returned as stored, with no clamping.
                if (this.MeasureActive && this.DiffGainPhaseActive)
                    return settings.DiffPhase;
                else throw new NotAvailableException();
            }
        }

        #endregion

        #region Chroma Luma (Y/C)

        /// <summary>
        /// Order(2) puts Gain below Delay (Order(1)), even though Gain is declared first.
        /// </summary>
        [Category("Chroma/Luma (Y/C)"),
            CategoryOrder(2),
            Order(2),
            Caption("Gain"),
            Units(ObroTo.Units.DefaultUnits.Percents),
            Format("0.0"),
            Description("")]
        public double Gain
        {
            // Clamped to the range -9.9 to 9.9. For example, 12.3 shows as 9.9 and -15 shows as
            // -9.9; the "0.0" format then prints one decimal.
            get
            {
                // Math.Min applies the upper bound first and Math.Max then applies the lower
                // bound. A value already inside the range, such as 3.0, passes through both
                // unchanged.
                if (this.MeasureActive && this.ChromaActive)
                    return Math.Max(Math.Min(settings.Gain, 9.9), -9.9);
                else throw new NotAvailableException();
            }
        }

        /// <summary>
        /// The unit is given as the literal string "ns" rather than a DefaultUnits member.
        /// </summary>
        [Category("Chroma/Luma (Y/C)"),
            CategoryOrder(2),
            Order(1),
            Caption("Delay"),
            IntRangeValidation(-170, 170),
            Units("ns"),
            Description("")]

        public int Delay
        {
            // Returned as stored, with no clamping.
            get
            {
                // This property uses the same ChromaActive gate as Gain.
                if (this.MeasureActive && this.ChromaActive)
                    return settings.Delay;
                else throw new NotAvailableException();
            }
        }


        #endregion

        #region Depth Of Modulation

        /// <summary>
        /// Order(1) puts this value directly under the group's Active flag.
        /// </summary>
        [Category("Depth Of Modulation"),
            CategoryOrder(3),
            Order(1),
            Caption("Value"),
            Units(ObroTo.Units.DefaultUnits.Percents),
            Description("")]
        public int DepthOfModulation
        {
            get
            {
                // The value is returned as stored, with no clamping.
                if (this.MeasureActive && this.DepthOfModulationActive)
                    return settings.DepthOfModulation;
                else throw new NotAvailableException();
            }
        }

        #endregion

        #region Modulation Linearity

        [Category("Modulation Linearity"),
            CategoryOrder(4),
            Order(1),
            Caption("Value"),
            Units("IRE"),
            Description("")]
        public int ModulationLinearity
        {
            // Capped at 140 IRE from above only.
            get
            {
                // For example, a stored 150 shows as 140, while 60 or a negative value is returned
                // unchanged.
                if (this.MeasureActive && this.ModulationLinearityActive)
                    return Math.Min(settings.ModulationLinearity, 140);
                else throw new NotAvailableException();
            }
        }

        #endregion

        #region Signal to Noise

        /// <summary>
        /// The unit is dB, through DefaultUnits, unlike the string units used by Delay and
        /// ModulationLinearity.
        /// </summary>
        [Category("Signal to Noise"),
            CategoryOrder(5),
            Order(1),
            Caption("Value"),
            Units(ObroTo.Units.DefaultUnits.dB),
            Description("")]
        public int SignalToNoise
        {
            // Capped at 99 dB from above only, so the two-digit display always holds.
            get
            {
                // For example, a stored 120 shows as 99, while 45 is returned unchanged.
                if (this.MeasureActive && this.SignalToNoiseActive)
                    return Math.Min(settings.SignalToNoise, 99);
                else throw new NotAvailableException();
            }
        }

        #endregion

        #region IPropertiesBLL Members

        /// <summary>
        /// This panel keeps no control, so HookToControl and Refresh do nothing.
        /// </summary>
        void IPropertiesBLL.HookToControl(System.Windows.Forms.Control parent)
        {
        }

        bool IPropertiesBLL.ShouldBeShown
        {
            get
            {
                // The getter returns true unconditionally, so this panel never asks to be hidden.
                return true;
            }
        }

        #region IPropertiesBLL Members


        /// <summary>
        /// Because no control is kept, there is nothing to repaint.
        /// </summary>
        void IPropertiesBLL.Refresh()
        {
        }

        #endregion

        #endregion
    }
}
