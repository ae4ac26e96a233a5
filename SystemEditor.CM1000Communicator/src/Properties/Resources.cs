/*
 * Gives typed access to the strings and bitmaps embedded under the name
 * "SystemEditor.CM1000Communicator.Properties.Resources" in this class's assembly. One
 * ResourceManager is created on first use and shared by every property. Each property asks that
 * manager for the entry under its key in the culture held by Culture. No value is cached here, so
 * each read is a fresh lookup and a change of Culture takes effect on the next read.
 */
namespace SystemEditor.CM1000Communicator.Properties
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
        /// Stays null until ResourceManager is first read, and is then reused for the life of the
        /// process.
        /// </summary>
        static ResourceManager resourceMan;

        /// <summary>
        /// Every string and bitmap property goes through this getter, so the base name and assembly
        /// given here decide where all lookups search.
        /// </summary>
        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built lazily on the first read rather than in a static constructor; no lock
                // guards the null test.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.CM1000Communicator.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// When this is null, ResourceManager uses the current UI culture. Setting it switches
        /// every later lookup, because each property passes it on each read.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each string property reads the entry whose key is the property's own name. GetString
        /// returns null when no entry has that key in the requested culture or its fallbacks, and
        /// callers receive that null as it is.
        /// </summary>
        internal static string AnotherTaskInProgress { get { return ResourceManager.GetString("AnotherTaskInProgress", Culture); } }
        internal static string CM1000Communicator { get { return ResourceManager.GetString("CM1000Communicator", Culture); } }
        internal static string Canceling { get { return ResourceManager.GetString("Canceling", Culture); } }
        internal static string Close { get { return ResourceManager.GetString("Close", Culture); } }
        internal static string Completed { get { return ResourceManager.GetString("Completed", Culture); } }
        internal static string ConnectFailed { get { return ResourceManager.GetString("ConnectFailed", Culture); } }
        internal static string Connecting { get { return ResourceManager.GetString("Connecting", Culture); } }
        internal static string Error { get { return ResourceManager.GetString("Error", Culture); } }
        internal static string ExportFailed { get { return ResourceManager.GetString("ExportFailed", Culture); } }
        internal static string ExportSuccessfully { get { return ResourceManager.GetString("ExportSuccessfully", Culture); } }
        internal static string Exporting { get { return ResourceManager.GetString("Exporting", Culture); } }
        internal static string FileError { get { return ResourceManager.GetString("FileError", Culture); } }
        internal static string ImportCheckSumError { get { return ResourceManager.GetString("ImportCheckSumError", Culture); } }
        internal static string ImportCompleted { get { return ResourceManager.GetString("ImportCompleted", Culture); } }
        internal static string ImportError { get { return ResourceManager.GetString("ImportError", Culture); } }
        internal static string ImportTimeOut { get { return ResourceManager.GetString("ImportTimeOut", Culture); } }
        internal static string Importing { get { return ResourceManager.GetString("Importing", Culture); } }
        internal static string ImportingInfo { get { return ResourceManager.GetString("ImportingInfo", Culture); } }
        internal static string NewImportFolder { get { return ResourceManager.GetString("NewImportFolder", Culture); } }
        internal static string NoTestResult { get { return ResourceManager.GetString("NoTestResult", Culture); } }
        internal static string OpenFileError { get { return ResourceManager.GetString("OpenFileError", Culture); } }
        internal static string OptionPageCaption { get { return ResourceManager.GetString("OptionPageCaption", Culture); } }
        internal static string RS232Device { get { return ResourceManager.GetString("RS232Device", Culture); } }
        internal static string SerialPortInUse { get { return ResourceManager.GetString("SerialPortInUse", Culture); } }
        /// <summary>
        /// These keys follow the same pattern: the property name is the key, and the value is read
        /// anew on each access.
        /// </summary>
        internal static string T41Info { get { return ResourceManager.GetString("T41Info", Culture); } }
        internal static string T42Info { get { return ResourceManager.GetString("T42Info", Culture); } }
        internal static string T43Info { get { return ResourceManager.GetString("T43Info", Culture); } }
        internal static string T44Info { get { return ResourceManager.GetString("T44Info", Culture); } }
        internal static string T45Info { get { return ResourceManager.GetString("T45Info", Culture); } }
        internal static string T46Info { get { return ResourceManager.GetString("T46Info", Culture); } }
        internal static string T47Info { get { return ResourceManager.GetString("T47Info", Culture); } }
        internal static string T48Info { get { return ResourceManager.GetString("T48Info", Culture); } }
        internal static string T49Info { get { return ResourceManager.GetString("T49Info", Culture); } }
        internal static string T50Info { get { return ResourceManager.GetString("T50Info", Culture); } }
        internal static string T51Info { get { return ResourceManager.GetString("T51Info", Culture); } }
        internal static string T52Info { get { return ResourceManager.GetString("T52Info", Culture); } }
        internal static string T53Info { get { return ResourceManager.GetString("T53Info", Culture); } }
        internal static string T54Info { get { return ResourceManager.GetString("T54Info", Culture); } }
        internal static string T55Info { get { return ResourceManager.GetString("T55Info", Culture); } }
        internal static string T59Info { get { return ResourceManager.GetString("T59Info", Culture); } }
        internal static string T60Info { get { return ResourceManager.GetString("T60Info", Culture); } }
        internal static string T61Info { get { return ResourceManager.GetString("T61Info", Culture); } }
        internal static string T62Info { get { return ResourceManager.GetString("T62Info", Culture); } }
        internal static string T63Info { get { return ResourceManager.GetString("T63Info", Culture); } }
        internal static string T64Info { get { return ResourceManager.GetString("T64Info", Culture); } }
        internal static string T65Info { get { return ResourceManager.GetString("T65Info", Culture); } }
        internal static string T66Info { get { return ResourceManager.GetString("T66Info", Culture); } }
        /// <summary>
        /// The bitmap getters fetch the object stored under the key and cast it to Bitmap. A
        /// missing entry gives null, and an entry of another type throws InvalidCastException on
        /// the cast.
        /// </summary>
        internal static Bitmap RS232 { get { return (Bitmap)ResourceManager.GetObject("RS232", Culture); } }
        internal static Bitmap TaskSuccess { get { return (Bitmap)ResourceManager.GetObject("TaskSuccess", Culture); } }
        internal static Bitmap TaskError { get { return (Bitmap)ResourceManager.GetObject("TaskError", Culture); } }
    }
}
