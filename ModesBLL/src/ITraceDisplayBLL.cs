using System;
using QuareLix;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ModesBLL
{
    /// <summary>
    /// Delegate for printer configuration retrieval, called before printing or preview.
    /// </summary>
    public delegate System.Drawing.Printing.PrinterSettings PrinterConfigurationHandler(System.Drawing.Printing.PrinterSettings sourceSettings);

    /// <summary>
    /// Interface for BLL used as presentor of traces.
    /// </summary>
    public interface ITraceDisplayBLL : IPropertiesBLL, ICursorHolder, System.IDisposable
    {
        /// <summary>
        /// Gets the mode identifier for the hooked task.
        /// </summary>
        ModeIdentifiers Mode { get; }

        /// <summary>
        /// Returns true if the controlled task has reports information, and printing/saving is possible.
        /// </summary>
        bool ReportingAvailable { get; }

        /// <summary>
        /// Print the current hooked content on the default printer.
        /// </summary>
        void Print ();

        /// <summary>
        /// Called before printing or preview to get the printer settings to use.
        /// </summary>
        PrinterConfigurationHandler PrintConfigHandler { get; set; }

        /// <summary>
        /// Opens the printer configuration on the default printer.
        /// </summary>
        void PrintSetup();

        /// <summary>
        /// Opens the preview on the specified print preview host
        /// </summary>
        void PrintPreview(IPrintPreviewHost previewHost);

        /// <summary>
        /// Export the reports information as a stream in the specified format
        /// </summary>
        Stream ExportToStream(ExportFormat format);

        /// <summary>
        /// Export the reports information to the specified file.
        /// </summary>
        void ExportToFile(ExportFormat format, String fileName);

        /// <summary>
        /// Gets or sets the display rectangle.
        /// </summary>
        Rectangle DisplayRectangle { get; set; }

        /// <summary>
        /// Copy the trace to the clipboard as a picture.
        /// </summary>
        void CopyToClipboard();

        /// <summary>
        /// Returns the PropertiesBLL for the current hooked trace information
        /// </summary>
        IPropertiesBLL GetTraceInformationBLL();

        /// <summary>
        /// Returns the PropertiesBLL for the Trace settings hooked to the task.
        /// </summary>
        IPropertiesBLL GetSettingsBLL();

        /// <summary>
        /// Returns the PropertiesBLL for the Trace Markers' sum up hooked to the task.
        /// </summary>
        IPropertiesBLL GetMarkerValueBLL();
        
        /// <summary>
        /// Return the PropertiesBLL of the hooked task measurements sum up.
        /// </summary>
        IPropertiesBLL GetMeasuresBLL();

        /// <summary>
        /// Hooks the display to the specified drawing surface.
        /// </summary>
        void HookToDrawingSurface(Image surface, bool IsPrinterSurface);
    }
}
