using SystemEditor.Sidebar;
namespace SystemEditor.AT2500Comm.GUI
{
    partial class ExplorerForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExplorerForm));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ReceiveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReceiveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectLastMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConnectUsingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisconnectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RemoteSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeFirmwareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BackButton = new System.Windows.Forms.ToolStripButton();
            this.ForwardButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.NewButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.viewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SendButton = new System.Windows.Forms.ToolStripButton();
            this.ReceiveAllButton = new System.Windows.Forms.ToolStripButton();
            this.ReceiveButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.ConnectButton = new System.Windows.Forms.ToolStripSplitButton();
            this.DisconnectButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.RemoteDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.StatusBar = new System.Windows.Forms.StatusStrip();
            this.localStatusPath = new System.Windows.Forms.ToolStripStatusLabel();
            this.RemoteStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.RemoteProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.RemotePath = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageListBrowser = new System.Windows.Forms.ImageList(this.components);
            this.MainContainer = new System.Windows.Forms.SplitContainer();
            this.LocalBrowser = new FolderBrowser();
            this.LocalTopBar = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.LocalComboBox = new SystemEditor.Controls.ImageComboBox();
            this.LocalToolBar = new System.Windows.Forms.Panel();
            this.ConnectStatus = new System.Windows.Forms.Label();
            this.RemoteBrowser = new FolderBrowser();
            this.RemoteTopBar = new System.Windows.Forms.Panel();
            this.RemoteComboBox = new SystemEditor.Controls.ImageComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.RemoteToolBar = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.mainMenu.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.StatusBar.SuspendLayout();
            this.MainContainer.Panel1.SuspendLayout();
            this.MainContainer.Panel2.SuspendLayout();
            this.MainContainer.SuspendLayout();
            this.LocalTopBar.SuspendLayout();
            this.LocalToolBar.SuspendLayout();
            this.RemoteTopBar.SuspendLayout();
            this.RemoteToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenuItem,
            this.EditMenuItem,
            this.RemoteMenuItem,
            this.HelpMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.mainMenu.Size = new System.Drawing.Size(904, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            // 
            // FileMenuItem
            // 
            this.FileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SendMenuItem,
            this.toolStripSeparator6,
            this.ReceiveMenuItem,
            this.ReceiveAllMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.FileMenuItem.Name = "FileMenuItem";
            this.FileMenuItem.Size = new System.Drawing.Size(37, 20);
            this.FileMenuItem.Text = "File";
            // 
            // SendMenuItem
            // 
            this.SendMenuItem.Name = "SendMenuItem";
            this.SendMenuItem.Size = new System.Drawing.Size(145, 22);
            this.SendMenuItem.Text = "Upload";
            this.SendMenuItem.Click += new System.EventHandler(this.Send_MenuClick);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(142, 6);
            // 
            // ReceiveMenuItem
            // 
            this.ReceiveMenuItem.Name = "ReceiveMenuItem";
            this.ReceiveMenuItem.Size = new System.Drawing.Size(145, 22);
            this.ReceiveMenuItem.Text = "Download";
            this.ReceiveMenuItem.Click += new System.EventHandler(this.Receive_MenuClick);
            // 
            // ReceiveAllMenuItem
            // 
            this.ReceiveAllMenuItem.Name = "ReceiveAllMenuItem";
            this.ReceiveAllMenuItem.Size = new System.Drawing.Size(145, 22);
            this.ReceiveAllMenuItem.Text = "Download All";
            this.ReceiveAllMenuItem.Click += new System.EventHandler(this.ReceiveAll_MenuClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(142, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.Exit_MenuClick);
            // 
            // EditMenuItem
            // 
            this.EditMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CutMenuItem,
            this.CopyMenuItem,
            this.PasteMenuItem,
            this.toolStripMenuItem2,
            this.SelectAllMenuItem});
            this.EditMenuItem.Name = "EditMenuItem";
            this.EditMenuItem.Size = new System.Drawing.Size(39, 20);
            this.EditMenuItem.Text = "Edit";
            // 
            // CutMenuItem
            // 
            this.CutMenuItem.Name = "CutMenuItem";
            this.CutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.CutMenuItem.Size = new System.Drawing.Size(164, 22);
            this.CutMenuItem.Text = "Cut";
            this.CutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.CopyMenuItem.Size = new System.Drawing.Size(164, 22);
            this.CopyMenuItem.Text = "Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.PasteMenuItem.Size = new System.Drawing.Size(164, 22);
            this.PasteMenuItem.Text = "Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(161, 6);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.SelectAllMenuItem.Size = new System.Drawing.Size(164, 22);
            this.SelectAllMenuItem.Text = "Select All";
            this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
            // 
            // RemoteMenuItem
            // 
            this.RemoteMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectLastMenuItem,
            this.ConnectUsingMenuItem,
            this.DisconnectMenuItem,
            this.toolStripMenuItem1,
            this.upgradeFirmwareMenuItem,
            this.RemoteSetupMenuItem});
            this.RemoteMenuItem.Name = "RemoteMenuItem";
            this.RemoteMenuItem.Size = new System.Drawing.Size(60, 20);
            this.RemoteMenuItem.Text = "Remote";
            this.RemoteMenuItem.DropDownOpening += new System.EventHandler(this.RemoteMenu_Opening);
            // 
            // ConnectLastMenuItem
            // 
            this.ConnectLastMenuItem.Name = "ConnectLastMenuItem";
            this.ConnectLastMenuItem.Size = new System.Drawing.Size(183, 22);
            this.ConnectLastMenuItem.Tag = "Connect";
            this.ConnectLastMenuItem.Text = "Connect";
            this.ConnectLastMenuItem.Click += new System.EventHandler(this.ConnectLast_MenuClick);
            // 
            // ConnectUsingMenuItem
            // 
            this.ConnectUsingMenuItem.Name = "ConnectUsingMenuItem";
            this.ConnectUsingMenuItem.Size = new System.Drawing.Size(183, 22);
            this.ConnectUsingMenuItem.Text = "Connect Using";
            this.ConnectUsingMenuItem.Click += new System.EventHandler(this.ConnectUsing_MenuClick);
            // 
            // DisconnectMenuItem
            // 
            this.DisconnectMenuItem.Enabled = false;
            this.DisconnectMenuItem.Name = "DisconnectMenuItem";
            this.DisconnectMenuItem.Size = new System.Drawing.Size(183, 22);
            this.DisconnectMenuItem.Text = "Disconnect";
            this.DisconnectMenuItem.Click += new System.EventHandler(this.Disconnect_MenuClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 6);
            // 
            // RemoteSetupMenuItem
            // 
            this.RemoteSetupMenuItem.Name = "RemoteSetupMenuItem";
            this.RemoteSetupMenuItem.Size = new System.Drawing.Size(183, 22);
            this.RemoteSetupMenuItem.Text = "Remote Setup ...";
            this.RemoteSetupMenuItem.Click += new System.EventHandler(this.RemoteSetup_MenuClick);
            // 
            // upgradeFirmwareMenuItem
            // 
            this.upgradeFirmwareMenuItem.Enabled = false;
            this.upgradeFirmwareMenuItem.Name = "upgradeFirmwareMenuItem";
            this.upgradeFirmwareMenuItem.Size = new System.Drawing.Size(183, 22);
            this.upgradeFirmwareMenuItem.Text = "Upgrade Firmware ...";
            this.upgradeFirmwareMenuItem.Click += new System.EventHandler(this.upgradeFirmwareMenuItem_Click);
            // 
            // HelpMenuItem
            // 
            this.HelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.HelpMenuItem.Name = "HelpMenuItem";
            this.HelpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.HelpMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.About_MenuClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BackButton,
            this.ForwardButton,
            this.toolStripSeparator3,
            this.NewButton,
            this.DeleteButton,
            this.viewButton,
            this.toolStripSeparator1,
            this.SendButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(450, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BackButton
            // 
            this.BackButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.back;
            this.BackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(52, 22);
            this.BackButton.Text = "Back";
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // ForwardButton
            // 
            this.ForwardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ForwardButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.next;
            this.ForwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ForwardButton.Name = "ForwardButton";
            this.ForwardButton.Size = new System.Drawing.Size(23, 22);
            this.ForwardButton.Text = "Next";
            this.ForwardButton.Click += new System.EventHandler(this.ForwardButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // NewButton
            // 
            this.NewButton.Image = ((System.Drawing.Image)(resources.GetObject("NewButton.Image")));
            this.NewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(51, 22);
            this.NewButton.Text = "New";
            this.NewButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.Delete;
            this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(60, 22);
            this.DeleteButton.Text = "Delete";
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // viewButton
            // 
            this.viewButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.View;
            this.viewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.viewButton.Name = "viewButton";
            this.viewButton.Size = new System.Drawing.Size(52, 22);
            this.viewButton.Text = "View";
            this.viewButton.Click += new System.EventHandler(this.viewButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // SendButton
            // 
            this.SendButton.Enabled = false;
            this.SendButton.Image = ((System.Drawing.Image)(resources.GetObject("SendButton.Image")));
            this.SendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SendButton.Name = "SendButton";
            this.SendButton.Size = new System.Drawing.Size(65, 22);
            this.SendButton.Text = "Upload";
            this.SendButton.Click += new System.EventHandler(this.Send_MenuClick);
            // 
            // ReceiveAllButton
            // 
            this.ReceiveAllButton.Enabled = false;
            this.ReceiveAllButton.Image = ((System.Drawing.Image)(resources.GetObject("ReceiveAllButton.Image")));
            this.ReceiveAllButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReceiveAllButton.Name = "ReceiveAllButton";
            this.ReceiveAllButton.Size = new System.Drawing.Size(98, 22);
            this.ReceiveAllButton.Text = "Download All";
            this.ReceiveAllButton.Click += new System.EventHandler(this.ReceiveAll_MenuClick);
            // 
            // ReceiveButton
            // 
            this.ReceiveButton.Enabled = false;
            this.ReceiveButton.Image = ((System.Drawing.Image)(resources.GetObject("ReceiveButton.Image")));
            this.ReceiveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ReceiveButton.Name = "ReceiveButton";
            this.ReceiveButton.Size = new System.Drawing.Size(81, 22);
            this.ReceiveButton.Text = "Download";
            this.ReceiveButton.Click += new System.EventHandler(this.Receive_MenuClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectButton,
            this.DisconnectButton,
            this.toolStripSeparator4,
            this.RemoteDelete,
            this.toolStripSeparator5,
            this.ReceiveButton,
            this.ReceiveAllButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(449, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // ConnectButton
            // 
            this.ConnectButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.conn;
            this.ConnectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(84, 22);
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.ButtonClick += new System.EventHandler(this.ConnectButton_ButtonClick);
            this.ConnectButton.DropDownOpening += new System.EventHandler(this.ConnectButton_DropDownOpening);
            // 
            // DisconnectButton
            // 
            this.DisconnectButton.Image = global::SystemEditor.AT2500Comm.Properties.Resources.disconn;
            this.DisconnectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DisconnectButton.Name = "DisconnectButton";
            this.DisconnectButton.Size = new System.Drawing.Size(86, 22);
            this.DisconnectButton.Text = "Disconnect";
            this.DisconnectButton.Click += new System.EventHandler(this.Disconnect_MenuClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // RemoteDelete
            // 
            this.RemoteDelete.Image = global::SystemEditor.AT2500Comm.Properties.Resources.Delete;
            this.RemoteDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RemoteDelete.Name = "RemoteDelete";
            this.RemoteDelete.Size = new System.Drawing.Size(60, 22);
            this.RemoteDelete.Text = "Delete";
            this.RemoteDelete.Click += new System.EventHandler(this.RemoteDelete_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // StatusBar
            // 
            this.StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.localStatusPath,
            this.RemoteStatus,
            this.RemoteProgress,
            this.RemotePath});
            this.StatusBar.Location = new System.Drawing.Point(0, 596);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.StatusBar.Size = new System.Drawing.Size(904, 24);
            this.StatusBar.TabIndex = 3;
            // 
            // localStatusPath
            // 
            this.localStatusPath.AutoSize = false;
            this.localStatusPath.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.localStatusPath.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.localStatusPath.Name = "localStatusPath";
            this.localStatusPath.Size = new System.Drawing.Size(450, 19);
            this.localStatusPath.Text = "LocalPath";
            this.localStatusPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemoteStatus
            // 
            this.RemoteStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.RemoteStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.RemoteStatus.Name = "RemoteStatus";
            this.RemoteStatus.Size = new System.Drawing.Size(83, 19);
            this.RemoteStatus.Text = "Disconnected";
            this.RemoteStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RemoteProgress
            // 
            this.RemoteProgress.AutoSize = false;
            this.RemoteProgress.MarqueeAnimationSpeed = 10;
            this.RemoteProgress.Name = "RemoteProgress";
            this.RemoteProgress.Size = new System.Drawing.Size(100, 18);
            this.RemoteProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.RemoteProgress.Visible = false;
            // 
            // RemotePath
            // 
            this.RemotePath.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.RemotePath.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.RemotePath.Name = "RemotePath";
            this.RemotePath.Size = new System.Drawing.Size(354, 19);
            this.RemotePath.Spring = true;
            this.RemotePath.Text = "Path";
            this.RemotePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.RemotePath.Visible = false;
            // 
            // imageListBrowser
            // 
            this.imageListBrowser.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBrowser.ImageStream")));
            this.imageListBrowser.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListBrowser.Images.SetKeyName(0, "NewComputer.ico");
            this.imageListBrowser.Images.SetKeyName(1, "NewHardDisk.ico");
            this.imageListBrowser.Images.SetKeyName(2, "NewDiskDrive.ico");
            this.imageListBrowser.Images.SetKeyName(3, "CD-RAM.ico");
            this.imageListBrowser.Images.SetKeyName(4, "NewFolder.ico");
            this.imageListBrowser.Images.SetKeyName(5, "NewFolderOpen.ico");
            this.imageListBrowser.Images.SetKeyName(6, "NewNetworkFolder.ico");
            this.imageListBrowser.Images.SetKeyName(7, "NewNetworkDrive.ico");
            this.imageListBrowser.Images.SetKeyName(8, "NewMemChip.ico");
            // 
            // MainContainer
            // 
            this.MainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainContainer.Location = new System.Drawing.Point(0, 24);
            this.MainContainer.Name = "MainContainer";
            // 
            // MainContainer.Panel1
            // 
            this.MainContainer.Panel1.Controls.Add(this.LocalBrowser);
            this.MainContainer.Panel1.Controls.Add(this.LocalTopBar);
            this.MainContainer.Panel1.Controls.Add(this.LocalToolBar);
            // 
            // MainContainer.Panel2
            // 
            this.MainContainer.Panel2.Controls.Add(this.ConnectStatus);
            this.MainContainer.Panel2.Controls.Add(this.RemoteBrowser);
            this.MainContainer.Panel2.Controls.Add(this.RemoteTopBar);
            this.MainContainer.Panel2.Controls.Add(this.RemoteToolBar);
            this.MainContainer.Size = new System.Drawing.Size(904, 572);
            this.MainContainer.SplitterDistance = 450;
            this.MainContainer.SplitterWidth = 5;
            this.MainContainer.TabIndex = 4;
            this.MainContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.MainContainer_SplitterMoved);
            // 
            // LocalBrowser
            // 
            this.LocalBrowser.CurrentFolder = null;
            this.LocalBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LocalBrowser.Location = new System.Drawing.Point(0, 50);
            this.LocalBrowser.Margin = new System.Windows.Forms.Padding(4);
            this.LocalBrowser.Name = "LocalBrowser";
            this.LocalBrowser.Size = new System.Drawing.Size(450, 522);
            this.LocalBrowser.TabIndex = 3;
            // 
            // LocalTopBar
            // 
            this.LocalTopBar.Controls.Add(this.label1);
            this.LocalTopBar.Controls.Add(this.LocalComboBox);
            this.LocalTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.LocalTopBar.Location = new System.Drawing.Point(0, 25);
            this.LocalTopBar.Name = "LocalTopBar";
            this.LocalTopBar.Size = new System.Drawing.Size(450, 25);
            this.LocalTopBar.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 22);
            this.label1.TabIndex = 9;
            this.label1.Text = "Local";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LocalComboBox
            // 
            this.LocalComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LocalComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.LocalComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.LocalComboBox.FormattingEnabled = true;
            this.LocalComboBox.Location = new System.Drawing.Point(45, 0);
            this.LocalComboBox.Name = "LocalComboBox";
            this.LocalComboBox.Size = new System.Drawing.Size(405, 24);
            this.LocalComboBox.TabIndex = 8;
            this.LocalComboBox.TextImageIndex = 0;
            this.LocalComboBox.SelectedIndexChanged += new System.EventHandler(this.LocalComboBox_SelectedChanged);
            this.LocalComboBox.Leave += new System.EventHandler(this.LocalComboBox_Leave);
            this.LocalComboBox.Enter += new System.EventHandler(this.LocalComboBox_Enter);
            this.LocalComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.LocalComboBox_KeyPress);
            // 
            // LocalToolBar
            // 
            this.LocalToolBar.Controls.Add(this.toolStrip1);
            this.LocalToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.LocalToolBar.Location = new System.Drawing.Point(0, 0);
            this.LocalToolBar.Name = "LocalToolBar";
            this.LocalToolBar.Size = new System.Drawing.Size(450, 25);
            this.LocalToolBar.TabIndex = 2;
            // 
            // ConnectStatus
            // 
            this.ConnectStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectStatus.BackColor = System.Drawing.SystemColors.Window;
            this.ConnectStatus.Location = new System.Drawing.Point(12, 88);
            this.ConnectStatus.Name = "ConnectStatus";
            this.ConnectStatus.Size = new System.Drawing.Size(425, 177);
            this.ConnectStatus.TabIndex = 6;
            this.ConnectStatus.Text = "Connecting Status";
            this.ConnectStatus.Visible = false;
            // 
            // RemoteBrowser
            // 
            this.RemoteBrowser.CurrentFolder = null;
            this.RemoteBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RemoteBrowser.Location = new System.Drawing.Point(0, 50);
            this.RemoteBrowser.Margin = new System.Windows.Forms.Padding(4);
            this.RemoteBrowser.Name = "RemoteBrowser";
            this.RemoteBrowser.Size = new System.Drawing.Size(449, 522);
            this.RemoteBrowser.TabIndex = 5;
            this.RemoteBrowser.SelectedItemsChanged += new System.EventHandler(this.RemoteBrowser_FolderChanged);
            // 
            // RemoteTopBar
            // 
            this.RemoteTopBar.Controls.Add(this.RemoteComboBox);
            this.RemoteTopBar.Controls.Add(this.label2);
            this.RemoteTopBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.RemoteTopBar.Location = new System.Drawing.Point(0, 25);
            this.RemoteTopBar.Name = "RemoteTopBar";
            this.RemoteTopBar.Size = new System.Drawing.Size(449, 25);
            this.RemoteTopBar.TabIndex = 3;
            // 
            // RemoteComboBox
            // 
            this.RemoteComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.RemoteComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.RemoteComboBox.Enabled = false;
            this.RemoteComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.RemoteComboBox.FormattingEnabled = true;
            this.RemoteComboBox.Location = new System.Drawing.Point(50, 0);
            this.RemoteComboBox.Name = "RemoteComboBox";
            this.RemoteComboBox.Size = new System.Drawing.Size(399, 24);
            this.RemoteComboBox.TabIndex = 9;
            this.RemoteComboBox.TextImageIndex = 0;
            this.RemoteComboBox.SelectedIndexChanged += new System.EventHandler(this.RemoteCombox_SelectedChanged);
            this.RemoteComboBox.Leave += new System.EventHandler(this.RemoteComboBox_Leave);
            this.RemoteComboBox.Enter += new System.EventHandler(this.RemoteComboBox_Enter);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 22);
            this.label2.TabIndex = 8;
            this.label2.Text = "Remote";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // RemoteToolBar
            // 
            this.RemoteToolBar.Controls.Add(this.toolStrip2);
            this.RemoteToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.RemoteToolBar.Location = new System.Drawing.Point(0, 0);
            this.RemoteToolBar.Name = "RemoteToolBar";
            this.RemoteToolBar.Size = new System.Drawing.Size(449, 25);
            this.RemoteToolBar.TabIndex = 3;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "ReceiveAllFiles.ico");
            this.imageList1.Images.SetKeyName(1, "ReceiveFile.ico");
            this.imageList1.Images.SetKeyName(2, "SendFile.ico");
            // 
            // ExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 620);
            this.Controls.Add(this.MainContainer);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.mainMenu);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.Name = "ExplorerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AT2500 Explorer";
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.StatusBar.ResumeLayout(false);
            this.StatusBar.PerformLayout();
            this.MainContainer.Panel1.ResumeLayout(false);
            this.MainContainer.Panel2.ResumeLayout(false);
            this.MainContainer.ResumeLayout(false);
            this.LocalTopBar.ResumeLayout(false);
            this.LocalToolBar.ResumeLayout(false);
            this.LocalToolBar.PerformLayout();
            this.RemoteTopBar.ResumeLayout(false);
            this.RemoteToolBar.ResumeLayout(false);
            this.RemoteToolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReceiveMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ReceiveAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SendMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConnectLastMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConnectUsingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton BackButton;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripStatusLabel localStatusPath;
        private System.Windows.Forms.ImageList imageListBrowser;
        private System.Windows.Forms.ToolStripButton ForwardButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ReceiveAllButton;
        private System.Windows.Forms.ToolStripButton ReceiveButton;
        private System.Windows.Forms.ToolStripButton SendButton;
        private System.Windows.Forms.ToolStripButton NewButton;
        private System.Windows.Forms.ToolStripButton DeleteButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem RemoteSetupMenuItem;
        private System.Windows.Forms.SplitContainer MainContainer;
        private System.Windows.Forms.Panel RemoteTopBar;
        private System.Windows.Forms.Panel RemoteToolBar;
        private System.Windows.Forms.Panel LocalTopBar;
        private System.Windows.Forms.Panel LocalToolBar;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private FolderBrowser LocalBrowser;
        private FolderBrowser RemoteBrowser;
        private System.Windows.Forms.ToolStripMenuItem DisconnectMenuItem;
        private System.Windows.Forms.ToolStripSplitButton ConnectButton;
        private System.Windows.Forms.ToolStripButton DisconnectButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.Label label2;
        private SystemEditor.Controls.ImageComboBox LocalComboBox;
        private SystemEditor.Controls.ImageComboBox RemoteComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel RemoteStatus;
        private System.Windows.Forms.ToolStripProgressBar RemoteProgress;
        private System.Windows.Forms.ToolStripStatusLabel RemotePath;
        private System.Windows.Forms.Label ConnectStatus;
        private System.Windows.Forms.ToolStripMenuItem CutMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripButton RemoteDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton viewButton;
        private System.Windows.Forms.ToolStripMenuItem upgradeFirmwareMenuItem;
    }
}
