/*
 * Stores the ISystemEditor passed to Init; Framework stays null until Init runs.
 */
using System.Windows.Forms;

namespace SystemEditor 
{
    public class FileServiceExtension
    {
        internal static ISystemEditor Framework;

        public static void Init(ISystemEditor framework)
        {
            Framework = framework;
        }

    }
}
