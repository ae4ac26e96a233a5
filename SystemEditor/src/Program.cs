using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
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

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            // One editor at a time: a second start hands its file to the running editor (see
            // MainForm.WndProc) and ends. Under Mono a named mutex is not shared between
            // processes, so every start goes on as its own editor there.
            bool firstStart;
            Mutex running = new Mutex(true, "SystemEditor.Running", out firstStart);
            if (!firstStart && HandOnToRunningEditor(Environment.GetCommandLineArgs()))
                return;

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

            while (true)
            {
                try
                {
                    Application.Run(MainForm.GetInstance());
                    break;
                }
                catch (Exception e)
                {
                    // Under Mono a command chosen with keys runs outside the window procedure that
                    // raises ThreadException, and its error leaves Run: it is reported the same way
                    // and Run goes on.
                    Application.OnThreadException(e);
                }
            }

            foreach (IExtension extension in Extensions)
                extension.Term();
            Settings.Flush();
            GC.KeepAlive(running);
        }

        /// <summary>
        /// Sends the file named on the command line (if any) to the main window of the editor
        /// already running, by WM_COPYDATA, and brings that window forward.
        /// </summary>
        private static bool HandOnToRunningEditor(string[] args)
        {
            Process current = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                if (process.Id == current.Id || process.MainWindowHandle == IntPtr.Zero)
                    continue;
                if (args.Length > 1)
                {
                    COPYDATASTRUCT data = new COPYDATASTRUCT();
                    data.lpData = Path.GetFullPath(args[1]);
                    data.cbData = Encoding.Default.GetByteCount(data.lpData) + 1;
                    SendMessage(process.MainWindowHandle, 0x004A, IntPtr.Zero, ref data);
                }
                SetForegroundWindow(process.MainWindowHandle);
                return true;
            }
            return false;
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
