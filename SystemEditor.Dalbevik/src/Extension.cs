/*
 * Plugs the server module into the host editor. Init keeps the host in a static field for the
 * other classes, then registers a file handler and a Tools menu entry that opens an explorer
 * window. TransError turns failures of server calls into messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Dalbevik
{
    /// <summary>
    /// The plug-in: registers the "Upload" context entry for system files and the Tools menu
    /// entry that opens the server explorer.
    /// </summary>
    public class Extension : IExtension
    {
        /// <summary>
        /// Set by Init; GetFramework returns null until then, and other classes cast it to
        /// ISettings to read and store options.
        /// </summary>
        private static ISystemEditor Framework;

        public static ISystemEditor GetFramework()
        {
            return Framework;
        }

        public static string ModuleTitle
        {
            get { return Properties.Resources.ModuleTitle; }
        }

        public string Name { get { return Application.ProductName; } }
        public string Description { get { return ModuleTitle; } }
        public string Company { get { return Application.CompanyName; } }
        public string Version { get { return Application.ProductVersion; } }

        public bool Init(ISystemEditor framework)
        {
            Framework = framework;
            framework.RegisterFileHandler(new FileHandler());
            framework.RegisterMenuItem(new ExplorerMenuItem());
            // Always reports success; Term likewise has nothing to release.
            return true;
        }

        public bool Term()
        {
            return true;
        }

        private class ExplorerMenuItem : IMenuItem
        {
            public string Command { get { return ModuleTitle; } }
            public Image Icon { get { return Properties.Resources.ImageHome; } }
            public bool Visible { get { return true; } }
            public bool Enabled { get { return true; } }
            public MenuItemType Type { get { return MenuItemType.ToolSubMenuItem; } }
            /// <summary>
            /// Null means the entry has no submenu.
            /// </summary>
            public List<IMenuItem> SubItems { get { return null; } }

            public void OnInvoke(object sender, EventArgs e)
            {
                // Each choice opens a new, modeless explorer window.
                new ExplorerForm().Show();
            }
        }
    }

    /// <summary>
    /// The text shown for a failed call to the server, by the kind of failure.
    /// </summary>
    public static class TransError
    {
        /// <summary>
        /// The first type in this chain that matches picks the resource text, which receives the
        /// exception's message as its {0}. Any other exception gives the transport text.
        /// </summary>
        public static string ToString(Exception error)
        {
            string text;
            if (error is RalroRo.Dalbevik.SessionException)
                text = Properties.Resources.ErrorLogin;
            else if (error is RalroRo.Dalbevik.ResultException)
                text = Properties.Resources.ErrorRefused;
            else if (error is RalroRo.Dalbevik.ConnectException)
                text = Properties.Resources.ErrorConnect;
            else if (error is RalroRo.Dalbevik.TimeoutException)
                text = Properties.Resources.ErrorTimeout;
            else if (error is RalroRo.Dalbevik.AbortedException)
                text = Properties.Resources.ErrorAborted;
            else if (error is RalroRo.Dalbevik.FileException)
                text = Properties.Resources.ErrorFile;
            else
                text = Properties.Resources.ErrorTransport;
            return string.Format(text, error.Message);
        }
    }
}
