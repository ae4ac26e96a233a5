/*
 * Holds the plug-in's dialogs and its entry point. Init stores the host framework in a static
 * field and registers a Tools menu item that opens the explorer. ConnectionInfo reads and writes
 * its settings through that field, so Init must run before any settings access. OptionForm edits a
 * working list of saved connections and writes it back only on OK. UpgradeFirmware copies a chosen
 * file to the analyzer on a background thread, checks the copy by listing the folder, and asks the
 * analyzer to restart. It then hands reconnection to Reconnect, whose events drive the status
 * label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SystemEditor.AT2500Comm.Properties;
using SystemEditor.Controls;
using UploadFirmware;

namespace SystemEditor.AT2500Comm.GUI
{
    /// <summary>
    /// A saved connection to an analyzer, kept in the settings (AT2500.Connections holds
    /// "name|ip|port" entries separated by ";", AT2500.LastUsed the name of the last one used).
    /// </summary>
    public class ConnectionInfo
    {
        public string Name;
        public string Ip;
        /// <summary>
        /// The port is kept as text; Add_Click stores the parsed number's ToString, so a typed
        /// "0502" is saved as "502".
        /// </summary>
        public string Port;

        public ConnectionInfo(string name, string ip, string port)
        {
            Name = name;
            Ip = ip;
            Port = port;
        }

        static ISettings Settings
        {
            // GetFramework returns null until Extension.Init has run, so settings calls made
            // before then fail on the null.
            get { return (ISettings)Extension.GetFramework(); }
        }

        public static ConnectionInfo[] Load()
        {
            List<ConnectionInfo> list = new List<ConnectionInfo>();
            foreach (string entry in (Settings.GetSetting("AT2500.Connections") ?? string.Empty).Split(';'))
            {
                string[] fields = entry.Split('|');
                // Entries without exactly three fields are dropped, such as "a|b" or a name
                // holding an extra '|'. Add_Click therefore rejects names containing '|' or ';'.
                if (fields.Length == 3)
                    list.Add(new ConnectionInfo(fields[0], fields[1], fields[2]));
            }
            return list.ToArray();
        }

        public static void Save(ConnectionInfo[] connections)
        {
            List<string> entries = new List<string>();
            foreach (ConnectionInfo conn in connections)
                entries.Add(conn.Name + "|" + conn.Ip + "|" + conn.Port);
            // An empty array stores an empty string, which Load reads back as no connections.
            Settings.SetSetting("AT2500.Connections", string.Join(";", entries.ToArray()));
        }

        public static ConnectionInfo LastUsed
        {
            get
            {
                string name = Settings.GetSetting("AT2500.LastUsed");
                // Array.Find returns the first connection with that exact name, or null when none
                // matches or the setting is absent.
                return Array.Find(Load(), conn => conn.Name == name);
            }
            // A null value clears the stored last-used name.
            set { Settings.SetSetting("AT2500.LastUsed", value == null ? string.Empty : value.Name); }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}:{2})", Name, Ip, Port);
        }
    }

    /// <summary>
    /// Remote setup: the saved connections, added, changed and removed; OK keeps them and
    /// chooses the selected one.
    /// </summary>
    public class OptionForm : Dialog
    {
        /// <summary>
        /// The list is the working copy of the saved connections: additions, changes and removals
        /// reach the settings only in OK_Click.
        /// </summary>
        private ListBox List = new ListBox();
        private TextBox NameBox = new TextBox();
        private TextBox IpBox = new TextBox();
        private TextBox PortBox = new TextBox();

        public OptionForm()
        {
            Text = Resources.RemoteSetup;
            ClientSize = new Size(420, 240);
            List.Bounds = new Rectangle(12, 12, 180, 180);
            // Items are ConnectionInfo objects, and the handlers below cast them back.
            List.Items.AddRange(ConnectionInfo.Load());
            List.SelectedIndexChanged += delegate
            {
                ConnectionInfo conn = List.SelectedItem as ConnectionInfo;
                // SelectedItem is null when nothing is selected, for example after Remove; the
                // fields then keep their last text.
                if (conn == null) return;
                NameBox.Text = conn.Name;
                IpBox.Text = conn.Ip;
                PortBox.Text = conn.Port;
            };
            Controls.Add(List);
            AddField(Resources.ConnectionName, NameBox, 12);
            AddField(Resources.IpAddress, IpBox, 58);
            AddField(Resources.PortNumber, PortBox, 104);
            AddButton(Resources.Add, new Rectangle(204, 156, 95, 24), Add_Click);
            // Remove deletes only from the working list, and the deletion is kept only if OK is
            // pressed.
            AddButton(Resources.Remove, new Rectangle(313, 156, 95, 24), delegate { if (List.SelectedIndex >= 0) List.Items.RemoveAt(List.SelectedIndex); });
            Button ok = AddButton(Resources.OK, new Rectangle(252, 204, 75, 24), OK_Click);
            // Cancel has no click handler; its DialogResult closes the modal dialog without saving
            // anything.
            Button cancel = AddButton(Resources.Cancel, new Rectangle(333, 204, 75, 24), null);
            cancel.DialogResult = DialogResult.Cancel;
            AcceptButton = ok;
            CancelButton = cancel;
            // Selecting the first item fills the three text boxes through the SelectedIndexChanged
            // handler.
            if (List.Items.Count > 0)
                List.SelectedIndex = 0;
        }

        private void AddField(string label, TextBox box, int top)
        {
            // Each label sits at the given top with its box 18 pixels below; the callers space the
            // fields 46 pixels apart (12, 58, 104).
            Controls.Add(new Label { Text = label, Bounds = new Rectangle(204, top, 204, 16) });
            box.Bounds = new Rectangle(204, top + 18, 204, 20);
            Controls.Add(box);
        }

        private Button AddButton(string text, Rectangle bounds, EventHandler click)
        {
            Button button = new Button { Text = text, Bounds = bounds };
            if (click != null)
                button.Click += click;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Adds the connection in the fields, or changes the one of the same name.
        /// </summary>
        private void Add_Click(object sender, EventArgs e)
        {
            int port;
            string name = NameBox.Text.Trim();
            // The check rejects an empty name, a name holding a settings separator, an empty IP,
            // and a port that is not an integer from 1 to 65535 (e.g. "70000"). The IP text is
            // only checked for being non-empty.
            if (name.Length == 0 || name.IndexOfAny(new char[] { '|', ';' }) >= 0 || IpBox.Text.Trim().Length == 0
                || !int.TryParse(PortBox.Text.Trim(), out port) || port <= 0 || port > 65535)
            {
                MessageBox.Show(this, Resources.InvalidConnection, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ConnectionInfo conn = new ConnectionInfo(name, IpBox.Text.Trim(), port.ToString());
            for (int i = 0; i < List.Items.Count; i++)
            {
                // Names are compared exactly and case-sensitively, so "Lab" and "lab" become two
                // entries.
                if (((ConnectionInfo)List.Items[i]).Name == name)
                {
                    // Replacing in place keeps the entry's position; reselecting it reloads the
                    // text boxes from the new object.
                    List.Items[i] = conn;
                    List.SelectedIndex = i;
                    return;
                }
            }
            List.SelectedIndex = List.Items.Add(conn);
        }

        private void OK_Click(object sender, EventArgs e)
        {
            ConnectionInfo[] connections = new ConnectionInfo[List.Items.Count];
            // The typed copy works because Load and Add_Click are the only sources of items, and
            // both add ConnectionInfo objects.
            List.Items.CopyTo(connections, 0);
            ConnectionInfo.Save(connections);
            // This is null when the list is empty or nothing is selected. LastUsed is not set
            // here.
            SelectedConnectionInfo = List.SelectedItem as ConnectionInfo;
            DialogResult = DialogResult.OK;
        }

        public ConnectionInfo SelectedConnectionInfo { get; private set; }
    }

    /// <summary>
    /// Upgrades the analyzer's firmware: sends the file into its Firmware folder, asks it to
    /// restart, then reconnects (Reconnect's waits).
    /// </summary>
    public class UpgradeFirmware : Dialog
    {
        private TextBox FileBox = new TextBox();
        private Button UpgradeButton = new Button();
        private ProgressBar Progress = new ProgressBar();
        private Label StatusLabel = new Label();
        private Reconnect _Reconnect;
        /// <summary>
        /// The starting status is Nomore. ShowStatus overwrites it, and the worker reads it after
        /// the copy to tell whether an error event arrived meanwhile.
        /// </summary>
        private UpgradeStatus _Status = UpgradeStatus.Nomore;

        public UpgradeFirmware()
        {
            Text = Resources.UpgradeFirmware;
            ClientSize = new Size(420, 150);
            Controls.Add(new Label { Text = Resources.FirmwareFile, Bounds = new Rectangle(12, 12, 396, 16) });
            FileBox.Bounds = new Rectangle(12, 30, 310, 20);
            Button browse = new Button { Text = "...", Bounds = new Rectangle(328, 29, 80, 22) };
            browse.Click += delegate
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        FileBox.Text = dialog.FileName;
            };
            Progress.Bounds = new Rectangle(12, 62, 396, 18);
            StatusLabel.Bounds = new Rectangle(12, 86, 396, 18);
            UpgradeButton.Text = Resources.Upgrade;
            UpgradeButton.Bounds = new Rectangle(252, 114, 75, 24);
            UpgradeButton.Click += new EventHandler(Upgrade_Click);
            Button close = new Button { Text = Resources.Close, Bounds = new Rectangle(333, 114, 75, 24), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { FileBox, browse, Progress, StatusLabel, UpgradeButton, close });
            CancelButton = close;
        }

        private void Upgrade_Click(object sender, EventArgs e)
        {
            // The dialog must be shown with an ExplorerForm as its Owner, or this cast fails.
            ExplorerForm explorer = (ExplorerForm)Owner;
            DrarorenFileSystem analyzer = explorer.RemoteFs;
            string file = FileBox.Text;
            // A missing file or a disconnected analyzer makes the click do nothing, with no
            // message.
            if (!File.Exists(file) || analyzer.Status != ServiceStatus.Connected)
                return;
            IFolderItem folder = analyzer.SystemRoot;
            // Without a Firmware folder the file goes into SystemRoot itself; if several match,
            // the last one listed wins.
            foreach (IFileItem item in folder.EnumItems())
                if (item.IsFolder && item.Name == "Firmware")
                    folder = (IFolderItem)item;

            // The button stays disabled until ShowStatus reaches Success or Nomore.
            UpgradeButton.Enabled = false;
            UploadFiles upload = new UploadFiles();
            upload.FileStatusChanged += delegate(FileUploadStatus status)
            {
                // Percent done, guarded against a zero total; 512 of 2048 bytes gives 25.
                Progress.Value = (int)(status.transfered * 100 / Math.Max(1, status.total));
            };
            upload.ErrorOccured += delegate(string message) { ShowStatus(UpgradeStatus.Nomore, message); };
            upload.FileUploadCompleted += delegate { ShowStatus(UpgradeStatus.Uploaded, null); };
            _Reconnect = new Reconnect();
            _Reconnect.ReconnectStatusChanged += new Reconnect.ReconnectEventHandler(Reconnect_StatusChanged);
            ShowStatus(UpgradeStatus.Uploading, null);

            Thread worker = new Thread(delegate()
            {
                long finished = 0;
                // The worker stops if the copy reports failure or an error event already set
                // Nomore. finished is passed by reference and later compared with the size the
                // analyzer lists.
                if (!upload.CopyFileItem(file, folder, new FileInfo(file).Length, ref finished) || _Status == UpgradeStatus.Nomore)
                    return;
                try
                {
                    // The upload checks the analyzer's CRC and reports a damaged file: then the
                    // file is not there whole, and the analyzer is not restarted.
                    if (!folder.EnumItems().Exists(item => item.Name == Path.GetFileName(file) && item.Size == finished))
                        throw new IOException(Resources.UploadFailed);
                    // The analyzer restarts only after its listing shows the file with the
                    // expected name and size.
                    analyzer.Reboot();
                }
                catch (Exception error)
                {
                    // Controls may only be touched on the UI thread, so the error is posted there
                    // with BeginInvoke.
                    BeginInvoke(new MethodInvoker(delegate { ShowStatus(UpgradeStatus.Nomore, error.Message); }));
                    return;
                }
                // This runs on the worker thread; progress comes back through
                // ReconnectStatusChanged.
                _Reconnect.ReconnectAnalyzer(analyzer, explorer);
            });
            // A background thread does not keep the process alive if the application exits
            // mid-upgrade.
            worker.IsBackground = true;
            worker.Start();
        }

        private void Reconnect_StatusChanged(ReconnectStatus status)
        {
            // Checked in order: success, then timeout, then a retry count above zero, else the
            // restart wait with its elapsed time.
            if (status.isConnectSuccess)
                ShowStatus(UpgradeStatus.Success, null);
            else if (status.isTimeout)
                ShowStatus(UpgradeStatus.Nomore, Resources.ReconnectFailed);
            else if (status.retryCount > 0)
                ShowStatus(UpgradeStatus.Reconnecting, string.Format(Resources.Reconnecting, status.retryCount));
            else
                ShowStatus(UpgradeStatus.Reconnecting, string.Format(Resources.Restarting, status.timeCount));
        }

        /// <summary>
        /// For Uploading, Uploaded and Success the text argument is replaced by fixed resource
        /// text; Nomore and Reconnecting show the text passed in.
        /// </summary>
        private void ShowStatus(UpgradeStatus status, string text)
        {
            _Status = status;
            switch (status)
            {
                case UpgradeStatus.Uploading: text = Resources.Uploading; break;
                case UpgradeStatus.Uploaded: text = Resources.Uploaded; break;
                case UpgradeStatus.Success: text = Resources.UpgradeDone; break;
            }
            StatusLabel.Text = text;
            // Uploading, Uploaded and Reconnecting leave the button disabled, so a second upgrade
            // cannot start over a running one.
            if (status == UpgradeStatus.Success || status == UpgradeStatus.Nomore)
                UpgradeButton.Enabled = true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (_Reconnect != null)
                _Reconnect.status.cancel = true;
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// The explorer's name and version.
    /// </summary>
    public class AboutForm : Dialog
    {
        public AboutForm()
        {
            Text = Resources.About;
            ClientSize = new Size(300, 100);
            Label label = new Label { Bounds = new Rectangle(12, 12, 276, 44) };
            // The version shown is that of the executing assembly, this plug-in.
            label.Text = Resources.ExplorerTitle + Environment.NewLine + "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            Button ok = new Button { Text = Resources.OK, Bounds = new Rectangle(213, 64, 75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { label, ok });
            // One button serves as both accept and cancel, so Enter and Esc both close the box.
            AcceptButton = CancelButton = ok;
        }
    }
}

namespace SystemEditor.AT2500Comm
{
    /// <summary>
    /// The plug-in: Tools > "AT2500 Explorer".
    /// </summary>
    public class Extension : IExtension
    {
        /// <summary>
        /// Static and set by Init, it is shared by every form and by ConnectionInfo's settings
        /// access.
        /// </summary>
        private static ISystemEditor Framework;

        public static ISystemEditor GetFramework()
        {
            return Framework;
        }

        public string Name { get { return Application.ProductName; } }
        public string Description { get { return Resources.ExplorerTitle; } }
        public string Company { get { return Application.CompanyName; } }
        public string Version { get { return Application.ProductVersion; } }

        public bool Init(ISystemEditor framework)
        {
            Framework = framework;
            framework.RegisterMenuItem(new ExplorerMenuItem());
            return true;
        }

        public bool Term()
        {
            return true;
        }

        private class ExplorerMenuItem : IMenuItem
        {
            public string Command { get { return Resources.ExplorerTitle; } }
            public Image Icon { get { return Resources.conn; } }
            public bool Visible { get { return true; } }
            public bool Enabled { get { return true; } }
            public MenuItemType Type { get { return MenuItemType.ToolSubMenuItem; } }
            /// <summary>
            /// No sub-items, so the entry is a single leaf under the Tools menu.
            /// </summary>
            public List<IMenuItem> SubItems { get { return null; } }

            public void OnInvoke(object sender, EventArgs e)
            {
                // Each invocation opens a new, non-modal explorer window; earlier ones are not
                // reused.
                new GUI.ExplorerForm().Show();
            }
        }
    }
}
