namespace ModesBLL
{
    /// <summary>
    /// Enumeration of all available output format (Crystal Reports format)
    /// </summary>
    public enum ExportFormat
    {
        /// <summary>
        /// The export formats offered for reports.
        /// </summary>
        XML,
        CSV,
        CrystalReport,
        HTML32,
        HTML40,
        PortableDOC,
        RichText,
        MSExcel,
        MSWord,
        /// <summary>
        /// BmpAll and BmpGraph are bitmap exports.
        /// </summary>
        BmpAll,
        BmpGraph,
    }
}
