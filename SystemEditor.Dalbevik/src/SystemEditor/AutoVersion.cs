/*
 * Holds the version and build-date strings as fixed static values readable within the assembly.
 */
namespace SystemEditor
{
    static class AutoVersion
    {
        internal static string MajorVersion = "2.4";
        internal static string BuildVersion = "2.4.4";
        internal static string BuildDate = "2015/03/03";
    }
}
