/*
 * Exposes this assembly's localized strings and bitmaps as static read-only properties, each
 * looking up its own key through one shared ResourceManager that is created on first use. Every
 * read is a fresh lookup with the current Culture value, so changing Culture affects all later
 * reads without any reload step. String properties go through GetString and image properties go
 * through GetObject with a cast to Bitmap.
 */
namespace SystemEditor.Dalbevik.Properties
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
        /// Holds the shared manager. It stays null until the ResourceManager property is first
        /// read, and every property below reaches it only through that getter.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Creation is deferred to the first lookup. The base name must equal the embedded
                // resource's full name in this assembly, or every lookup below fails to find its
                // resource set.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.Dalbevik.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Starts as null. ResourceManager then uses the thread's current UI culture, so setting
        /// this overrides that culture for every property below until it is set again.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString walks from the requested culture to its parents and then to the neutral
        /// resources. It returns null only when no level holds the key, so a missing entry shows up
        /// as a null string, not as an exception.
        /// </summary>
        internal static string AboutTitle { get { return ResourceManager.GetString("AboutTitle", Culture); } }
        internal static string AllFilesFilter { get { return ResourceManager.GetString("AllFilesFilter", Culture); } }
        internal static string Cancel { get { return ResourceManager.GetString("Cancel", Culture); } }
        internal static string DownloadDone { get { return ResourceManager.GetString("DownloadDone", Culture); } }
        internal static string DownloadTitle { get { return ResourceManager.GetString("DownloadTitle", Culture); } }
        internal static string Downloading { get { return ResourceManager.GetString("Downloading", Culture); } }
        internal static string ErrorAborted { get { return ResourceManager.GetString("ErrorAborted", Culture); } }
        internal static string ErrorConnect { get { return ResourceManager.GetString("ErrorConnect", Culture); } }
        internal static string ErrorFile { get { return ResourceManager.GetString("ErrorFile", Culture); } }
        internal static string ErrorLogin { get { return ResourceManager.GetString("ErrorLogin", Culture); } }
        internal static string ErrorRefused { get { return ResourceManager.GetString("ErrorRefused", Culture); } }
        internal static string ErrorTimeout { get { return ResourceManager.GetString("ErrorTimeout", Culture); } }
        internal static string ErrorTransport { get { return ResourceManager.GetString("ErrorTransport", Culture); } }
        internal static string Field { get { return ResourceManager.GetString("Field", Culture); } }
        internal static string Firmware { get { return ResourceManager.GetString("Firmware", Culture); } }
        internal static string FirmwareColumns { get { return ResourceManager.GetString("FirmwareColumns", Culture); } }
        internal static string ModuleTitle { get { return ResourceManager.GetString("ModuleTitle", Culture); } }
        internal static string Name { get { return ResourceManager.GetString("Name", Culture); } }
        internal static string Next { get { return ResourceManager.GetString("Next", Culture); } }
        internal static string NoResult { get { return ResourceManager.GetString("NoResult", Culture); } }
        internal static string OK { get { return ResourceManager.GetString("OK", Culture); } }
        internal static string OptionsTitle { get { return ResourceManager.GetString("OptionsTitle", Culture); } }
        internal static string PageInfo { get { return ResourceManager.GetString("PageInfo", Culture); } }
        internal static string PasswordLabel { get { return ResourceManager.GetString("PasswordLabel", Culture); } }
        internal static string Previous { get { return ResourceManager.GetString("Previous", Culture); } }
        internal static string PropertiesTitle { get { return ResourceManager.GetString("PropertiesTitle", Culture); } }
        internal static string SearchButtonText { get { return ResourceManager.GetString("SearchButtonText", Culture); } }
        internal static string Searching { get { return ResourceManager.GetString("Searching", Culture); } }
        internal static string ServerLabel { get { return ResourceManager.GetString("ServerLabel", Culture); } }
        internal static string StopButtonText { get { return ResourceManager.GetString("StopButtonText", Culture); } }
        /// <summary>
        /// Like its neighbours, this returns the stored text unchanged; any splitting or formatting
        /// is left to the code that reads it.
        /// </summary>
        internal static string SystemFileColumns { get { return ResourceManager.GetString("SystemFileColumns", Culture); } }
        internal static string SystemFiles { get { return ResourceManager.GetString("SystemFiles", Culture); } }
        internal static string TestResultColumns { get { return ResourceManager.GetString("TestResultColumns", Culture); } }
        internal static string TestResults { get { return ResourceManager.GetString("TestResults", Culture); } }
        internal static string Type { get { return ResourceManager.GetString("Type", Culture); } }
        internal static string TypeLabel { get { return ResourceManager.GetString("TypeLabel", Culture); } }
        internal static string UploadDone { get { return ResourceManager.GetString("UploadDone", Culture); } }
        internal static string UploadMenuText { get { return ResourceManager.GetString("UploadMenuText", Culture); } }
        internal static string UploadTitle { get { return ResourceManager.GetString("UploadTitle", Culture); } }
        internal static string Uploading { get { return ResourceManager.GetString("Uploading", Culture); } }
        internal static string UserLabel { get { return ResourceManager.GetString("UserLabel", Culture); } }
        internal static string Value { get { return ResourceManager.GetString("Value", Culture); } }
        internal static string VersionLabel { get { return ResourceManager.GetString("VersionLabel", Culture); } }
        /// <summary>
        /// GetObject returns null for a missing key, and casting that null to Bitmap gives null. A
        /// resource stored under this key as a different type throws InvalidCastException when it
        /// is read.
        /// </summary>
        internal static Bitmap ImageClose { get { return (Bitmap)ResourceManager.GetObject("ImageClose", Culture); } }
        internal static Bitmap ImageDownload { get { return (Bitmap)ResourceManager.GetObject("ImageDownload", Culture); } }
        internal static Bitmap ImageFind { get { return (Bitmap)ResourceManager.GetObject("ImageFind", Culture); } }
        internal static Bitmap ImageHome { get { return (Bitmap)ResourceManager.GetObject("ImageHome", Culture); } }
        internal static Bitmap ImageOpen { get { return (Bitmap)ResourceManager.GetObject("ImageOpen", Culture); } }
        internal static Bitmap ImageProperty { get { return (Bitmap)ResourceManager.GetObject("ImageProperty", Culture); } }
        internal static Bitmap ImageRefresh { get { return (Bitmap)ResourceManager.GetObject("ImageRefresh", Culture); } }
        internal static Bitmap ImageUpload { get { return (Bitmap)ResourceManager.GetObject("ImageUpload", Culture); } }
    }
}
