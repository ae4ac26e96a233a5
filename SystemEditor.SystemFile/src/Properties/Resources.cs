/*
 * Looks up the SystemFile part's text, images and one icon by key in the resources embedded in the
 * assembly that holds this class. One ResourceManager, built on first use and kept in resourceMan,
 * serves every getter. Each getter passes its own name as the key together with the shared
 * Culture, and looks the value up again on each access rather than caching it, so setting Culture
 * changes what later reads return. Other classes of this part read the strings as labels and
 * captions, such as the export menu's command text and the error caption of FieldMapping.
 */
namespace SystemEditor.SystemFile.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings and images of this part, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Stays null until ResourceManager is first read; no other member assigns it.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built once from the base name and this class's assembly; if the name does not
                // match the embedded resources' manifest name, the first lookup throws
                // MissingManifestResourceException instead of returning null.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.SystemFile.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Applies to every lookup in this class. Left null, ResourceManager uses the current
        /// thread's UI culture at the time of each read and falls back to the neutral resources for
        /// keys that have no entry in that culture. It is independent of the MidaNor part's
        /// Resources.Culture, so each part must be set on its own.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// For a key that has no entry in any culture, GetString returns null, so a caller can get
        /// null text rather than an exception.
        /// </summary>
        internal static string Active { get { return ResourceManager.GetString("Active", Culture); } }
        internal static string Add { get { return ResourceManager.GetString("Add", Culture); } }
        internal static string Analog { get { return ResourceManager.GetString("Analog", Culture); } }
        internal static string Author { get { return ResourceManager.GetString("Author", Culture); } }
        internal static string Bandwidth { get { return ResourceManager.GetString("Bandwidth", Culture); } }
        internal static string BeyondFloatValue { get { return ResourceManager.GetString("BeyondFloatValue", Culture); } }
        internal static string BeyondLength { get { return ResourceManager.GetString("BeyondLength", Culture); } }
        internal static string BeyondValue { get { return ResourceManager.GetString("BeyondValue", Culture); } }
        internal static string BlankSystemFile { get { return ResourceManager.GetString("BlankSystemFile", Culture); } }
        internal static string Bonded { get { return ResourceManager.GetString("Bonded", Culture); } }
        internal static string CenterFreq { get { return ResourceManager.GetString("CenterFreq", Culture); } }
        internal static string ChannelHasExisted { get { return ResourceManager.GetString("ChannelHasExisted", Culture); } }
        internal static string ChannelPlanInfomation { get { return ResourceManager.GetString("ChannelPlanInfomation", Culture); } }
        internal static string ChannelPreHeader { get { return ResourceManager.GetString("ChannelPreHeader", Culture); } }
        internal static string Channel_Name { get { return ResourceManager.GetString("Channel_Name", Culture); } }
        internal static string ChannelsCount { get { return ResourceManager.GetString("ChannelsCount", Culture); } }
        internal static string ConfigFileError { get { return ResourceManager.GetString("ConfigFileError", Culture); } }
        internal static string CopyNumOfFilename { get { return ResourceManager.GetString("CopyNumOfFilename", Culture); } }
        internal static string Copyright { get { return ResourceManager.GetString("Copyright", Culture); } }
        internal static string Delete { get { return ResourceManager.GetString("Delete", Culture); } }
        internal static string Description { get { return ResourceManager.GetString("Description", Culture); } }
        internal static string Digital { get { return ResourceManager.GetString("Digital", Culture); } }
        internal static string Docsis { get { return ResourceManager.GetString("Docsis", Culture); } }
        internal static string Edit { get { return ResourceManager.GetString("Edit", Culture); } }
        /// <summary>
        /// FieldMapping.SetField uses this as the caption of the message box it shows when a
        /// property setter throws.
        /// </summary>
        internal static string Error { get { return ResourceManager.GetString("Error", Culture); } }
        /// <summary>
        /// ExportMenuItem returns this as its command text, so each read of that Command property
        /// makes a fresh lookup in the current Culture.
        /// </summary>
        internal static string ExportChannelTable { get { return ResourceManager.GetString("ExportChannelTable", Culture); } }
        internal static string FilterIgnoreInfo { get { return ResourceManager.GetString("FilterIgnoreInfo", Culture); } }
        internal static string FontName { get { return ResourceManager.GetString("FontName", Culture); } }
        internal static string Frequency { get { return ResourceManager.GetString("Frequency", Culture); } }
        internal static string FullScan { get { return ResourceManager.GetString("FullScan", Culture); } }
        /// <summary>
        /// Inside this class the simple name Guid binds to this string property, so code added here
        /// must write System.Guid for the type.
        /// </summary>
        internal static string Guid { get { return ResourceManager.GetString("Guid", Culture); } }
        internal static string High { get { return ResourceManager.GetString("High", Culture); } }
        internal static string InputNumber { get { return ResourceManager.GetString("InputNumber", Culture); } }
        internal static string InputUnsignedNumber { get { return ResourceManager.GetString("InputUnsignedNumber", Culture); } }
        internal static string Insert { get { return ResourceManager.GetString("Insert", Culture); } }
        internal static string InsertChannel { get { return ResourceManager.GetString("InsertChannel", Culture); } }
        internal static string InvalidConfigFile { get { return ResourceManager.GetString("InvalidConfigFile", Culture); } }
        internal static string InvalidSystemFile { get { return ResourceManager.GetString("InvalidSystemFile", Culture); } }
        internal static string Low { get { return ResourceManager.GetString("Low", Culture); } }
        internal static string Max { get { return ResourceManager.GetString("Max", Culture); } }
        internal static string Min { get { return ResourceManager.GetString("Min", Culture); } }
        internal static string MiniScan { get { return ResourceManager.GetString("MiniScan", Culture); } }
        /// <summary>
        /// Within this class the simple name Modulation means this string, not the
        /// SystemEditor.SystemFile.Modulation class whose Off constant is 0; that class needs its
        /// full name here.
        /// </summary>
        internal static string Modulation { get { return ResourceManager.GetString("Modulation", Culture); } }
        internal static string NA { get { return ResourceManager.GetString("NA", Culture); } }
        /// <summary>
        /// Name, Author, Description, ChannelHasExisted, TooManyChannels, NA and Warning use the
        /// same keys as the MidaNor part's getters, but they read this assembly's resources, so the
        /// two sets of texts are kept apart and may differ.
        /// </summary>
        internal static string Name { get { return ResourceManager.GetString("Name", Culture); } }
        internal static string NewChannelPlan { get { return ResourceManager.GetString("NewChannelPlan", Culture); } }
        internal static string NewLocationName { get { return ResourceManager.GetString("NewLocationName", Culture); } }
        internal static string NoDescription { get { return ResourceManager.GetString("NoDescription", Culture); } }
        internal static string NotInvalidString { get { return ResourceManager.GetString("NotInvalidString", Culture); } }
        internal static string OpenDocFilters { get { return ResourceManager.GetString("OpenDocFilters", Culture); } }
        internal static string OverflowMessage { get { return ResourceManager.GetString("OverflowMessage", Culture); } }
        internal static string OverwriteChannelSection { get { return ResourceManager.GetString("OverwriteChannelSection", Culture); } }
        internal static string OverwriteSystemTest { get { return ResourceManager.GetString("OverwriteSystemTest", Culture); } }
        internal static string Pilot { get { return ResourceManager.GetString("Pilot", Culture); } }
        internal static string PrintOptionsSetupPage { get { return ResourceManager.GetString("PrintOptionsSetupPage", Culture); } }
        internal static string PrintPaperSetupPage { get { return ResourceManager.GetString("PrintPaperSetupPage", Culture); } }
        internal static string PrintingFilename { get { return ResourceManager.GetString("PrintingFilename", Culture); } }
        internal static string PrintingPageNumbers { get { return ResourceManager.GetString("PrintingPageNumbers", Culture); } }
        internal static string PrintingTitle { get { return ResourceManager.GetString("PrintingTitle", Culture); } }
        internal static string Ralroro { get { return ResourceManager.GetString("Ralroro", Culture); } }
        internal static string Reset { get { return ResourceManager.GetString("Reset", Culture); } }
        internal static string SaveDocFilters { get { return ResourceManager.GetString("SaveDocFilters", Culture); } }
        internal static string Select { get { return ResourceManager.GetString("Select", Culture); } }
        internal static string SelectAll { get { return ResourceManager.GetString("SelectAll", Culture); } }
        internal static string SymbolRate { get { return ResourceManager.GetString("SymbolRate", Culture); } }
        /// <summary>
        /// Likewise, the simple name SystemFile here means this string, so the namespace of that
        /// name must be written in full as SystemEditor.SystemFile.
        /// </summary>
        internal static string SystemFile { get { return ResourceManager.GetString("SystemFile", Culture); } }
        internal static string SystemFileEditor { get { return ResourceManager.GetString("SystemFileEditor", Culture); } }
        internal static string ToBeDefined { get { return ResourceManager.GetString("ToBeDefined", Culture); } }
        internal static string Tolerance { get { return ResourceManager.GetString("Tolerance", Culture); } }
        internal static string TooManyChannels { get { return ResourceManager.GetString("TooManyChannels", Culture); } }
        internal static string VA1 { get { return ResourceManager.GetString("VA1", Culture); } }
        internal static string VA2 { get { return ResourceManager.GetString("VA2", Culture); } }
        internal static string Warning { get { return ResourceManager.GetString("Warning", Culture); } }
        internal static string WarningAt { get { return ResourceManager.GetString("WarningAt", Culture); } }
        /// <summary>
        /// The images are cast straight to Bitmap: a missing key yields null, while a resource
        /// stored as another type throws InvalidCastException at the read.
        /// </summary>
        internal static Bitmap Delete_Row { get { return (Bitmap)ResourceManager.GetObject("Delete_Row", Culture); } }
        internal static Bitmap Edit_Table { get { return (Bitmap)ResourceManager.GetObject("Edit_Table", Culture); } }
        internal static Bitmap Image_Back { get { return (Bitmap)ResourceManager.GetObject("Image_Back", Culture); } }
        internal static Bitmap Image_Edit { get { return (Bitmap)ResourceManager.GetObject("Image_Edit", Culture); } }
        internal static Bitmap Image_Edit_Disable { get { return (Bitmap)ResourceManager.GetObject("Image_Edit_Disable", Culture); } }
        internal static Bitmap Image_Next { get { return (Bitmap)ResourceManager.GetObject("Image_Next", Culture); } }
        internal static Bitmap Image_Pcpip { get { return (Bitmap)ResourceManager.GetObject("Image_Pcpip", Culture); } }
        internal static Bitmap Image_Remove { get { return (Bitmap)ResourceManager.GetObject("Image_Remove", Culture); } }
        internal static Bitmap Image_Up { get { return (Bitmap)ResourceManager.GetObject("Image_Up", Culture); } }
        internal static Bitmap Insert_Row { get { return (Bitmap)ResourceManager.GetObject("Insert_Row", Culture); } }
        internal static Bitmap Reset_Table { get { return (Bitmap)ResourceManager.GetObject("Reset_Table", Culture); } }
        internal static Bitmap Table { get { return (Bitmap)ResourceManager.GetObject("Table", Culture); } }
        internal static Bitmap ViewFilter { get { return (Bitmap)ResourceManager.GetObject("ViewFilter", Culture); } }
        /// <summary>
        /// csv, Delete_Row, Edit_Table and Insert_Row share their keys with the MidaNor part's
        /// images, yet each part reads its own assembly, so replacing one part's resources does not
        /// change the other's.
        /// </summary>
        internal static Bitmap csv { get { return (Bitmap)ResourceManager.GetObject("csv", Culture); } }
        /// <summary>
        /// The only getter cast to Icon rather than Bitmap, so this resource must be stored as an
        /// icon or the cast throws InvalidCastException.
        /// </summary>
        internal static Icon Ignore { get { return (Icon)ResourceManager.GetObject("Ignore", Culture); } }
    }
}
