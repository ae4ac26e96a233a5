/*
 * Gives typed access to the strings and the bitmap of the ActiveSync part, each looked up by key
 * in the resource set named SystemEditor.ActiveSync.Resources in this assembly. The manager is
 * built on first use and then reused. Each property fetches its value again on every read, using
 * Culture.
 */
namespace SystemEditor.ActiveSync
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings and images of this part, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built only on the first read, then kept in resourceMan for every later lookup.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.ActiveSync.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// While this is null, the manager uses the current UI culture for each lookup.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string ActiveSync { get { return ResourceManager.GetString("ActiveSync", Culture); } }
        internal static string ActiveSyncMenuText { get { return ResourceManager.GetString("ActiveSyncMenuText", Culture); } }
        internal static string UnknownFileType { get { return ResourceManager.GetString("UnknownFileType", Culture); } }
        internal static string NewImportFolder { get { return ResourceManager.GetString("NewImportFolder", Culture); } }
        internal static string FailedToImport { get { return ResourceManager.GetString("FailedToImport", Culture); } }
        internal static string FailedToExport { get { return ResourceManager.GetString("FailedToExport", Culture); } }
        internal static string ExportTitle { get { return ResourceManager.GetString("ExportTitle", Culture); } }
        internal static string ExportAction { get { return ResourceManager.GetString("ExportAction", Culture); } }
        internal static string ExportDescription { get { return ResourceManager.GetString("ExportDescription", Culture); } }
        /// <summary>
        /// GetObject returns an object, so the cast is needed. A missing key gives null.
        /// </summary>
        internal static Bitmap ImageActiveSync { get { return (Bitmap)ResourceManager.GetObject("ImageActiveSync", Culture); } }
    }
}
