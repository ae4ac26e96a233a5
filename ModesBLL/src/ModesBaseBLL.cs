/*
 * Provides the shared base for one display mode: it hosts a windowless control tree inside a
 * Windows Forms control or over an off-screen image, and it also builds, exports, prints and
 * previews a Crystal Reports document for that mode. The constructor stores the settings, builds
 * the trace information BLL, sizes the container and then calls the subclass hooks
 * InitializeSettings and InitializeComponents before wiring the container's invalidation events.
 * HookToControl connects the container to a parent control, either as a child of a QuareLix
 * BaseControl or by forwarding the parent's mouse, paint and size events. Reporting loads the
 * report file lazily and fills it with a dataset made from the property BLLs and an image drawn by
 * a separate BLL that the factory creates. The export, clipboard, print and preview paths all
 * share that one filled report object, and printer settings are static, so every mode uses the
 * same ones.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using QuareLix;
using QuareLix.WindowlessControls;
using AvSettings;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms;
using System.Data;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.Shared;

namespace ModesBLL
{
    /// <summary>
    /// Subclasses supply the mode identity, report file name, report image size and the two
    /// initialization hooks. The interface members are implemented explicitly and forward to
    /// protected virtual methods, so an override in a subclass also takes effect when callers go
    /// through ITraceDisplayBLL.
    /// </summary>
    public abstract class ModesBaseBLL
        : ITraceDisplayBLL,
        IPropertiesBLL,
        ICursorHolder, 
        IDisposable
    {
        //--
        private IBaseSettings mModeSettings; //The settings BLL
        //--
        protected WindowlessControl mContainer = new Background();
        /// <summary>
        /// Stays null until HookToControl runs, and every use checks for null first, so an instance
        /// that only draws onto an image still works.
        /// </summary>
        protected Control mParentControl;
        /// <summary>
        /// Its BoundsF is set once in the constructor from the trace limits in the settings.
        /// </summary>
        internal UnitsConversion.UnitsPixelConverter UnitsConverter = new UnitsConversion.UnitsPixelConverter();
        /// <summary>
        /// Also used as the target rectangle when Refresh redraws the container onto the hooked
        /// drawing surface.
        /// </summary>
        private Rectangle mDisplayRectangle; //The rectangle that defines our display rectangle.
        /// <summary>
        /// Owned by this instance: HookToDrawingSurface disposes the image it replaces, and Dispose
        /// releases the current one.
        /// </summary>
        private Image mDrawingSurface; //The DIB whiich was hooked to this BLL
        /// <summary>
        /// Created on the first PrintPreview and reused by every later preview.
        /// </summary>
        private CrystalReportViewer mReportViewer; //The reperesanting viewer BLL (also a CR viewer)
        //--
        private TraceInformationBLL mTraceInfo; //The BLL for the trace information properties.
        /// <summary>
        /// Loaded on first use through the ReportDocument property and replaced by each successful
        /// LoadReport.
        /// </summary>
        private ReportDocument mReportDocument; //The report document BLL
        /// <summary>
        /// Called by PrintSetup to edit the printer settings, and handed on to the temporary BLL
        /// that GetLayoutImage creates.
        /// </summary>
        private PrinterConfigurationHandler mPrintConfigHandler; //The handler for printer configuration
        /// <summary>
        /// Static, so the printer chosen in one mode also applies when any other mode prints.
        /// </summary>
        private static PrinterSettings mGlobalPrinterSettings = new PrinterSettings(); //The printer settings we should use when printing
        /// <summary>
        /// Static, so it counts the Paint events handled by all instances together.
        /// </summary>
        private static uint sCount = 0;
        //-+-+-+-+-+-+-+-+-+
        public ModesBaseBLL(IBaseSettings s, Rectangle InitialWindowRectangle)
        {
            // Goes through the property, so SettingsChanged fires here, but no outside handler can
            // be attached yet; an override of OnSettingsChanged runs before the subclass
            // constructor body.
            Settings = s;
            // Reads from Settings at once, so a null settings object fails here.
            mTraceInfo = new TraceInformationBLL(Settings.TraceInfo);
            // Sizes the container; no parent control exists yet, so the invalidation inside the
            // setter has nothing to act on.
            DisplayRectangle = InitialWindowRectangle;
            UnitsConverter.BoundsF = Settings.GetTraceLimitsRectangle();
            // Both hooks are virtual calls made from the base constructor. Subclass field
            // initializers have already run at this point, but the subclass constructor body has
            // not.
            InitializeSettings();
            InitializeComponents();
            // The handlers are attached only after the subclass has built its components, so
            // invalidations raised during InitializeComponents are not forwarded to a parent.
            mContainer.Invalidated += new InvalidateRegionEventHandler(mContainer_Invalidated);
            mContainer.UpdateNow += new EventHandler(mContainer_UpdateNow);
            mContainer.CursorHolder = this; //All children will be able to see our Cursor.
            // A parameterless Region covers the whole plane, so the entire parent would be
            // invalidated; passing true also asks for an immediate repaint.
            PerformInvalidate(new Region(), true);
        }
        //---
        #region - Settings Changed -
        /// <summary>
        /// Occurs when the settings for this mode have changed.
        /// </summary>
        public event EventHandler SettingsChanged;
        #endregion
        //-+-+-+-+-+-+-+-+-+
        #region - Display Rectangle -
        /// <summary>
        /// Gets or sets the rectangle that defines our display rectangle.
        /// </summary>
        /// <value>The display rectangle.</value>
        public Rectangle DisplayRectangle
        {
            get
            {
                return mDisplayRectangle;
            }
            // Keeps the stored rectangle and the container bounds the same, then invalidates the
            // whole parent and repaints it at once.
            set
            {
                mDisplayRectangle = value;
                mContainer.Bounds = value;
                PerformInvalidate(new Region(), true);
            }
        }
        #endregion
        #region - Settings -
        /// <summary>
        /// Gets or sets the settings BLL for this mode.
        /// </summary>
        /// <value>The settings.</value>
        public IBaseSettings Settings
        {
            get
            {
                return mModeSettings;
            }
            set
            {
                // The comparison is by reference, so assigning the same settings object again
                // raises nothing. Only the field and the event change here: the trace information
                // BLL and the converter bounds set up in the constructor keep their earlier
                // values.
                if (Settings != value)
                {
                    mModeSettings = value;
                    OnSettingsChanged(EventArgs.Empty);
                }
            }
        }
        #endregion
        #region - SettingsChanged Event -
        /// <summary>
        /// Because the Settings setter runs inside the base constructor, an override can be called
        /// before its subclass has finished constructing.
        /// </summary>
        protected virtual void OnSettingsChanged(EventArgs e)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, e);
        }
        #endregion
        #region - ReportingAvailable Property -
        /// <summary>
        /// Gets a value indicating whether reporting is available on this mode.
        /// </summary>
        /// <value><c>true</c> if reporting is available; otherwise, <c>false</c>.</value>
        protected bool ReportingAvailable
        {
            get
            {
                // A report that is already loaded is enough; otherwise the report file must exist
                // in the application's startup folder. This only checks that the file exists, not
                // that it loads.
                bool rValue = (mReportDocument != null);
                if (!rValue)
                    rValue = File.Exists(Path.Combine(Application.StartupPath, ReportFileName));
                return rValue;
            }
        }
        #endregion
        #region - LoadReport -
        /// <summary>
        /// Loads the specified report file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        public bool LoadReport(string fileName)
        {
            // The new report is loaded before the old one is disposed, so a failed load keeps the
            // previous report. On failure the message is shown and false is returned.
            bool rValue = true;
            try
            {
                ReportDocument newReport = new ReportDocument();
                newReport.Load(fileName);
                if (mReportDocument != null)
                {
                    mReportDocument.Dispose();
                    mReportDocument = null;
                }
                mReportDocument = newReport;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                rValue = false;
            }
            return rValue;
        }
        #endregion
        #region - ReportDocument -
        /// <summary>
        /// Gets the report document BLL
        /// </summary>
        /// <value>The report document.</value>
        protected ReportDocument ReportDocument
        {
            get
            {
                // Loading happens on first access. If the load fails the field stays null and the
                // next access tries again, so callers must still check the result for null.
                if ((mReportDocument == null) && (ReportingAvailable))
                    LoadReport(Path.Combine(Application.StartupPath, ReportFileName));
                return mReportDocument;
            }
        }
        #endregion
        #region - GetFilledReport -
        /// <summary>
        /// Gets the filled report.
        /// </summary>
        /// <param name="blackAndWhite">if set to <c>true</c> [black and white].</param>
        /// <returns></returns>
        protected virtual ReportDocument GetFilledReport(bool blackAndWhite)
        {
            // Returns the one cached report object, not a copy, so every fill changes what a
            // preview that is already showing it displays. The result is null when no report is
            // available.
            ReportDocument theReport = null;
            if (ReportingAvailable && ReportDocument != null)
            {
                theReport = ReportDocument;
                DataSet ds = GetReportDataset(blackAndWhite);
                // The file name is relative, so the schema is written to the process's current
                // directory and each fill overwrites it.
                ds.WriteXmlSchema(@"schemaVectorscope.xsd");
                // Binds the new dataset and then refreshes, so the report shows the values and the
                // image captured by this call.
                theReport.SetDataSource(ds);
                theReport.Refresh();
            }
            return theReport;
        }
        #endregion
        #region - ToCrystalExportFormat -
        /// <summary>
        /// Convert the QuareLix enum ExportFormat to the CyrstalDecisions enum ExportFormat type.
        /// </summary>
        /// <param name="format">The QuareLix format to convert.</param>
        /// <returns></returns>
        protected static ExportFormatType ToCrystalExportFomat(ExportFormat format)
        {
            // Formats with no Crystal counterpart, such as XML, CSV and the bitmap formats, leave
            // NoFormat. For example, MSExcel becomes Excel and MSWord becomes WordForWindows.
            ExportFormatType cType = ExportFormatType.NoFormat;
            switch (format)
            {
                case ExportFormat.CrystalReport:
                    cType = ExportFormatType.CrystalReport;
                    break;
                case ExportFormat.HTML32:
                    cType = ExportFormatType.HTML32;
                    break;
                case ExportFormat.HTML40:
                    cType = ExportFormatType.HTML40;
                    break;
                case ExportFormat.MSExcel:
                    cType = ExportFormatType.Excel;
                    break;
                case ExportFormat.MSWord:
                    cType = ExportFormatType.WordForWindows;
                    break;
                case ExportFormat.PortableDOC:
                    cType = ExportFormatType.PortableDocFormat;
                    break;
                case ExportFormat.RichText:
                    cType = ExportFormatType.RichText;
                    break;
            }
            return cType;
        }
        #endregion
        #region - ToDataFormat -
        /// <summary>
        /// Converts the QuareLix.ExportFormat enum to an System.Windows.Forms.DataFormats string.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        protected static string ToDataFormat(ExportFormat format)
        {
            // Any format not listed, for example CrystalReport, MSWord or PortableDOC, falls back
            // to Serializable. XML maps to plain Text, and both HTML versions map to Html.
            string rValue = DataFormats.Serializable;
            switch (format)
            {
                case ExportFormat.XML:
                    rValue = DataFormats.Text;
                    break;
                case ExportFormat.CSV:
                    rValue = DataFormats.CommaSeparatedValue;
                    break;
                case ExportFormat.HTML32:
                    rValue = DataFormats.Html;
                    break;
                case ExportFormat.HTML40:
                    rValue = DataFormats.Html;
                    break;
                case ExportFormat.RichText:
                    rValue = DataFormats.Rtf;
                    break;
                case ExportFormat.BmpAll:
                    rValue = DataFormats.Bitmap;
                    break;
                case ExportFormat.BmpGraph:
                    rValue = DataFormats.Bitmap;
                    break;
            }
            return rValue;
        }
        #endregion
        #region - ExportToStream -
        /// <summary>
        /// Exports the plot and values into a specified format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns>An stream containing the exported format.</returns>
        protected virtual Stream ExportToStream(ExportFormat format)
        {
            // Graph-only bitmaps are drawn directly, three formats produce nothing, and every
            // other format goes through the filled Crystal report. The result can be null, so
            // callers must check it.
            Stream rValue = null;
            switch (format)
            {
                case ExportFormat.BmpGraph:
                    MemoryStream b = new MemoryStream();
                    // The graph is always drawn at a fixed 600 by 600 pixels, whatever the display
                    // size. The image is disposed after saving, and the stream keeps the encoded
                    // bytes with its position left at the end.
                    using (Image imgOfGraph = GetLayoutImage(new Size(600, 600), false))
                    {
                        imgOfGraph.Save(b, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    rValue = b;
                    break;
                // XML, CSV and BmpAll return null here.
                case ExportFormat.XML: break;
                case ExportFormat.CSV: break;
                case ExportFormat.BmpAll: break;
                default:
                    ReportDocument theDoc = GetFilledReport(false);
                    if (theDoc != null)
                        rValue = theDoc.ExportToStream(ToCrystalExportFomat(format));
                    break;
            }
            return rValue;
        }
        #endregion
        #region - ExportToFile -
        /// <summary>
        /// Exports the the report to a specified file format.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="fileName">Name of the file.</param>
        protected virtual void ExportToFile(ExportFormat format, string fileName)
        {
            // Follows the same branches as ExportToStream. For XML, CSV and BmpAll nothing is
            // written and no error is raised.
            switch (format)
            {
                case ExportFormat.BmpGraph:
                    using (Image imgOfGraph = GetLayoutImage(new Size(600, 600), false))
                    {
                        imgOfGraph.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    break;
                case ExportFormat.XML: break;
                case ExportFormat.CSV: break;
                case ExportFormat.BmpAll: break;
                default:
                    ReportDocument theDoc = GetFilledReport(false);
                    if (theDoc != null)
                        theDoc.ExportToDisk(ToCrystalExportFomat(format), fileName);
                    break;
            }
        }
        #endregion
        #region - CopyToClipboard -
        /// <summary>
        /// Copies the current display (Graph & values) to the clipboard.
        /// </summary>
        protected virtual void CopyToClipboard()
        {
            // Can hold two formats at once: the report as RTF text and the graph as a bitmap.
            DataObject clipData = new DataObject();
            // The RTF copy of the report is taken from the report export; with no report it returns
            // null and the RTF copy is skipped.
            Stream rtfStream = ExportToStream(ExportFormat.RichText);
            if (rtfStream != null)
            {
                // The whole export is read in one call and decoded as ASCII. RTF itself is written
                // in 7-bit characters.
                rtfStream.Flush();
                byte[] buffer = new byte[rtfStream.Length];
                rtfStream.Read(buffer, 0, (int)rtfStream.Length);
                rtfStream.Close();
                string rtfText = Encoding.ASCII.GetString(buffer);
                clipData.SetData(DataFormats.Rtf, false, rtfText);
            }
            // The image is drawn at the current display size and in colour, unlike the report
            // images.
            Image imgOfGraph = GetLayoutImage(new Size(DisplayRectangle.Width, DisplayRectangle.Height), false);
            if (imgOfGraph != null)
                clipData.SetData(imgOfGraph);
            // Passing true places the data on the system clipboard now, which is why the image can
            // be disposed right after this call and not before.
            Clipboard.SetDataObject(clipData, true);
            if (imgOfGraph != null)
                imgOfGraph.Dispose();
        }
        #endregion
        #region - Print -
        /// <summary>
        /// Prints the output to the default printer.
        /// </summary>
        protected virtual void Print()
        {
            // The report is filled with a black-and-white graph before it is sent to the printer.
            if (((ITraceDisplayBLL)this).ReportingAvailable)
                PrintReport(GetFilledReport(true));
        }
        #endregion
        #region - PrintSetup -
        /// <summary>
        /// Opens the print setup dialog box to choose your printer.
        /// </summary>
        protected virtual void PrintSetup()
        {
            // The handler receives the current shared settings and returns the ones to use from
            // now on. If it returns null, PrintReport prints nothing until a later setup supplies
            // settings again.
            if (mPrintConfigHandler != null)
                mGlobalPrinterSettings = mPrintConfigHandler(mGlobalPrinterSettings);
        }
        #endregion
        #region - PrintReport -
        /// <summary>
        /// Prints the report.
        /// </summary>
        /// <param name="reportSource">The report source.</param>
        private void PrintReport(object reportSource)
        {
            // Does nothing when the report is null, which happens when no report is available, or
            // when no printer settings exist.
            if ((reportSource is ReportDocument) && (mGlobalPrinterSettings != null))
            {
                ReportDocument report = (ReportDocument)reportSource;
                //--
                PageMargins marg = report.PrintOptions.PageMargins;
                // Margins are copied from the printer's default page settings, converted from
                // hundredths of an inch to twips.
                marg.bottomMargin = mGlobalPrinterSettings.DefaultPageSettings.Margins.Bottom * 1440 / 100;
                // The multiplication comes before the integer division, so small values keep their
                // precision. For example, a margin of 25 becomes 25 * 1440 / 100 = 360 twips, and
                // 50 becomes 720.
                marg.leftMargin = mGlobalPrinterSettings.DefaultPageSettings.Margins.Left * 1440 / 100;
                marg.rightMargin = mGlobalPrinterSettings.DefaultPageSettings.Margins.Right * 1440 / 100;
                marg.topMargin = mGlobalPrinterSettings.DefaultPageSettings.Margins.Top * 1440 / 100;
                // The edited margin values take effect only once they are handed back to the
                // report here.
                report.PrintOptions.ApplyPageMargins(marg);
                //--
                report.PrintOptions.PrinterName = mGlobalPrinterSettings.PrinterName;
                report.PrintOptions.PaperOrientation = mGlobalPrinterSettings.DefaultPageSettings.Landscape ? CrystalDecisions.Shared.PaperOrientation.Landscape : CrystalDecisions.Shared.PaperOrientation.Portrait;
                //--
                try
                { //Sometimes this fails if it fails we will just continue on and hope the printer does not have this paper size...
                    // The enum name is built as "Paper" plus the printer's paper name and parsed
                    // without regard to case. For example, "Letter" becomes "PaperLetter". When no
                    // member has that name, the parse throws and the report's default paper size
                    // is used instead.
                    report.PrintOptions.PaperSize = (CrystalDecisions.Shared.PaperSize)Enum.Parse(typeof(CrystalDecisions.Shared.PaperSize), "Paper" + mGlobalPrinterSettings.DefaultPageSettings.PaperSize.PaperName, true);
                }
                catch (Exception)
                {
                    report.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.DefaultPaperSize;
                }
                //--
                if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Manual") >= 0)
                {
                    // The source name is tested against these substrings in this order, with a
                    // case-sensitive search, and the first match wins. For example, "Manual Feed"
                    // selects Manual and "Upper Tray" selects Upper.
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Manual;
                }
                else if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Lower") >= 0)
                {
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Lower;
                }
                else if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Upper") >= 0)
                {
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Upper;
                }
                else if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Envelo") >= 0)
                {
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Envelope;
                }
                else if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Middle") >= 0)
                {
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Middle;
                }
                else if (mGlobalPrinterSettings.DefaultPageSettings.PaperSource.SourceName.IndexOf("Large") >= 0)
                {
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.LargeCapacity;
                }
                else
                {
                    // Any source name that matches none of the substrings above leaves paper
                    // selection to the printer.
                    report.PrintOptions.PaperSource = CrystalDecisions.Shared.PaperSource.Auto;
                }
                // Copies, collation and the page range all come from the shared printer settings.
                report.PrintToPrinter(mGlobalPrinterSettings.Copies,
                    mGlobalPrinterSettings.Collate,
                    mGlobalPrinterSettings.FromPage,
                    mGlobalPrinterSettings.ToPage);
            }
        }
        #endregion
        #region - PrintPreview -
        /// <summary>
        /// Creates a print preview.
        /// </summary>
        /// <param name="previewHost">The preview host.</param>
        protected virtual void PrintPreview(IPrintPreviewHost previewHost)
        {
            // Does nothing when no report is available. Otherwise previewHost must not be null.
            if ((this as ITraceDisplayBLL).ReportingAvailable)
            {
                if (mReportViewer == null)
                    mReportViewer = new CrystalReportViewer();
                ReportDocument theDoc = GetFilledReport(true);
                // The viewer is stripped down to plain viewing: it shows no group tree, no
                // drill-down and no page-jump, refresh or print buttons.
                mReportViewer.DisplayGroupTree = false;
                mReportViewer.EnableDrillDown = false;
                mReportViewer.ShowGroupTreeButton = false;
                mReportViewer.ShowGotoPageButton = false;
                mReportViewer.ShowRefreshButton = false;
                mReportViewer.ShowPrintButton = false;
                // The viewer is shown first and then given the freshly filled report and
                // refreshed.
                previewHost.Show(mReportViewer);
                mReportViewer.ReportSource = theDoc;
                mReportViewer.RefreshReport();
            }
        }
        #endregion
        #region - GetReportDataset -
        /// <summary>
        /// Gets the reports dataset.
        /// </summary>
        /// <param name="blackAndWhiteImage">if set to <c>true</c> [black and white image].</param>
        /// <returns></returns>
        public DataSet GetReportDataset(bool blackAndWhiteImage)
        {
            // Tables are appended in a fixed order: settings, marker values, measures and then
            // trace information, and any provider that returns null is skipped. With none of the
            // three virtual getters overridden, the dataset holds only the trace information table
            // and the image.
            ReportingDataset rds = new ReportingDataset("ReportDS");
            IPropertiesBLL table;
            table = GetSettingsBLL();
            if (table != null)
                rds.AppendTableFromProperties(table);
            table = GetMarkerValueBLL();
            if (table != null)
                rds.AppendTableFromProperties(table);
            table = GetMeasuresBLL();
            if (table != null)
                rds.AppendTableFromProperties(table);
            table = GetTraceInformationBLL();
            if (table != null)
                rds.AppendTableFromProperties(table);
            // The image is drawn at the size the subclass chooses and is disposed as soon as
            // SetReportImage returns.
            using (Image imageOfGraph = GetLayoutImage(ReportGraphicSize, blackAndWhiteImage))
            {
                rds.SetReportImage(imageOfGraph);
            }
            return rds;
        }
        #endregion
        #region - GetLayoutImage -
        /// <summary>
        /// Draws the layout to a specified image of the specified size.
        /// </summary>
        /// <param name="imageSize">Size of the image.</param>
        /// <param name="IsForPrinting">True to get the image to print</param>
        /// <returns></returns>
        public Image GetLayoutImage(Size imageSize, bool IsForPrinting)
        {
            // Draws through a second BLL that the factory builds from the same settings but sizes
            // to the image, so the live display is not changed. The returned bitmap belongs to the
            // caller, who must dispose it.
            Bitmap surface = new Bitmap(imageSize.Width, imageSize.Height);
            Rectangle display = new Rectangle(new Point(0, 0), imageSize);
            ITraceDisplayBLL temp = WindowslessControlFactory.CreateBLL(Settings, display);
            // As implemented in this class, hooking takes ownership of the bitmap, and a true flag
            // switches the container to the black-and-white filter. Disposing the temporary BLL
            // would therefore also dispose the bitmap returned below.
            temp.HookToDrawingSurface(surface, IsForPrinting);
            temp.PrintConfigHandler = mPrintConfigHandler;
            // Refresh redraws the container onto the hooked bitmap within a rectangle that starts
            // at 0,0 and has the image's size.
            temp.Refresh();
            return surface;
        }
        #endregion
        #region - Abstract Functions -
        #region - InitializeComponents -
        /// <summary>
        /// Initializes the components.
        /// </summary>
        protected abstract void InitializeComponents();
        #endregion
        #region - InitializeSettings -
        /// <summary>
        /// Initializes the settings to the default for this mode.
        /// </summary>
        protected abstract void InitializeSettings();
        #endregion
        #region - Mode -
        /// <summary>
        /// Gets the mode.
        /// </summary>
        /// <value>The mode.</value>
        protected abstract ModeIdentifiers Mode { get; }
        #endregion
        #region - ReportFileName -
        /// <summary>
        /// Gets the name of the report file.
        /// </summary>
        /// <value>Name of the report file.</value>
        protected abstract string ReportFileName { get; }
        #endregion
        #region - ReportGraphicSize -
        /// <summary>
        /// Gets the size of the report graphic.
        /// </summary>
        /// <value>The size of the report graphic.</value>
        protected abstract Size ReportGraphicSize { get; }
        #endregion
        #endregion
        #region - Virtual Functions -
        #region - GetSettingsBLL -
        /// <summary>
        /// Gets the BLL for the settings.
        /// </summary>
        /// <returns></returns>
        protected virtual IPropertiesBLL GetSettingsBLL()
        {
            // Returning null means no settings table in reports and nothing to refresh in Refresh.
            return null;
        }
        #endregion
        #region - GetMarkerValueBLL -
        /// <summary>
        /// Gets the BLL for the specific marker values.
        /// </summary>
        /// <returns></returns>
        protected virtual IPropertiesBLL GetMarkerValueBLL()
        {
            // Returning null leaves marker values out of reports and out of Refresh.
            return null;
        }
        #endregion
        #region - GetMeasuresBLL -
        /// <summary>
        /// Gets the BLL for the measurements.
        /// </summary>
        /// <returns></returns>
        protected virtual IPropertiesBLL GetMeasuresBLL()
        {
            // Returning null leaves measurements out of reports and out of Refresh.
            return null;
        }
        #endregion
        #region - GetTraceInformationBLL -
        /// <summary>
        /// Gets the BLL for the GetTraceInformationBLL information.
        /// </summary>
        /// <returns></returns>
        protected virtual IPropertiesBLL GetTraceInformationBLL()
        {
            // The base class always supplies the trace information built in the constructor.
            return mTraceInfo;
        }
        #endregion
        #endregion
        #region - ITraceDisplayBLL Support -
        /// <summary>
        /// The interface property goes through the public property, so the container is resized and
        /// repainted in the same way.
        /// </summary>
        Rectangle ITraceDisplayBLL.DisplayRectangle
        {
            get { return DisplayRectangle; }
            set { DisplayRectangle = value; }
        }
        IPropertiesBLL ITraceDisplayBLL.GetTraceInformationBLL() { return GetTraceInformationBLL(); }
        IPropertiesBLL ITraceDisplayBLL.GetSettingsBLL() { return GetSettingsBLL(); }
        IPropertiesBLL ITraceDisplayBLL.GetMarkerValueBLL() { return GetMarkerValueBLL(); }
        IPropertiesBLL ITraceDisplayBLL.GetMeasuresBLL() { return GetMeasuresBLL(); }
        PrinterConfigurationHandler ITraceDisplayBLL.PrintConfigHandler 
        { 
            get { return mPrintConfigHandler; }
            set { mPrintConfigHandler = value; } 
        }
        /// <summary>
        /// Serves ICursorHolder for the container's children. It returns null before any parent is
        /// hooked, and a value set at that point is ignored.
        /// </summary>
        public virtual System.Windows.Forms.Cursor Cursor
        {
            get
            {
                Cursor rValue=null;
                if(mParentControl!=null)
                    rValue= mParentControl.Cursor;
                return rValue;
            }
            set
            {
                if (mParentControl != null)
                    mParentControl.Cursor=value;
            }
        }
        ModeIdentifiers ITraceDisplayBLL.Mode { get { return Mode; } }
        bool ITraceDisplayBLL.ReportingAvailable { get { return ReportingAvailable; } }
        void ITraceDisplayBLL.Print() { Print(); }
        void ITraceDisplayBLL.PrintSetup() { PrintSetup(); }
        void ITraceDisplayBLL.PrintPreview(IPrintPreviewHost previewHost) { PrintPreview(previewHost); }
        Stream ITraceDisplayBLL.ExportToStream(ExportFormat format) { return ExportToStream(format); }
        void ITraceDisplayBLL.ExportToFile(ExportFormat format, string fileName) { ExportToFile(format, fileName); }
        void ITraceDisplayBLL.CopyToClipboard() { CopyToClipboard(); }
        /// <summary>
        /// Releases the report, the hooked drawing surface and the preview viewer, each only if it
        /// was created.
        /// </summary>
        public virtual void Dispose()
        {
            if (mReportDocument != null)
                mReportDocument.Dispose();
            if (mDrawingSurface != null)
                mDrawingSurface.Dispose();
            if (mReportViewer != null)
                mReportViewer.Dispose();
        }
        #endregion
        /// <summary>
        /// Takes ownership of the surface and disposes the one it replaces. A false flag does not
        /// reset a filter that an earlier call set.
        /// </summary>
        public void HookToDrawingSurface(Image surface, bool IsPrinterSurface)
        {
            if (IsPrinterSurface)
                mContainer.ColorFilter = ColorFilters.BlackAndWhiteTransparent;
            if (mDrawingSurface != null)
                mDrawingSurface.Dispose();
            mDrawingSurface = surface;
        }
        /// <summary>
        /// A QuareLix BaseControl takes the container as a child that fills it and delivers input
        /// to it. Any other control has its mouse, click, paint and size events forwarded to the
        /// container by the handlers below. In both cases the parent is stored for cursor, focus
        /// and invalidation.
        /// </summary>
        public virtual void HookToControl(Control parent)
        {
            if(parent is QuareLix.BaseControl)
            {
                (parent as BaseControl).ChildControls.Add(mContainer);
                // Fill docking keeps the container sized to the parent without the SizeChanged
                // handler.
                mContainer.Dock = QuareLix.WindowlessControls.DockStyle.Fill;
            }
            else
            {
                //We will force ownership over the control.
                parent.MouseMove += new System.Windows.Forms.MouseEventHandler(this.parent_MouseMove);
                parent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.parent_MouseUp);
                parent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.parent_MouseDown);
                parent.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.parent_MouseWheel);
                parent.MouseLeave += new System.EventHandler(this.parent_MouseLeave);
                parent.MouseHover += new System.EventHandler(this.parent_MouseHover);
                parent.Click += new System.EventHandler(this.parent_Click);
                parent.DoubleClick += new System.EventHandler(this.parent_DoubleClick);
                parent.Paint += new System.Windows.Forms.PaintEventHandler(this.parent_Paint);
                parent.SizeChanged += new EventHandler(this.parent_SizeChanged);
            }
            //--
            mParentControl = parent;
        }
        /// <summary>
        /// The property BLLs are refreshed first, and the trace information is not among them. The
        /// parent is then repainted, and finally, if an image is hooked, the container is drawn
        /// onto it, so the drawing shows the refreshed values.
        /// </summary>
        public virtual void Refresh()
        {
            IPropertiesBLL temp = GetSettingsBLL();
            if (temp != null)
                temp.Refresh();
            temp = GetMarkerValueBLL();
            if (temp != null)
                temp.Refresh();
            temp = GetMeasuresBLL();
            if (temp != null)
                temp.Refresh();
            RefreshLayout();
            if (mDrawingSurface != null)
            {
                using (Graphics g = Graphics.FromImage(mDrawingSurface))
                {
                    // The whole display rectangle is redrawn onto the hooked image.
                    mContainer.Redraw(g, mDisplayRectangle);
                }
            }
        }
        /// <summary>
        /// Control.Refresh invalidates the parent and repaints it at once. With no parent this does
        /// nothing.
        /// </summary>
        public virtual void RefreshLayout()
        {
            if (mParentControl != null)
                mParentControl.Refresh();
        }
        /// <summary>
        /// Always true, so this BLL is always shown.
        /// </summary>
        bool IPropertiesBLL.ShouldBeShown { get { return true; } }
        //--
        #region - Control Events -
        //--
        #region - Paint -
        public virtual void parent_Paint(Object sender, PaintEventArgs e)
        {
            // The container repaints only the part of the parent that needs it, using the parent's
            // Graphics.
            sCount++;
            mContainer.Redraw(e.Graphics, e.ClipRectangle);
        }
        #endregion 
        #region - MouseDown -
        /// <summary>
        /// Gives the parent the keyboard focus before the container handles the press.
        /// </summary>
        public void parent_MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (mParentControl != null)
                mParentControl.Focus();
            (mContainer as IMouseEventHandler).OnMouseDown(e);
        }
        #endregion 
        #region - MouseMove -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        public void parent_MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            (mContainer as IMouseEventHandler).OnMouseMove(e);
        }
        #endregion 
        #region - MouseUp -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        public void parent_MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            (mContainer as IMouseEventHandler).OnMouseUp(e);
        }
        #endregion 
        #region - MouseWheel -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        public void parent_MouseWheel(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            (mContainer as IMouseEventHandler).OnMouseWheel(e);
        }
        #endregion
        #region - MouseLeave -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        private void parent_MouseLeave(object sender, EventArgs e)
        {
            (mContainer as IMouseEventHandler).OnMouseLeave(e);
        }
        #endregion
        #region - Click -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        private void parent_Click(object sender, EventArgs e)
        {
            (mContainer as IMouseEventHandler).OnClick(e);
        }
        #endregion
        #region - DoubleClick -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        private void parent_DoubleClick(object sender, EventArgs e)
        {
            (mContainer as IMouseEventHandler).OnDoubleClick(e);
        }
        #endregion
        #region - MouseHover -
        /// <summary>
        /// Passes the event straight on to the container.
        /// </summary>
        private void parent_MouseHover(object sender, EventArgs e)
        {
            (mContainer as IMouseEventHandler).OnMouseHover(e);
        }
        #endregion 
        #region - Resize -
        /// <summary>
        /// Keeps the container bounds equal to the parent's client area; the stored display
        /// rectangle is not updated here.
        /// </summary>
        protected virtual void parent_SizeChanged(Object sender, EventArgs e)
        {
            mContainer.Bounds = ((Control)sender).ClientRectangle;
        }
        
        #endregion
        #endregion
        #region - Invalidation -
        #region - mContainer_Invalidated -
        private void mContainer_Invalidated(object sender, InvalidateRegionEventArgs e)
        {
            // Invalidations from the container only mark the area; painting waits until an update
            // is requested.
            PerformInvalidate(e.Region, false);
        }
        #endregion
        #region - mContainer_UpdateNow -
        private void mContainer_UpdateNow(object sender, EventArgs e)
        {
            // The container can ask for pending invalid areas to be painted at once.
            PerformUpdate();
        }
        #endregion
        #region - PerformInvalidate -
        /// <summary>
        /// Causes the invalidation to occur for parent control
        /// </summary>
        /// <param name="reg">The reg.</param>
        /// <param name="UpdateNow">if set to <c>true</c> [update now].</param>
        internal void PerformInvalidate(Region reg,bool UpdateNow)
        {
            // With no parent control this does nothing, apart from the optional update, which also
            // needs a parent.
            if (mParentControl != null)
                mParentControl.Invalidate(reg);
            if (UpdateNow)
                PerformUpdate();
        }
        #endregion
        #region - PerformInvalidate -
        /// <summary>
        /// Causes the invalidation to occur for parent control.
        /// </summary>
        /// <param name="reg">The reg.</param>
        internal void PerformInvalidate(Region reg)
        {
            // Marks the region without forcing an immediate repaint.
            PerformInvalidate(reg, false);
        }
        #endregion
        #region - PerformUpdate -
        /// <summary>
        /// Performs an Update on the parent control.
        /// </summary>
        protected void PerformUpdate()
        {
            // Control.Update paints any areas still marked as invalid at once, without
            // invalidating anything new.
            if (mParentControl != null)
                mParentControl.Update();
        }
        #endregion
        #endregion
    }
}
