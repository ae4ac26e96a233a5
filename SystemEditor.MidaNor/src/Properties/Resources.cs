/*
 * Looks up the MidaNor part's text and images by key in the resources embedded in its own
 * assembly, using the culture held in Culture. The ResourceManager getter builds one manager on
 * first use and keeps it in resourceMan, and every other getter goes through it, passing its own
 * name as the key. Each value is read again on every access rather than cached, so a change of
 * Culture shows at the next read. String getters return what GetString gives; image getters cast
 * what GetObject gives to Bitmap.
 */
namespace SystemEditor.MidaNor.Properties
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
        /// Null until ResourceManager is first read; after that it holds the single manager that
        /// all lookups share.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name must equal the manifest name of the embedded resources, or lookups
                // throw MissingManifestResourceException; the manager is built only once, then
                // reused.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.MidaNor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, in which case ResourceManager uses the current thread's UI culture at
        /// each read and falls back to the neutral resources when a key has no entry for that
        /// culture. This property is separate from the one of the same name in the SystemFile part.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// A key with no entry in any culture makes GetString return null rather than throw.
        /// </summary>
        internal static string TableHeader { get { return ResourceManager.GetString("TableHeader", Culture); } }
        internal static string InvalidPlanName { get { return ResourceManager.GetString("InvalidPlanName", Culture); } }
        internal static string DuplicateName { get { return ResourceManager.GetString("DuplicateName", Culture); } }
        internal static string TablePlanNameRegexp { get { return ResourceManager.GetString("TablePlanNameRegexp", Culture); } }
        internal static string MidaNor { get { return ResourceManager.GetString("MidaNor", Culture); } }
        internal static string InvalidMidaNor { get { return ResourceManager.GetString("InvalidMidaNor", Culture); } }
        internal static string CompanyShortName { get { return ResourceManager.GetString("CompanyShortName", Culture); } }
        internal static string ChannelHasExisted { get { return ResourceManager.GetString("ChannelHasExisted", Culture); } }
        internal static string Warning { get { return ResourceManager.GetString("Warning", Culture); } }
        internal static string NA { get { return ResourceManager.GetString("NA", Culture); } }
        internal static string TooManyChannels { get { return ResourceManager.GetString("TooManyChannels", Culture); } }
        internal static string MidaNorChannelPlans { get { return ResourceManager.GetString("MidaNorChannelPlans", Culture); } }
        internal static string OpenDocFilters { get { return ResourceManager.GetString("OpenDocFilters", Culture); } }
        /// <summary>
        /// Name through Channels are read by PlansInfomation as the titles of its list columns, in
        /// this order.
        /// </summary>
        internal static string Name { get { return ResourceManager.GetString("Name", Culture); } }
        internal static string Description { get { return ResourceManager.GetString("Description", Culture); } }
        internal static string Author { get { return ResourceManager.GetString("Author", Culture); } }
        internal static string CountryCode { get { return ResourceManager.GetString("CountryCode", Culture); } }
        internal static string Channels { get { return ResourceManager.GetString("Channels", Culture); } }
        internal static string EditChannel { get { return ResourceManager.GetString("EditChannel", Culture); } }
        internal static string InsertChannel { get { return ResourceManager.GetString("InsertChannel", Culture); } }
        internal static string Number { get { return ResourceManager.GetString("Number", Culture); } }
        internal static string ChannelName { get { return ResourceManager.GetString("ChannelName", Culture); } }
        internal static string Modulation { get { return ResourceManager.GetString("Modulation", Culture); } }
        internal static string Frequency { get { return ResourceManager.GetString("Frequency", Culture); } }
        internal static string Tested { get { return ResourceManager.GetString("Tested", Culture); } }
        internal static string Channel { get { return ResourceManager.GetString("Channel", Culture); } }
        internal static string InvalidNumber { get { return ResourceManager.GetString("InvalidNumber", Culture); } }
        /// <summary>
        /// A missing image gives null, as null casts to Bitmap; a resource of another type throws
        /// InvalidCastException.
        /// </summary>
        internal static Bitmap Insert_Row { get { return (Bitmap)ResourceManager.GetObject("Insert_Row", Culture); } }
        internal static Bitmap Edit_Table { get { return (Bitmap)ResourceManager.GetObject("Edit_Table", Culture); } }
        internal static Bitmap Delete_Row { get { return (Bitmap)ResourceManager.GetObject("Delete_Row", Culture); } }
        internal static Bitmap csv { get { return (Bitmap)ResourceManager.GetObject("csv", Culture); } }
    }
}
