/*
 * Plugs system-file support into the editor framework. Init stores the framework in a static field
 * where other code can reach it, turns each subfolder of a SystemFiles folder beside the assembly
 * into a registered document factory, and registers the file handler.
 */
using System.IO;
using System.Reflection;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// The system-file plug-in: registers one document type per configuration folder found in
    /// "SystemFiles" beside this assembly, and the file handler for system files.
    /// </summary>
    public class Extension : IExtension
    {
        public static ISystemEditor Framework;

        public string Name
        {
            get { return "System File"; }
        }

        public string Description
        {
            get { return Properties.Resources.SystemFileEditor; }
        }

        public string Company
        {
            get { return Properties.Resources.Ralroro; }
        }

        public string Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public bool Init(ISystemEditor framework)
        {
            Framework = framework;
            // The path is built from the assembly's location rather than the working directory, so
            // it follows wherever the plug-in is installed.
            string root = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SystemFiles");
            if (Directory.Exists(root))
            {
                foreach (string folder in Directory.GetDirectories(root))
                {
                    SystemConfiguration configuration = SystemConfiguration.LoadFrom(folder);
                    // Folders that yield no configuration are skipped; a missing root skips them
                    // all, yet the file handler is still registered and Init still reports
                    // success.
                    if (configuration != null)
                        framework.RegisterDocumentFactory(configuration);
                }
            }
            framework.RegisterFileHandler(new SystemFileHandler());
            return true;
        }

        public bool Term()
        {
            return true;
        }
    }
}
