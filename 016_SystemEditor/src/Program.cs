using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SystemEditor
{
    /// <summary>
    /// Starts the editor: settings, the host that plug-ins talk to, the plug-ins beside the exe,
    /// then the main window. At exit the plug-ins are terminated and the settings written.
    /// </summary>
    public static class Program
    {
        public static readonly string AppTitle = "System Editor";

        public static Framework Instance;

        internal static readonly List<IExtension> Extensions = new List<IExtension>();

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // As the .NET Framework does by default, an error in a command is reported and the
            // editor goes on (Mono would end the program).
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            Settings.Init();
            Instance = new Framework();
            FileServiceExtension.Init(Instance);
            LoadExtensions(Path.GetDirectoryName(Application.ExecutablePath));

            Application.Run(MainForm.GetInstance());

            foreach (IExtension extension in Extensions)
                extension.Term();
            Settings.Flush();
        }

        /// <summary>
        /// Creates every public IExtension found in the assemblies of the folder and calls Init.
        /// An assembly that cannot be loaded is skipped.
        /// </summary>
        internal static void LoadExtensions(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }

                foreach (Type type in types)
                {
                    if (type.IsClass && !type.IsAbstract && typeof(IExtension).IsAssignableFrom(type)
                        && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        IExtension extension = (IExtension)Activator.CreateInstance(type);
                        if (extension.Init(Instance))
                            Extensions.Add(extension);
                    }
                }
            }
        }
    }
}
