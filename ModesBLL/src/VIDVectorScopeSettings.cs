/*
 * Presents a vectorscope task's settings in a property grid. Attenuation, frequency, channel,
 * field, line and filter are read-only views of the task's VIDSettings. Gain and Rotation are
 * editable: each edit is pushed first into the task's trace converter, and the value the converter
 * then holds is written back into the settings. HookToControl remembers the grid control so that
 * Refresh can repaint it; Refresh does nothing before a control is hooked. Category, CategoryOrder
 * and Order attributes put the General group ahead of Gain - Phase.
 */
using System;
using System.ComponentModel;
using ObroTo.Attributes;
using ObroTo;
using System.Windows.Forms;

namespace ModesBLL
{
    public class VIDVectorScopeSettings : IPropertiesBLL
    {
        /// <summary>
        /// The owning task. Settings are read through it, and its trace converter is updated
        /// directly when gain or rotation changes.
        /// </summary>
        private VIDVectorScopeBLL mBll;
        /// <summary>
        /// Null until HookToControl is called.
        /// </summary>
        private Control mParent;

        public VIDVectorScopeSettings(VIDVectorScopeBLL bll)
        {
            mBll = bll;
        }

        #region IPropertiesBLL Members

        void IPropertiesBLL.Refresh()
        {
            if (mParent != null)
                mParent.Refresh();
        }

        void IPropertiesBLL.HookToControl(System.Windows.Forms.Control parent)
        {
            mParent = parent;
        }

        bool IPropertiesBLL.ShouldBeShown
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// The cast runs on every access, so the task's settings object must be a VIDSettings or an
        /// InvalidCastException is thrown.
        /// </summary>
        private AvDataFormats.VIDSettings Settings { get { return (AvDataFormats.VIDSettings)mBll.Settings; } }

        #region Signal Information


        /// <summary>
        /// This sits in the General category at Order 0, so it is listed first in that group.
        /// </summary>
        [Category("General"),
            CategoryOrder(0),
            Order(0),
            Description(""),
            Units(ObroTo.Units.DefaultUnits.dB)]
        public short Attenuator { get { return Settings.Attenuation; } }

        #endregion

        #region General

        /// <summary>
        /// The Units attribute says MHz and the getter divides by one million, so a stored
        /// 471,250,000 is shown as 471.25.
        /// </summary>
        [Category("General"),
            CategoryOrder(0),
            Order(1),
            Caption("Frequency"),
            Description(""),
            Units(ObroTo.Units.DefaultUnits.MHz)]
        public double CenterFrequency { get { return Settings.CenterFrequency / 1000000.0; } }

        [Category("General"),
            CategoryOrder(0),
            Order(2),
            Description("")]
        public string Channel { get { return Settings.ChannelName; } }

        [Category("General"),
            CategoryOrder(0),
            Order(3),
            Caption("Field Number"),
            Description("")]
        public int FieldNumber { get { return Settings.FieldNumber; } }

        [Category("General"),
            CategoryOrder(0),
            Order(4),
            Caption("Line Number"),
            Description("")]
        public int LineNumber { get { return Settings.LineNumber; } }

        /// <summary>
        /// The filter enum's integer value indexes FilterLookup, so a value of 2 shows the third
        /// entry; every enum value must fall within the lookup's range.
        /// </summary>
        [Category("General"),
            CategoryOrder(0),
            Order(5),
            Caption("Filter Type"),
            Description("")]
        public string FilterType { get { return Settings.FilterLookup[(int)Settings.FilterType]; } }

        #endregion

        #region Gain - Phase

        [Category("Gain - Phase"),
            CategoryOrder(1),
            Order(6),
            Format("0.00"),
            Description("")]
        public double Gain
        {
            get
            {
                return (float)Settings.VectorGain;
            }
            set
            {
                // An unchanged value skips the update, so the converter and settings are only
                // touched on real edits.
                if (Gain != value) {
                    // The trace converter is updated first; the setting keeps the gain it draws
                    // with (the converter limits it).
                    mBll.mTraceConverter.Amplification = (float)value;
                    Settings.VectorGain = mBll.mTraceConverter.Amplification;
                }
            }
        }

        [Category("Gain - Phase"),
            CategoryOrder(1),
            Order(7),
            Format("0.00"),
            Units(ObroTo.Units.DefaultUnits.Degrees),
            Description("")]
        public double Rotation
        {
            get
            {
                return (float)Settings.VectorRotate;
            }
            set
            {
                // As with Gain, the converter is set first, and the setting stores the angle it
                // then holds, read back in degrees; the getter reports that stored value.
                if (Rotation != value) {
                    mBll.mTraceConverter.RotationOffset = new ObroTo.Math.Angle((float)value);
                    Settings.VectorRotate = mBll.mTraceConverter.RotationOffset.Degrees;
                }
            }
        }
        
        #endregion
    }
}
