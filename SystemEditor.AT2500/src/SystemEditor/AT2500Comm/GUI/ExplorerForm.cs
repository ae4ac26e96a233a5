/*
 * Hosts a two-pane explorer that moves files between the local file system and a remote
 * DrarorenFileSystem, with each pane driven by a FolderBrowser and an address combo box. The
 * remote side runs a small connection state machine (0 disconnected, 1 connecting, 2 connected)
 * that is advanced by the remote file system's StatusChanged and ConnectCompleted events and
 * reflected into menus, toolbar and status bar. Connections are started from saved ConnectionInfo
 * entries or the option dialog through ConnectTo. Command availability is not set per click but
 * recomputed on every Application.Idle pass from the current selections, folder permissions,
 * connection state and clipboard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.AT2500Comm.Properties;
using SystemEditor.Sidebar;

namespace SystemEditor.AT2500Comm.GUI
{
    #region ExplorerForm class

    public partial class ExplorerForm : Form
    {
        /// <summary>
        /// Context-menu entries added to the browsers at start-up; kept as fields so
        /// UpdateCommandUI can enable them together with the matching toolbar buttons and main-menu
        /// items.
        /// </summary>
        private ToolStripMenuItem uploadMenuItem;
        private ToolStripMenuItem downloadMenuItem;

        DrarorenFileSystem m_remoteFs;
        /// <summary>
        /// Connection state read by IsConnecting, IsConnected and IsDisconnected: 0 disconnected, 1
        /// connecting, 2 connected; only SetConnecting and SetConnected write it.
        /// </summary>
        int m_connectionStatus;

        /// <summary>
        /// 远程文件系统。
        /// </summary>
        public DrarorenFileSystem RemoteFs
        {
            get {
                return m_remoteFs;
            }
        }

        private bool IsConnecting
        {
            get { return m_connectionStatus == 1; }
        }

        private bool IsConnected
        {
            get { return m_connectionStatus == 2; }
        }

        private bool IsDisconnected
        {
            get { return m_connectionStatus == 0; }
        }

        /// <summary>
        /// Reads m_remoteFs.ServerAddress for the message, so the address must already be set, as
        /// ConnectTo does before calling this.
        /// </summary>
        private void SetConnecting()
        {
            m_connectionStatus = 1;
            UpdateConnectionUI();
            UpdateRemoteStatusText();
            ConnectStatus.Text = String.Format(Resources.ConnectingToAnalyzer, m_remoteFs.ServerAddress);
            // The label and marquee progress bar stay visible until SetConnected hides them,
            // whichever way the attempt ends.
            ConnectStatus.Visible = RemoteProgress.Visible = true;
        }

        /// <summary>
        /// Any result other than success returns to 0, so a failed attempt and a disconnect end in
        /// the same state; the remote path label is made visible here and first shown after the
        /// first call.
        /// </summary>
        private void SetConnected(bool conn)
        {
            m_connectionStatus = conn ? 2 : 0;
            ConnectStatus.Visible = RemoteProgress.Visible = false;
            RemotePath.Visible = true;
            UpdateConnectionUI();
            UpdateRemoteStatusText();
        }

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because InitFileSystems wires events on the designer
        /// controls; SetConnected(false) then puts every connection control into the disconnected
        /// layout.
        /// </summary>
        public ExplorerForm()
        {
            InitializeComponent();

            InitFileSystems();
            SetConnected(false);
            // From here UpdateCommandUI runs on each idle pass of the message loop, which is what
            // keeps button and menu enabled states current.
            Application.Idle += new EventHandler(OnApplicationIdle);
        }

        private void OnApplicationIdle(object sender, EventArgs e)
        {
            UpdateCommandUI();
        }

        #endregion Constructors

        #region Init Functions

        /// <summary>
        /// Creates the remote file system before InitRemoteComboBox, which reads its Status; the
        /// combo box stays empty at this point unless that status is already Connected.
        /// </summary>
        private void InitFileSystems()
        {
            LocalBrowser.FolderChangedHandler += new EventHandler(LocalBrowser_FolderChanged);

            this.uploadMenuItem = new ToolStripMenuItem("Upload", null, this.Send_MenuClick);
            this.LocalBrowser.AddMenuItem(new ToolStripMenuItem[] { uploadMenuItem });

            RemoteBrowser.FolderChangedHandler += new EventHandler(RemoteBrowser_FolderChanged);

            this.downloadMenuItem = new ToolStripMenuItem("Download", null, this.Receive_MenuClick);
            this.RemoteBrowser.AddMenuItem(new ToolStripMenuItem[] { downloadMenuItem });

            m_remoteFs = new DrarorenFileSystem();
            m_remoteFs.ConnectCompleted += new EventHandler(RemoteFileSystem_ConnectCompleted);
            m_remoteFs.StatusChanged += new ServiceStatusHandler(RemoteFileSystem_StatusChanged);
            m_remoteFs.ErrorOccurred += new ErrorEventHandler(RemoteFileSystem_ErrorOccurred);

            InitLocalComboBox();
            InitRemoteComboBox();
            InitStatusBar();
        }

        private void InitStatusBar()
        {
            // Stretches the progress bar over the space right of the remote status label;
            // MainContainer_SplitterMoved recomputes this with a 20-pixel margin.
            RemoteProgress.Width = StatusBar.Width - RemoteStatus.Bounds.Right;
        }

        /// <summary>
        /// Fills the local address list in a fixed order: Desktop, My Documents, Computer, the
        /// file-system drives under Computer, Network, then Desktop subfolders; the third argument
        /// to each item is 0 for Desktop, 2 for drives and 1 for the rest.
        /// </summary>
        private void InitLocalComboBox()
        {
            LocalComboBox.ImageListHandle = SystemImages.SmallImageList.Handle;

            SystemEditorLog.Write("======================InitLocalComboBox () start======================");

            IFolderItem local = SystemEditor.FileService.LocalFileSystem.GetFolder(SpecialFolder.Desktop);
            LocalComboBox.Items.Add(
                new ImageComboBoxItem(local.Name, local.Icon, 0, local));

            SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                , local.Name
                , local.Icon.ToString()));


            IFolderItem personal = SystemEditor.FileService.LocalFileSystem.GetFolder(SpecialFolder.MyDocuments);
            LocalComboBox.Items.Add(
                new ImageComboBoxItem(personal.Name, personal.Icon, 1, personal));

            SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                , personal.Name
                , personal.Icon.ToString()));

            IFolderItem computer = SystemEditor.FileService.LocalFileSystem.GetFolder(SpecialFolder.MyComputer);
            LocalComboBox.Items.Add(
                new ImageComboBoxItem(computer.Name, computer.Icon, 1, computer));

            SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                , computer.Name
                , computer.Icon.ToString()));

            // Only entries that are folders and that LocalFileSystem.IsFileSystem accepts become
            // list items; other Computer children are skipped.
            List<IFileItem> computerItems = computer.EnumItems();

            foreach (IFileItem item in computerItems)
            {
                if (item.IsFolder &&
                    SystemEditor.FileService.LocalFileSystem.IsFileSystem(item))
                {
                    LocalComboBox.Items.Add(
                        new ImageComboBoxItem(item.Name, item.Icon, 2, item)
                        );

                    SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                    , item.Name
                    , item.Icon.ToString()));
                }
            }
            IFolderItem networkRoot = SystemEditor.FileService.LocalFileSystem.GetFolder(SpecialFolder.Network);
            LocalComboBox.Items.Add(
                new ImageComboBoxItem(networkRoot.Name, networkRoot.Icon, 1, networkRoot));

            SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                , networkRoot.Name
                , networkRoot.Icon.ToString()));

            foreach (IFileItem item in local.EnumItems())
            {
                // My Documents is already listed above, so a Desktop child with the same path is
                // left out to avoid a duplicate entry.
                if (item.IsFolder &&
                    SystemEditor.FileService.LocalFileSystem.IsFileSystem(item) &&
                    item.Path != personal.Path)
                {
                    LocalComboBox.Items.Add(
                        new ImageComboBoxItem(item.Name, item.Icon, 1, item)
                        );

                    SystemEditorLog.Write(string.Format("name={0} iconIndex={1}"
                    , item.Name
                    , item.Icon.ToString()));
                }
            }

            SystemEditorLog.Write("======================InitLocalComboBox () end======================");

            // A saved workspace path takes priority: the browser navigates there directly and the
            // method returns early, leaving the combo box selection and image untouched.
            ISettings settings = (ISettings)Extension.GetFramework();
            string sPath = settings.GetSetting("WorkspacePath");

            if (!string.IsNullOrEmpty(sPath))
            {
                LocalBrowser.Navigate(SystemEditor.FileService.LocalFileSystem.GetFolder(sPath));
                return;
            }
            else
            {
                // Index 2 is the Computer entry (after Desktop and My Documents); setting it
                // raises LocalComboBox_SelectedChanged, which navigates the local browser there.
                LocalComboBox.SelectedIndex = 2;
            }

            LocalComboBox.TextImageIndex = computer.Icon;
        }

        /// <summary>
        /// Lists the remote root followed by its immediate subfolders, and only while the service
        /// reports Connected; otherwise just the list's image settings are applied and no items are
        /// added.
        /// </summary>
        private void InitRemoteComboBox()
        {
            int imageIndex = SystemImages.GetDefaultFolderImageIndex(false, false);
            int networkFolder = SystemImages.GetImageIndex(SpecialFolder.Network);
            RemoteComboBox.ImageListHandle = SystemImages.SmallImageList.Handle;
            RemoteComboBox.TextImageIndex = networkFolder;

            if (m_remoteFs.Status == ServiceStatus.Connected)
            {
                List<IFileItem> items = m_remoteFs.SystemRoot.EnumItems();

                RemoteComboBox.Items.Add(
                    new ImageComboBoxItem(
                    m_remoteFs.SystemRoot.Name,       // display text
                    networkFolder, 0, m_remoteFs.SystemRoot)       // image Index
                    );

                IFolderItem folder;
                foreach (IFileItem item in items)
                {
                    if (item.IsFolder)
                    {
                        folder = (IFolderItem)item;
                        RemoteComboBox.Items.Add(new ImageComboBoxItem(
                          folder.Name, imageIndex, 1, folder));
                    }
                }

                // Selecting the root raises RemoteCombox_SelectedChanged, which navigates
                // RemoteBrowser to it; this gives RemoteBrowser.CurrentFolder a value before the
                // connected status text reads it.
                RemoteComboBox.SelectedIndex = 0;
                RemoteComboBox.TextImageIndex = networkFolder;
            }
        }
        #endregion // Init Functions

        #region Remote File System Events

        /// <summary>
        /// Completion of an attempt that did not leave the form in the connected state is treated
        /// as a failure: the UI returns to disconnected and an error box names the server address.
        /// </summary>
        public void RemoteFileSystem_ConnectCompleted(object sender, EventArgs e)
        {
            if (!IsConnected)
            {
                SetConnected(false);
                MessageBox.Show(String.Format(Resources.UnnableConnectAnalyzer, m_remoteFs.ServerAddress),
                     "Remote Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void RemoteFileSystem_StatusChanged(object sender, ServiceStatusArgs e)
        {
            // The list is filled before SetConnected(true) because the connected branch of
            // UpdateRemoteStatusText reads RemoteBrowser.CurrentFolder.Path, which the root
            // navigation sets.
            if (e.Status == ServiceStatus.Connected)
            {
                InitRemoteComboBox();
                SetConnected(true);
            }
            else
            {
                // Every status other than Connected clears the remote pane and its list, so the
                // next connection rebuilds the list from an empty state.
                SetConnected(false);
                RemoteBrowser.Navigate(null);
                RemoteComboBox.Items.Clear();
            }
        }

        private void RemoteFileSystem_ErrorOccurred(object sender, ErrorEventArgs e)
        {
            MessageBox.Show(e.Error.Message, "Remote Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #endregion // Remote File System Events

        #region Connection Utility Functions

        /// <summary>
        /// The port string goes through int.Parse, so a non-numeric port throws before ConnectAsync
        /// is called and the connection state stays unchanged.
        /// </summary>
        private void ConnectTo(ConnectionInfo conn)
        {
            m_remoteFs.ServerAddress = conn.Ip;
            m_remoteFs.ServerPort = int.Parse(conn.Port);

            // The asynchronous connect is started first and the UI switches to connecting right
            // after; the result arrives later through StatusChanged and ConnectCompleted.
            m_remoteFs.ConnectAsync();
            SetConnecting();

            // Recorded as the last used entry even though the attempt may still fail.
            ConnectionInfo.LastUsed = conn;
        }

        #endregion // Connection Utility Functions

        #region Connection Events

        private void RemoteSetup_MenuClick(object sender, EventArgs e)
        {
            OptionForm g = new OptionForm();

            g.ShowDialog(this);
        }

        private void upgradeFirmwareMenuItem_Click(object sender, EventArgs e)
        {
            UpgradeFirmware g = new UpgradeFirmware();

            g.ShowDialog(this);
        }

        /// <summary>
        /// Rebuilds the Remote menu on each opening so it reflects the currently saved connections;
        /// the Connect item shows the last used name, e.g. "Connect (Lab)", or plain "Connect" when
        /// there is none.
        /// </summary>
        private void RemoteMenu_Opening(object sender, EventArgs e)
        {
            ConnectionInfo last = ConnectionInfo.LastUsed;
            string text = last != null ? String.Format("Connect ({0})", last.Name) : "Connect";
            ConnectLastMenuItem.Text = text;
            ConnectLastMenuItem.Tag = last;

            ConnectUsingMenuItem.DropDownItems.Clear();
            ToolStripItem item;
            foreach (ConnectionInfo conn in ConnectionInfo.Load())
            {
                item = ConnectUsingMenuItem.DropDownItems.Add(conn.Name, null, Item_DropDownClicked);
                item.Tag = conn;
            }
        }

        /// <summary>
        /// When saved connections exist, the submenu entries do the connecting; a click on the
        /// parent only acts when the submenu is empty, falling back to the Connect button logic.
        /// </summary>
        private void ConnectUsing_MenuClick(object sender, EventArgs e)
        {
            if (ConnectUsingMenuItem.DropDownItems.Count == 0)
            {
                ConnectButton_ButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Without a last used connection this routes to ConnectButton_ButtonClick, which opens the
        /// option dialog.
        /// </summary>
        private void ConnectLast_MenuClick(object sender, EventArgs e)
        {
            ConnectionInfo conn = ConnectionInfo.LastUsed;

            if (conn != null)
            {
                ConnectTo(conn);
            }
            else
            {
                ConnectButton_ButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Rebuilt on every opening: one entry per saved connection, a separator only when at least
        /// one exists, then a Remote Setup entry that reuses the menu item's text and handler.
        /// </summary>
        private void ConnectButton_DropDownOpening(object sender, EventArgs e)
        {
            ConnectButton.DropDownItems.Clear();
            int connCount = ConnectionInfo.Load().Length;
            ToolStripItem item;

            foreach (ConnectionInfo conn in ConnectionInfo.Load())
            {
                item = ConnectButton.DropDownItems.Add(conn.Name, null, Item_DropDownClicked);
                item.Tag = conn;
            }

            if (connCount > 0)
            {
                ConnectButton.DropDownItems.Add(new ToolStripSeparator());
            }

            ConnectButton.DropDownItems.Add(RemoteSetupMenuItem.Text, null, RemoteSetup_MenuClick);
        }

        /// <summary>
        /// Shared by the Remote menu and the Connect drop-down; each entry carries its
        /// ConnectionInfo in Tag, set when the list was built.
        /// </summary>
        private void Item_DropDownClicked(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;

            if (item == null)
            {
                return;
            }

            ConnectTo(item.Tag as ConnectionInfo);
        }

        private void ConnectButton_ButtonClick(object sender, EventArgs e)
        {
            // auto open config dlg if no connection config data exists
            if (ConnectionInfo.LastUsed == null)
            {
                OptionForm g = new OptionForm();
                DialogResult ret = g.ShowDialog(this);
                // The dialog's selection is used only when the dialog returned OK and a connection
                // was chosen; cancelling leaves the form disconnected.
                ConnectionInfo conn = g.SelectedConnectionInfo;

                if (ret == DialogResult.OK && conn != null)
                {
                    ConnectTo(conn);
                }

                return;
            }

            // use last conn
            ConnectTo(ConnectionInfo.LastUsed);
        }

        /// <summary>
        /// Only asks the service to disconnect; the UI follows once StatusChanged reports a status
        /// other than Connected.
        /// </summary>
        private void Disconnect_MenuClick(object sender, EventArgs e)
        {
            if (m_remoteFs != null)
            {
                m_remoteFs.Disconnect();
            }
        }
        #endregion // Connection Events

        #region Copy Events
        /// <summary>
        /// Global copy  in main menu 
        /// </summary>
        private void CopyMenuItem_Click(object sender, EventArgs e)
        {
            // The shortcut can reach this handler, so the enabled state computed by
            // UpdateCommandUI is checked again here.
            if (!CopyMenuItem.Enabled)
            {
                return;
            }

            // A browser counts as the target when it holds focus in one of its child controls.
            bool local = LocalBrowser.ActiveControl != null;
            bool remote = RemoteBrowser.ActiveControl != null;

            if (local)
            {
                LocalBrowser.ItemContext_Copy(sender, e);
            }

            if (remote)
            {
                RemoteBrowser.ItemContext_Copy(sender, e);
            }
        }
        #endregion // Copy Events

        #region Cut Events
        /// <summary>
        /// Global cut  in main manu 
        /// </summary>
        private void CutMenuItem_Click(object sender, EventArgs e)
        {
            if (!CutMenuItem.Enabled)
            {
                return;
            }

            // Same focus test as copy; UpdateCommandUI enables cut only when the focused side's
            // selection is both readable and removable.
            bool local = LocalBrowser.ActiveControl != null;
            bool remote = RemoteBrowser.ActiveControl != null;

            if (local)
            {
                LocalBrowser.ItemContext_Cut(sender, e);
            }

            if (remote)
            {
                RemoteBrowser.ItemContext_Cut(sender, e);
            }

        }
        #endregion

        #region Paste Events

        /// <summary>
        /// Global paste  in main menu 
        /// </summary>
        private void PasteMenuItem_Click(object sender, EventArgs e)
        {
            // UpdateCommandUI enables paste only when FileItems are on the internal clipboard and
            // the focused side's current folder is writable.
            if (!PasteMenuItem.Enabled)
            {
                return;
            }

            bool local = LocalBrowser.ActiveControl != null;
            bool remote = RemoteBrowser.ActiveControl != null;

            if (local)
            {
                LocalBrowser.FolderContext_Paste(sender, e);
            }

            if (remote)
            {
                RemoteBrowser.FolderContext_Paste(sender, e);
            }
        }

        #endregion // Paste Events
        #region Select All Events
        /// <summary>
        /// Global selectall  in main menu 
        /// </summary>
        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other edit commands, this handler has no enabled check and acts on
            // whichever browser has focus.
            bool local = LocalBrowser.ActiveControl != null;
            bool remote = RemoteBrowser.ActiveControl != null;

            if (local)
            {
                LocalBrowser.FolderContext_SelectAll(sender, e);
            }

            if (remote)
            {
                RemoteBrowser.FolderContext_SelectAll(sender, e);
            }

        }
        #endregion

        #region Send Events


        /// <summary>
        /// Global upload, right-click to upload in listview
        /// </summary>
        private void Send_MenuClick(object sender, EventArgs e)
        {
            // Copies the local selection into the remote browser's current folder; it is enabled
            // only while connected, the remote folder is writable and every selected item is
            // readable.
            FileItems clipItems = LocalBrowser.SelectedItems;
            RemoteBrowser.CurrentFolder.CopyHere(clipItems);
        }
        #endregion // Send Events

        #region Receive Events

        /// <summary>
        /// Global receive all, in main menu and toolbar
        /// </summary>
        private void ReceiveAll_MenuClick(object sender, EventArgs e)
        {
            // Takes every item in the remote browser's current listing rather than the selection;
            // enabled only while connected and the local folder is writable.
            FileItems clipItems = RemoteBrowser.AllFileItems;
            LocalBrowser.CurrentFolder.CopyHere(clipItems);
        }

        /// <summary>
        /// Global receive, in remote page click the right menu
        /// </summary>
        private void Receive_MenuClick(object sender, EventArgs e)
        {
            // Enabled only when the local folder is writable and every selected remote item is
            // readable.
            FileItems clipItems = RemoteBrowser.SelectedItems;
            LocalBrowser.CurrentFolder.CopyHere(clipItems);
        }

        #endregion // Receive Events

        #region Browser Button Events

        /// <summary>
        /// Back and Forward navigate only the local pane's history.
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e)
        {
            LocalBrowser.Backward();
        }

        private void ForwardButton_Click(object sender, EventArgs e)
        {
            LocalBrowser.Forward();
        }

        #endregion // Browser Events

        #region New, Delete Folder Events
        /// <summary>
        /// Global new folder, in toolbar
        /// </summary>
        private void NewButton_Click(object sender, EventArgs e)
        {
            LocalBrowser.NewFolder();
        }

        /// <summary>
        /// Global delete, in toolbar
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            LocalBrowser.DeleteSelectedItems();
        }

        private void RemoteDelete_Click(object sender, EventArgs e)
        {
            RemoteBrowser.DeleteSelectedItems();
        }
        /// <summary>
        /// UpdateCommandUI enables this only for a single selected local file whose extension is in
        /// its fixed list.
        /// </summary>
        private void viewButton_Click(object sender, EventArgs e)
        {
            LocalBrowser.ItemContext_Open(sender, e);
        }

        #endregion // New, Delete Folder Events

        #region General Menu Events

        /// <summary>
        /// The remote session is closed before the form closes.
        /// </summary>
        private void Exit_MenuClick(object sender, EventArgs e)
        {
            if (m_remoteFs != null)
            {
                m_remoteFs.Disconnect();
            }

            Close();
        }

        private void About_MenuClick(object sender, EventArgs e)
        {
            AboutForm form = new AboutForm();
            form.ShowDialog(this);

        }

        #endregion General Menu Events

        #region Local Folder Combox Events

        /// <summary>
        /// On ComboBox Enter, Shows it's full path
        /// </summary>
        private void LocalComboBox_Enter(object sender, EventArgs e)
        {
            // Matches the displayed text against both item names and paths, so a name such as
            // "Desktop" is swapped for its full directory path while editing; entries whose path
            // is not an existing directory keep their name.
            ImageComboBox c = (ImageComboBox)sender;
            ImageComboBoxItem item = FindComboBoxItem(c, c.Text);

            if (item != null)
            {
                IFolderItem fi = (IFolderItem)item.Tag;
                c.Text = Directory.Exists(fi.Path) ? fi.Path : item.Text;
            }
        }

        /// <summary>
        /// On ComboBox Leave, Shows it's name
        /// </summary>
        private void LocalComboBox_Leave(object sender, EventArgs e)
        {
            // Reverses the Enter swap: NormalizeFolderText shows a real directory's path, but a
            // drive root such as "C:\" (3 characters) or a virtual folder shows its name.
            ImageComboBox c = (ImageComboBox)sender;
            ImageComboBoxItem item = FindComboBoxItem(c, c.Text);

            if (item != null)
            {
                IFolderItem fi = (IFolderItem)item.Tag;
                c.Text = NormalizeFolderText(fi);
            }
        }

        /// <summary>
        /// Handle 'Enter' after typing a path to refresh the list
        /// </summary>
        private void LocalComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter resolves the typed text first as an existing directory, then as a listed item
            // name or path, and otherwise reports "Invalid Path".
            if (e.KeyChar == '\r') // enter
            {
                ImageComboBoxItem item = null;
                if (Directory.Exists(LocalComboBox.Text))
                {
                    LocalBrowser.Navigate(LocalFileSystem.GetFolder(LocalComboBox.Text));
                    return;
                }

                item = FindComboBoxItem(LocalComboBox, LocalComboBox.Text);
                if (item != null)
                {
                    LocalBrowser.Navigate(item.Tag as IFolderItem);
                    return;
                }

                MessageBox.Show("Invalid Path");
            }
        }

        private void LocalComboBox_SelectedChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the list has no selection, for example after text is typed;
            // nothing is navigated then.
            if (LocalComboBox.SelectedIndex == -1)
            {
                return;
            }

            ImageComboBoxItem item = (ImageComboBoxItem)LocalComboBox.SelectedItem;
            IFolderItem folder = (IFolderItem)item.Tag;

            LocalComboBox.Tag = folder;

            // Navigating only when the path differs stops a reselection of the current folder from
            // reloading it.
            if (LocalBrowser.CurrentFolder == null ||
                LocalBrowser.CurrentFolder.Path != folder.Path)
            {
                LocalBrowser.Navigate(folder);
            }

            // Moving focus to the browser also raises Leave on the combo box, which puts the
            // display name back.
            LocalBrowser.Focus();
        }

        #endregion // Local Folder Combox Events

        #region Remote Folder Combox Events

        /// <summary>
        /// While the box is edited the full remote path is shown; with no current folder (not
        /// connected) the text is left alone.
        /// </summary>
        private void RemoteComboBox_Enter(object sender, EventArgs e)
        {
            if (RemoteBrowser.CurrentFolder == null)
            {
                return;
            }

            RemoteComboBox.Text = RemoteBrowser.CurrentFolder.Path;
        }
        /// <summary>
        /// Shows the listed name again when the text matches a known remote entry; other paths stay
        /// as typed.
        /// </summary>
        private void RemoteComboBox_Leave(object sender, EventArgs e)
        {
            ImageComboBoxItem item = FindComboBoxItem(RemoteComboBox, RemoteComboBox.Text);

            if (item != null)
                RemoteComboBox.Text = item.Text;
        }

        /// <summary>
        /// Same flow as the local list: ignore no selection, remember the folder in Tag, navigate
        /// only when the path differs, then focus the browser.
        /// </summary>
        private void RemoteCombox_SelectedChanged(object sender, EventArgs e)
        {
            if (RemoteComboBox.SelectedIndex == -1)
                return;

            ImageComboBoxItem item = (ImageComboBoxItem)RemoteComboBox.SelectedItem;
            IFolderItem folder = (IFolderItem)item.Tag;

            RemoteComboBox.Tag = folder;

            if (RemoteBrowser.CurrentFolder == null ||
                RemoteBrowser.CurrentFolder.Path != folder.Path)
            {
                RemoteBrowser.Navigate(folder);
            }

            RemoteBrowser.Focus();
        }
        #endregion // Remote Folder Combox Events

        #region Folder Browser Events
        /// <summary>
        /// On Folder Changed, update the address bar
        /// </summary>
        private void LocalBrowser_FolderChanged(object sender, EventArgs e)
        {
            // Keeps the address box and the left status label in line with the folder the local
            // browser now shows.
            IFolderItem folder = LocalBrowser.CurrentFolder;

            if (folder != null)
            {
                LocalComboBox.TextImageIndex = folder.Icon;
                LocalComboBox.LaterSetText(NormalizeFolderText(folder));
            }

            localStatusPath.Text = LocalComboBox.Text;
        }

        /// <summary>
        /// On Folder Changed, update the address bar
        /// </summary>
        private void RemoteBrowser_FolderChanged(object sender, EventArgs e)
        {
            // Besides folder changes, the designer also wires this to the remote browser's
            // SelectedItemsChanged, so it runs on selection changes too.
            IFolderItem folder = RemoteBrowser.CurrentFolder;

            if (folder != null)
            {
                RemoteComboBox.TextImageIndex = folder.Icon;
                RemoteComboBox.Text = NormalizeRemoteFolderText(folder);
            }

            UpdateRemoteStatusText();
        }

        #endregion // Folder Browser Events

        #region Remote UI
        /// <summary>
        /// The connected branch reads RemoteBrowser.CurrentFolder.Path, so callers that reach it
        /// must have navigated the remote browser first, as the StatusChanged handler does.
        /// </summary>
        private void UpdateRemoteStatusText()
        {
            if (IsConnected)
            {
                RemoteStatus.Text = String.Format("Connected to {0}",
                    m_remoteFs.ServerAddress);
                RemotePath.Text = RemoteBrowser.CurrentFolder.Path;
            }
            else if (IsConnecting)
            {
                RemoteStatus.Text = "Connecting ...";
            }
            else
            {
                RemoteStatus.Text = "Disconnected";
                RemotePath.Text = String.Empty;
            }
        }

        /// <summary>
        /// Connect commands are enabled only when disconnected and disconnect or firmware upgrade
        /// only when connected, so during a connecting attempt both groups are disabled.
        /// </summary>
        private void UpdateConnectionUI()
        {
            ConnectButton.Enabled = ConnectLastMenuItem.Enabled = ConnectUsingMenuItem.Enabled = IsDisconnected;
            DisconnectMenuItem.Enabled = DisconnectButton.Enabled = upgradeFirmwareMenuItem.Enabled = IsConnected;

            RemoteComboBox.Enabled = IsConnected;

            if (IsDisconnected)
            {
                RemoteComboBox.Text = String.Empty;
            }
        }

        /// <summary>
        /// Recomputed on every idle pass. A side's transfer and delete flags start true only when
        /// it has a selection and are ANDed over each item: with two items, one Read|Remove and one
        /// Read only, upload is allowed but delete is not.
        /// </summary>
        private void UpdateCommandUI()
        {
            #region Set available commands

            bool localSupportNew = LocalBrowser.CurrentFolder != null &&
                HasFlag(LocalBrowser.CurrentFolder.Permission, AccessRight.Write);

            // local -> remote
            bool canUpload = LocalBrowser.SelectedItems.Count > 0;
            bool canDelete = canUpload;

            foreach (IFileItem item in LocalBrowser.SelectedItems)
            {
                canUpload = canUpload && HasFlag(item.Permission, AccessRight.Read);
                canDelete = canDelete && HasFlag(item.Permission, AccessRight.Remove);
            }

            // The IsConnected test short-circuits before RemoteBrowser.CurrentFolder is read.
            bool remoteSupportNew = IsConnected && HasFlag(RemoteBrowser.CurrentFolder.Permission,
                AccessRight.Write);

            // remote -> local
            bool canDownload = RemoteBrowser.SelectedItems.Count > 0;
            bool canDeleteRemote = canDownload;

            foreach (IFileItem item in RemoteBrowser.SelectedItems)
            {
                canDownload = canDownload && HasFlag(item.Permission, AccessRight.Read);
                canDeleteRemote = canDeleteRemote && HasFlag(item.Permission, AccessRight.Remove);
            }

            NewButton.Enabled = localSupportNew;
            DeleteButton.Enabled = canDelete;
            RemoteDelete.Enabled = canDeleteRemote;

            bool openable = LocalBrowser.SelectedItems.Count == 1
                && !LocalBrowser.SelectedItems[0].IsFolder;
            if (openable)
            {
                // The extension is lower-cased before the comparison, so ".XML" and ".xml" both
                // match.
                string ext = Path.GetExtension(LocalBrowser.SelectedItems[0].Path).ToLower();
                openable &= 
                    ext == ".bin" 
                    || ext == ".pc7" 
                    || ext == ".xml" 
                    || ext == ".t64"
                    || ext ==".t59"
                    || ext ==".t60"
                    || ext ==".t66"
                    || ext ==".t62"
                    || ext ==".t63"
                    || ext ==".t41"
                    || ext ==".t65"
                    || ext ==".t44";
            }

            viewButton.Enabled = openable;

            // Upload also needs a writable remote folder; without one it is disabled even if every
            // selected item is readable.
            uploadMenuItem.Enabled = SendButton.Enabled = SendMenuItem.Enabled =
                remoteSupportNew ? canUpload : false;

            // Download mirrors upload: it needs a writable local current folder plus readable
            // remote items.
            downloadMenuItem.Enabled = ReceiveButton.Enabled = ReceiveMenuItem.Enabled =
                localSupportNew ? canDownload : false;


            ReceiveAllMenuItem.Enabled = ReceiveAllButton.Enabled = localSupportNew && IsConnected;

            // Cut, Copy, Paste, the remote is the same with the local 
            bool bPasted = InternalClipboard.GetDataPresent(typeof(FileItems));
            bool local = (LocalBrowser.ActiveControl != null);
            bool remote = (RemoteBrowser.ActiveControl != null);
            // Cut needs both the read and the remove right on the focused side; copy needs only
            // read; paste needs clipboard data and a writable folder on the focused side.
            CutMenuItem.Enabled = (local && canUpload && canDelete) || (remote && canDownload && canDeleteRemote);
            CopyMenuItem.Enabled = local && canUpload || (remote && canDownload);
            PasteMenuItem.Enabled = bPasted && ((local && localSupportNew) || (remote && remoteSupportNew));


            #endregion // Set available commands
        }

        #endregion // Remote UI

        #region Event Handlers

        /// <summary>
        /// The local path label follows the splitter so it lines up with the left pane; the
        /// progress bar takes the remaining width minus 20 pixels.
        /// </summary>
        private void MainContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            localStatusPath.Width = MainContainer.SplitterDistance;
            RemoteProgress.Width = StatusBar.Width - RemoteStatus.Bounds.Right - 20;
        }

        #endregion // Event Handlers

        #region Helper Functions
        /// <summary>
        /// True only when every bit of flag is set in access; with more than one bit in flag all
        /// must be present, and an empty flag always returns true.
        /// </summary>
        private bool HasFlag(AccessRight access, AccessRight flag)
        {
            return (access & flag) == flag;
        }

        /// <summary>
        /// Linear search returning the first item whose folder path or display text equals the
        /// given string, or null; each item is cast to ImageComboBoxItem with an IFolderItem Tag.
        /// </summary>
        private ImageComboBoxItem FindComboBoxItem(ImageComboBox combobox, string path)
        {
            foreach (var item in combobox.Items)
            {
                ImageComboBoxItem comboItem = item as ImageComboBoxItem;
                IFolderItem folder = comboItem.Tag as IFolderItem;

                if (folder.Path == path || comboItem.Text == path)
                {
                    return comboItem;
                }
            }

            return null;
        }

        private string NormalizeFolderText(IFolderItem folder)
        {
            // The length test keeps bare drive roots such as "C:\" showing their name instead of
            // the path.
            if (Directory.Exists(folder.Path) && folder.Path.Length > 3)
            {
                return folder.Path;
            }

            return folder.Name;
        }

        /// <summary>
        /// A remote folder listed in the combo box is shown by its list name; any other folder
        /// falls back to its raw path.
        /// </summary>
        private string NormalizeRemoteFolderText(IFolderItem folder)
        {
            ImageComboBoxItem item = FindComboBoxItem(RemoteComboBox, folder.Path);

            if (item == null)
            {
                return folder.Path;
            }

            return item.Text;
        }

        #endregion // Helper Function
    }
    #endregion ExplorerForm class
}
