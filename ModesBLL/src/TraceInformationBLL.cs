/*
 * Exposes one recorded trace's descriptive data as read-only properties for property grids and
 * reports. Every getter reads through to the wrapped ITraceInfo at access time. Order, Caption,
 * Units and Format attributes decide the display order, labels and text formatting, which is what
 * ReportingDataset reads when it turns this object into a table. The IPropertiesBLL hooks do
 * nothing, and ShouldBeShown is always true, so this information is always marked for display.
 */
using System;
using System.ComponentModel;
using AvSettings;
using System.IO;
using ObroTo.Attributes;
using ObroTo;
using System.Windows.Forms;

namespace ModesBLL
{
    public class TraceInformationBLL : IPropertiesBLL
    {
        /// <summary>
        /// The trace information being shown. It must not be null, since every getter dereferences
        /// it.
        /// </summary>
        private ITraceInfo mInfo;

        public TraceInformationBLL(ITraceInfo traceInfo)
        {
            mInfo = traceInfo;
        }

        #region ITraceInfo

        [Order(1),
        Caption("Trace Identifier"),
        Description("")]
        public string Identifier { get { return mInfo.Identifier; } }

        [Order(2),
        Caption("Comment"),
        Description("")]
        public string Comment { get { return mInfo.Comment; } }

        /// <summary>
        /// The Format attribute affects only how the time is rendered as text for reports; the
        /// getter returns the DateTime unchanged.
        /// </summary>
        [Order(3),
        Caption("Acquisition time"),
        Description(""),
        Format(ObroTo.Attributes.FormatAttribute.DefaultFormats.FullDateTime)]        
        public DateTime AcquisitionTime { get { return mInfo.Time; } }

        /// <summary>
        /// Only the last path segment is shown, so a stored "data\run1.trc" appears as "run1.trc".
        /// </summary>
        [Order(5),
        Caption("File name"),
        Description("")]
        public string FileName { get { return Path.GetFileName( mInfo.FileName ); } }

        [Order(6),
        Caption("Mode name"),
        Description("")]
        public string ModeName { get { return mInfo.ModeName; } }

        /// <summary>
        /// The Celsius unit is a display annotation; the integer from the trace is passed through
        /// unchanged.
        /// </summary>
        [Order(7),
        Caption("Ext. temp."),
        Units(ObroTo.Units.DefaultUnits.Celsius),
        Description("")]
        public int ExternalTemperature { get { return mInfo.ExternalTemperature; } }

        [Order(8),
        Caption("User"),
        Description("")]
        public string UserName { get { return mInfo.UserName; } }

        [Order(9),
        Caption("Company"),
        Description("")]
        public string CompanyName { get { return mInfo.CompanyName; } }

        [Order(10),
        Caption("Serial number"),
        Description("")]
        public string SerialNumber { get { return mInfo.SerialNumber; } }

        [Order(11),
        Caption("Firmware version"),
        Description("")]
        public string FirmwareVersion { get { return mInfo.FirmwareVersion; } }

        [Order(12),
        Caption("Calibration date"),
        Description(""),
        Format(FormatAttribute.DefaultFormats.FullDateTime)]
        public DateTime CalibrationDate { get { return mInfo.CalibrationDate; } }

        #endregion



        #region IPropertiesBLL Members

        /// <summary>
        /// No control is stored, and Refresh below does nothing either; values are read from the
        /// trace on every access.
        /// </summary>
        void IPropertiesBLL.HookToControl(Control parent)
        {
        }

        void IPropertiesBLL.Refresh()
        {
        }

        /// <summary>
        /// Always true, so the Show column ReportingDataset adds for this table is always set.
        /// </summary>
        bool IPropertiesBLL.ShouldBeShown
        {
            get
            {
                return true;
            }
        }

        #endregion
    }
}
