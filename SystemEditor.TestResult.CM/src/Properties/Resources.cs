/*
 * Resolves this assembly's localized strings by name through one lazily created ResourceManager,
 * looking each up in Culture.
 */
namespace SystemEditor.TestResult.CM.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of this part, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Built on first access and then reused; the base name must match the embedded
                // resource's full name, or every lookup fails.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SystemEditor.TestResult.CM.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// When left null, lookups use the thread's current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        internal static string OpenDocFilters { get { return ResourceManager.GetString("OpenDocFilters", Culture); } }
        internal static string ReporterNotSupported { get { return ResourceManager.GetString("ReporterNotSupported", Culture); } }
        internal static string TestResult { get { return ResourceManager.GetString("TestResult", Culture); } }
    }
}
