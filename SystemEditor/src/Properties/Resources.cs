/*
 * Gives typed static access to the program's localized strings, bitmaps and icon. Every property
 * hands its resource key and the shared Culture to one ResourceManager over this assembly's
 * SystemEditor.Properties.Resources resources. Only the manager is kept, so each property read
 * performs a new lookup and a change of Culture applies from the next read.
 */
namespace SystemEditor.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The program's strings and images, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Backing field of ResourceManager, null until the first property read.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use and kept for all later reads.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, in which case the ResourceManager uses the current thread's UI culture;
        /// setting it forces one culture for every property below.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each string property returns GetString for its own key; a key with no entry in any
        /// culture reached through fallback gives null.
        /// </summary>
        internal static string AllFilesFilter { get { return ResourceManager.GetString("AllFilesFilter", Culture); } }
        internal static string Collapse { get { return ResourceManager.GetString("Collapse", Culture); } }
        internal static string DocumentIsNotPrintable { get { return ResourceManager.GetString("DocumentIsNotPrintable", Culture); } }
        internal static string Empty { get { return ResourceManager.GetString("Empty", Culture); } }
        internal static string Error { get { return ResourceManager.GetString("Error", Culture); } }
        internal static string Expand { get { return ResourceManager.GetString("Expand", Culture); } }
        internal static string FailedOpenDocument { get { return ResourceManager.GetString("FailedOpenDocument", Culture); } }
        internal static string FolderType { get { return ResourceManager.GetString("FolderType", Culture); } }
        internal static string HelpFilePath { get { return ResourceManager.GetString("HelpFilePath", Culture); } }
        internal static string Newfolder { get { return ResourceManager.GetString("Newfolder", Culture); } }
        internal static string NoPrinterInstalled { get { return ResourceManager.GetString("NoPrinterInstalled", Culture); } }
        internal static string Open { get { return ResourceManager.GetString("Open", Culture); } }
        internal static string PrintSupport { get { return ResourceManager.GetString("PrintSupport", Culture); } }
        internal static string SaveChangedDocument { get { return ResourceManager.GetString("SaveChangedDocument", Culture); } }
        internal static string SaveReadOnlyFile { get { return ResourceManager.GetString("SaveReadOnlyFile", Culture); } }
        internal static string SystemEditorText { get { return ResourceManager.GetString("SystemEditorText", Culture); } }
        internal static string UnsupportedFile { get { return ResourceManager.GetString("UnsupportedFile", Culture); } }
        internal static string Untitled { get { return ResourceManager.GetString("Untitled", Culture); } }

        /// <summary>
        /// Image properties cast the stored object, so an entry of another type under one of these
        /// keys raises InvalidCastException when read.
        /// </summary>
        internal static Bitmap ImageDownload { get { return (Bitmap)ResourceManager.GetObject("ImageDownload", Culture); } }
        internal static Bitmap ImageUpload { get { return (Bitmap)ResourceManager.GetObject("ImageUpload", Culture); } }
        internal static Bitmap back { get { return (Bitmap)ResourceManager.GetObject("back", Culture); } }
        internal static Bitmap next { get { return (Bitmap)ResourceManager.GetObject("next", Culture); } }
        internal static Bitmap refresh { get { return (Bitmap)ResourceManager.GetObject("refresh", Culture); } }
        internal static Bitmap up { get { return (Bitmap)ResourceManager.GetObject("up", Culture); } }
        internal static Bitmap property { get { return (Bitmap)ResourceManager.GetObject("property", Culture); } }
        internal static Bitmap conn { get { return (Bitmap)ResourceManager.GetObject("conn", Culture); } }
        internal static Bitmap disconn { get { return (Bitmap)ResourceManager.GetObject("disconn", Culture); } }
        internal static Bitmap close { get { return (Bitmap)ResourceManager.GetObject("close", Culture); } }

        /// <summary>
        /// The icon resource, cast the same way as the bitmaps above.
        /// </summary>
        internal static Icon brasator { get { return (Icon)ResourceManager.GetObject("brasator", Culture); } }
    }
}
