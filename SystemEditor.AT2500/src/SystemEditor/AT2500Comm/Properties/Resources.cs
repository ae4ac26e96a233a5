/*
 * Serves the localized strings and bitmaps of one embedded resource set through static properties,
 * each looking up the key that matches its own name. The ResourceManager is built on first use and
 * then reused by every property. Culture, when set, picks the language for all lookups; while it
 * is null, the manager falls back to the current UI culture. String properties call GetString, and
 * image properties call GetObject and cast the result to Bitmap.
 */
namespace SystemEditor.AT2500Comm.Properties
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
        /// Cached manager; it stays null until the ResourceManager property is first read.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's full name, or lookups fail with
                // MissingManifestResourceException when no fallback set can be found.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.AT2500Comm.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, so lookups follow the thread's current UI culture until a caller sets a
        /// culture here.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// Each key string must equal its entry in Resources.resx exactly, including case and
        /// spelling such as UnnableConnectAnalyzer. GetString returns null for a key that is
        /// absent, so a renamed entry surfaces as a null text rather than an exception.
        /// </summary>
        internal static string ConnectingToAnalyzer { get { return ResourceManager.GetString("ConnectingToAnalyzer", Culture); } }
        internal static string UnnableConnectAnalyzer { get { return ResourceManager.GetString("UnnableConnectAnalyzer", Culture); } }
        internal static string RemoteSetup { get { return ResourceManager.GetString("RemoteSetup", Culture); } }
        internal static string ConnectionName { get { return ResourceManager.GetString("ConnectionName", Culture); } }
        internal static string IpAddress { get { return ResourceManager.GetString("IpAddress", Culture); } }
        internal static string PortNumber { get { return ResourceManager.GetString("PortNumber", Culture); } }
        internal static string Add { get { return ResourceManager.GetString("Add", Culture); } }
        internal static string Remove { get { return ResourceManager.GetString("Remove", Culture); } }
        internal static string OK { get { return ResourceManager.GetString("OK", Culture); } }
        internal static string Cancel { get { return ResourceManager.GetString("Cancel", Culture); } }
        internal static string Close { get { return ResourceManager.GetString("Close", Culture); } }
        internal static string InvalidConnection { get { return ResourceManager.GetString("InvalidConnection", Culture); } }
        internal static string UpgradeFirmware { get { return ResourceManager.GetString("UpgradeFirmware", Culture); } }
        internal static string FirmwareFile { get { return ResourceManager.GetString("FirmwareFile", Culture); } }
        internal static string Upgrade { get { return ResourceManager.GetString("Upgrade", Culture); } }
        internal static string Uploading { get { return ResourceManager.GetString("Uploading", Culture); } }
        internal static string Uploaded { get { return ResourceManager.GetString("Uploaded", Culture); } }
        internal static string UploadFailed { get { return ResourceManager.GetString("UploadFailed", Culture); } }
        internal static string Restarting { get { return ResourceManager.GetString("Restarting", Culture); } }
        internal static string Reconnecting { get { return ResourceManager.GetString("Reconnecting", Culture); } }
        internal static string ReconnectFailed { get { return ResourceManager.GetString("ReconnectFailed", Culture); } }
        internal static string UpgradeDone { get { return ResourceManager.GetString("UpgradeDone", Culture); } }
        internal static string About { get { return ResourceManager.GetString("About", Culture); } }
        internal static string ExplorerTitle { get { return ResourceManager.GetString("ExplorerTitle", Culture); } }
        /// <summary>
        /// GetObject returns null for an absent key, and casting null gives a null Bitmap. An entry
        /// of another type throws InvalidCastException here.
        /// </summary>
        internal static Bitmap back { get { return (Bitmap)ResourceManager.GetObject("back", Culture); } }
        internal static Bitmap next { get { return (Bitmap)ResourceManager.GetObject("next", Culture); } }
        internal static Bitmap Delete { get { return (Bitmap)ResourceManager.GetObject("Delete", Culture); } }
        internal static Bitmap View { get { return (Bitmap)ResourceManager.GetObject("View", Culture); } }
        internal static Bitmap conn { get { return (Bitmap)ResourceManager.GetObject("conn", Culture); } }
        internal static Bitmap disconn { get { return (Bitmap)ResourceManager.GetObject("disconn", Culture); } }
    }
}
