namespace SystemEditor.Dalbevik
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
            this.Toolbar = new System.Windows.Forms.ToolStrip();
            this.NavigateButton = new System.Windows.Forms.ToolStripSplitButton();
            this.SysFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FirmwareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TestResultMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefreshButton = new System.Windows.Forms.ToolStripButton();
            this.Separator01 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchButton = new System.Windows.Forms.ToolStripButton();
            this.Separator02 = new System.Windows.Forms.ToolStripSeparator();
            this.UploadButton = new System.Windows.Forms.ToolStripButton();
            this.DownloadButton = new System.Windows.Forms.ToolStripButton();
            this.Separator03 = new System.Windows.Forms.ToolStripSeparator();
            this.PropertyButton = new System.Windows.Forms.ToolStripButton();
            this.PaneSplitter = new System.Windows.Forms.Splitter();
            this.Statusbar = new System.Windows.Forms.StatusStrip();
            this.StatusNotify = new System.Windows.Forms.ToolStripStatusLabel();
            this.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.ResultContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.DownLoadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.RefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SwitchToMenuGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.SwitchToStartPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.SwitichToSysFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SwitchToFirmwareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SwitchToTestResultMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.PropertyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarOpenItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarOpenSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.MenubarDownloadItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarUploadItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenubarPropertyItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenubarExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarToolbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarStatusbarMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarSearchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.switchToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.systemFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.firmwaresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testResultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenubarRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ResultPane = new ResultPageView();
            this.SearchPane = new SearchStrip();
            this.Toolbar.SuspendLayout();
            this.Statusbar.SuspendLayout();
            this.ResultContext.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Toolbar
            // 
            this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NavigateButton,
            this.RefreshButton,
            this.Separator01,
            this.SearchButton,
            this.Separator02,
            this.UploadButton,
            this.DownloadButton,
            this.Separator03,
            this.PropertyButton});
            this.Toolbar.Location = new System.Drawing.Point(0, 24);
            this.Toolbar.Name = "Toolbar";
            this.Toolbar.Size = new System.Drawing.Size(792, 25);
            this.Toolbar.TabIndex = 1;
            this.Toolbar.Text = "toolStrip1";
            // 
            // NavigateButton
            // 
            this.NavigateButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SysFileMenuItem,
            this.FirmwareMenuItem,
            this.TestResultMenuItem});
            this.NavigateButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageHome;
            this.NavigateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NavigateButton.Name = "NavigateButton";
            this.NavigateButton.Size = new System.Drawing.Size(90, 22);
            this.NavigateButton.Text = "Start Page";
            this.NavigateButton.ButtonClick += new System.EventHandler(this.SwitchTo_StartPage);
            // 
            // SysFileMenuItem
            // 
            this.SysFileMenuItem.Name = "SysFileMenuItem";
            this.SysFileMenuItem.Size = new System.Drawing.Size(133, 22);
            this.SysFileMenuItem.Text = "System Files";
            this.SysFileMenuItem.Click += new System.EventHandler(this.SwitchTo_SystemFile);
            // 
            // FirmwareMenuItem
            // 
            this.FirmwareMenuItem.Name = "FirmwareMenuItem";
            this.FirmwareMenuItem.Size = new System.Drawing.Size(133, 22);
            this.FirmwareMenuItem.Text = "Firmware";
            this.FirmwareMenuItem.Click += new System.EventHandler(this.SwitchTo_Firmware);
            // 
            // TestResultMenuItem
            // 
            this.TestResultMenuItem.Name = "TestResultMenuItem";
            this.TestResultMenuItem.Size = new System.Drawing.Size(133, 22);
            this.TestResultMenuItem.Text = "Test Results";
            this.TestResultMenuItem.Click += new System.EventHandler(this.SwitchTo_TestResult);
            // 
            // RefreshButton
            // 
            this.RefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageRefresh;
            this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(23, 22);
            this.RefreshButton.Text = "Refresh";
            this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // Separator01
            // 
            this.Separator01.Name = "Separator01";
            this.Separator01.Size = new System.Drawing.Size(6, 25);
            // 
            // SearchButton
            // 
            this.SearchButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageFind;
            this.SearchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(60, 22);
            this.SearchButton.Text = "Search";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // Separator02
            // 
            this.Separator02.Name = "Separator02";
            this.Separator02.Size = new System.Drawing.Size(6, 25);
            // 
            // UploadButton
            // 
            this.UploadButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageUpload;
            this.UploadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UploadButton.Name = "UploadButton";
            this.UploadButton.Size = new System.Drawing.Size(72, 22);
            this.UploadButton.Text = "Upload...";
            this.UploadButton.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // DownloadButton
            // 
            this.DownloadButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageDownload;
            this.DownloadButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Size = new System.Drawing.Size(74, 22);
            this.DownloadButton.Text = "Download";
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // Separator03
            // 
            this.Separator03.Name = "Separator03";
            this.Separator03.Size = new System.Drawing.Size(6, 25);
            // 
            // PropertyButton
            // 
            this.PropertyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PropertyButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageProperty;
            this.PropertyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PropertyButton.Name = "PropertyButton";
            this.PropertyButton.Size = new System.Drawing.Size(23, 22);
            this.PropertyButton.Text = "Property";
            this.PropertyButton.Click += new System.EventHandler(this.PropertyButton_Click);
            // 
            // PaneSplitter
            // 
            this.PaneSplitter.Location = new System.Drawing.Point(191, 49);
            this.PaneSplitter.Name = "PaneSplitter";
            this.PaneSplitter.Size = new System.Drawing.Size(4, 502);
            this.PaneSplitter.TabIndex = 17;
            this.PaneSplitter.TabStop = false;
            // 
            // Statusbar
            // 
            this.Statusbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusNotify});
            this.Statusbar.Location = new System.Drawing.Point(0, 551);
            this.Statusbar.Name = "Statusbar";
            this.Statusbar.Size = new System.Drawing.Size(792, 22);
            this.Statusbar.TabIndex = 19;
            this.Statusbar.Text = "statusStrip1";
            // 
            // StatusNotify
            // 
            this.StatusNotify.Name = "StatusNotify";
            this.StatusNotify.Size = new System.Drawing.Size(38, 17);
            this.StatusNotify.Text = "Ready";
            // 
            // ImageList
            // 
            this.ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList.ImageStream")));
            this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList.Images.SetKeyName(0, "Folder.png");
            // 
            // ResultContext
            // 
            this.ResultContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.OpenMenuSeparator,
            this.DownLoadMenuItem,
            this.UploadMenuItem,
            this.toolStripMenuItem1,
            this.RefreshMenuItem,
            this.SwitchToMenuGroup,
            this.toolStripSeparator6,
            this.PropertyMenuItem});
            this.ResultContext.Name = "ItemContext";
            this.ResultContext.Size = new System.Drawing.Size(122, 154);
            // 
            // OpenMenuItem
            // 
            this.OpenMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OpenMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageOpen;
            this.OpenMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.OpenMenuItem.Name = "OpenMenuItem";
            this.OpenMenuItem.Size = new System.Drawing.Size(121, 22);
            this.OpenMenuItem.Text = "&Open";
            this.OpenMenuItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // OpenMenuSeparator
            // 
            this.OpenMenuSeparator.Name = "OpenMenuSeparator";
            this.OpenMenuSeparator.Size = new System.Drawing.Size(118, 6);
            // 
            // DownLoadMenuItem
            // 
            this.DownLoadMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageDownload;
            this.DownLoadMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownLoadMenuItem.Name = "DownLoadMenuItem";
            this.DownLoadMenuItem.Size = new System.Drawing.Size(121, 22);
            this.DownLoadMenuItem.Text = "&Download";
            this.DownLoadMenuItem.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // UploadMenuItem
            // 
            this.UploadMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageUpload;
            this.UploadMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UploadMenuItem.Name = "UploadMenuItem";
            this.UploadMenuItem.Size = new System.Drawing.Size(121, 22);
            this.UploadMenuItem.Text = "&Upload";
            this.UploadMenuItem.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(118, 6);
            // 
            // RefreshMenuItem
            // 
            this.RefreshMenuItem.Name = "RefreshMenuItem";
            this.RefreshMenuItem.Size = new System.Drawing.Size(121, 22);
            this.RefreshMenuItem.Text = "&Refresh";
            this.RefreshMenuItem.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // SwitchToMenuGroup
            // 
            this.SwitchToMenuGroup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SwitchToStartPageMenuItem,
            this.toolStripMenuItem5,
            this.SwitichToSysFileMenuItem,
            this.SwitchToFirmwareMenuItem,
            this.SwitchToTestResultMenuItem});
            this.SwitchToMenuGroup.Name = "SwitchToMenuGroup";
            this.SwitchToMenuGroup.Size = new System.Drawing.Size(121, 22);
            this.SwitchToMenuGroup.Text = "&Switch To";
            // 
            // SwitchToStartPageMenuItem
            // 
            this.SwitchToStartPageMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageHome;
            this.SwitchToStartPageMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SwitchToStartPageMenuItem.Name = "SwitchToStartPageMenuItem";
            this.SwitchToStartPageMenuItem.Size = new System.Drawing.Size(133, 22);
            this.SwitchToStartPageMenuItem.Text = "Start Page";
            this.SwitchToStartPageMenuItem.Click += new System.EventHandler(this.SwitchTo_StartPage);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(130, 6);
            // 
            // SwitichToSysFileMenuItem
            // 
            this.SwitichToSysFileMenuItem.Name = "SwitichToSysFileMenuItem";
            this.SwitichToSysFileMenuItem.Size = new System.Drawing.Size(133, 22);
            this.SwitichToSysFileMenuItem.Text = "System Files";
            this.SwitichToSysFileMenuItem.Click += new System.EventHandler(this.SwitchTo_SystemFile);
            // 
            // SwitchToFirmwareMenuItem
            // 
            this.SwitchToFirmwareMenuItem.Name = "SwitchToFirmwareMenuItem";
            this.SwitchToFirmwareMenuItem.Size = new System.Drawing.Size(133, 22);
            this.SwitchToFirmwareMenuItem.Text = "Firmware";
            this.SwitchToFirmwareMenuItem.Click += new System.EventHandler(this.SwitchTo_Firmware);
            // 
            // SwitchToTestResultMenuItem
            // 
            this.SwitchToTestResultMenuItem.Name = "SwitchToTestResultMenuItem";
            this.SwitchToTestResultMenuItem.Size = new System.Drawing.Size(133, 22);
            this.SwitchToTestResultMenuItem.Text = "Test Results";
            this.SwitchToTestResultMenuItem.Click += new System.EventHandler(this.SwitchTo_TestResult);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(118, 6);
            // 
            // PropertyMenuItem
            // 
            this.PropertyMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageProperty;
            this.PropertyMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PropertyMenuItem.Name = "PropertyMenuItem";
            this.PropertyMenuItem.Size = new System.Drawing.Size(121, 22);
            this.PropertyMenuItem.Text = "&Property";
            this.PropertyMenuItem.Click += new System.EventHandler(this.PropertyButton_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripMenuItem2,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(792, 24);
            this.menuStrip1.TabIndex = 21;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenubarOpenItem,
            this.MenubarOpenSeparator,
            this.MenubarDownloadItem,
            this.MenubarUploadItem,
            this.toolStripSeparator2,
            this.MenubarPropertyItem,
            this.toolStripSeparator1,
            this.MenubarExitMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // MenubarOpenItem
            // 
            this.MenubarOpenItem.Image = ((System.Drawing.Image)(resources.GetObject("MenubarOpenItem.Image")));
            this.MenubarOpenItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenubarOpenItem.Name = "MenubarOpenItem";
            this.MenubarOpenItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.MenubarOpenItem.Size = new System.Drawing.Size(145, 22);
            this.MenubarOpenItem.Text = "&Open";
            this.MenubarOpenItem.Click += new System.EventHandler(this.OpenMenuItem_Click);
            // 
            // MenubarOpenSeparator
            // 
            this.MenubarOpenSeparator.Name = "MenubarOpenSeparator";
            this.MenubarOpenSeparator.Size = new System.Drawing.Size(142, 6);
            // 
            // MenubarDownloadItem
            // 
            this.MenubarDownloadItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageDownload;
            this.MenubarDownloadItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenubarDownloadItem.Name = "MenubarDownloadItem";
            this.MenubarDownloadItem.Size = new System.Drawing.Size(145, 22);
            this.MenubarDownloadItem.Text = "Download";
            this.MenubarDownloadItem.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // MenubarUploadItem
            // 
            this.MenubarUploadItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageUpload;
            this.MenubarUploadItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenubarUploadItem.Name = "MenubarUploadItem";
            this.MenubarUploadItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.MenubarUploadItem.Size = new System.Drawing.Size(145, 22);
            this.MenubarUploadItem.Text = "Upload";
            this.MenubarUploadItem.Click += new System.EventHandler(this.UploadButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(142, 6);
            // 
            // MenubarPropertyItem
            // 
            this.MenubarPropertyItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageProperty;
            this.MenubarPropertyItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenubarPropertyItem.Name = "MenubarPropertyItem";
            this.MenubarPropertyItem.Size = new System.Drawing.Size(145, 22);
            this.MenubarPropertyItem.Text = "Property";
            this.MenubarPropertyItem.Click += new System.EventHandler(this.PropertyButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(142, 6);
            // 
            // MenubarExitMenuItem
            // 
            this.MenubarExitMenuItem.Name = "MenubarExitMenuItem";
            this.MenubarExitMenuItem.Size = new System.Drawing.Size(145, 22);
            this.MenubarExitMenuItem.Text = "E&xit";
            this.MenubarExitMenuItem.Click += new System.EventHandler(this.MenubarExitMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenubarToolbarMenuItem,
            this.MenubarStatusbarMenuItem,
            this.MenubarSearchMenuItem,
            this.toolStripMenuItem4,
            this.switchToToolStripMenuItem,
            this.MenubarRefreshMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(41, 20);
            this.toolStripMenuItem2.Text = "&View";
            // 
            // MenubarToolbarMenuItem
            // 
            this.MenubarToolbarMenuItem.Checked = true;
            this.MenubarToolbarMenuItem.CheckOnClick = true;
            this.MenubarToolbarMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenubarToolbarMenuItem.Name = "MenubarToolbarMenuItem";
            this.MenubarToolbarMenuItem.Size = new System.Drawing.Size(163, 22);
            this.MenubarToolbarMenuItem.Text = "Toolbar";
            this.MenubarToolbarMenuItem.Click += new System.EventHandler(this.MenubarToolbarMenuItem_Click);
            // 
            // MenubarStatusbarMenuItem
            // 
            this.MenubarStatusbarMenuItem.Checked = true;
            this.MenubarStatusbarMenuItem.CheckOnClick = true;
            this.MenubarStatusbarMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenubarStatusbarMenuItem.Name = "MenubarStatusbarMenuItem";
            this.MenubarStatusbarMenuItem.Size = new System.Drawing.Size(163, 22);
            this.MenubarStatusbarMenuItem.Text = "Statusbar";
            this.MenubarStatusbarMenuItem.Click += new System.EventHandler(this.MenubarStatusbarMenuItem_Click);
            // 
            // MenubarSearchMenuItem
            // 
            this.MenubarSearchMenuItem.Checked = true;
            this.MenubarSearchMenuItem.CheckOnClick = true;
            this.MenubarSearchMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenubarSearchMenuItem.Name = "MenubarSearchMenuItem";
            this.MenubarSearchMenuItem.Size = new System.Drawing.Size(163, 22);
            this.MenubarSearchMenuItem.Text = "Search Companion";
            this.MenubarSearchMenuItem.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(160, 6);
            // 
            // switchToToolStripMenuItem
            // 
            this.switchToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startPageToolStripMenuItem,
            this.toolStripMenuItem6,
            this.systemFilesToolStripMenuItem,
            this.firmwaresToolStripMenuItem,
            this.testResultsToolStripMenuItem});
            this.switchToToolStripMenuItem.Name = "switchToToolStripMenuItem";
            this.switchToToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.switchToToolStripMenuItem.Text = "Switch To";
            // 
            // startPageToolStripMenuItem
            // 
            this.startPageToolStripMenuItem.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageHome;
            this.startPageToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.startPageToolStripMenuItem.Name = "startPageToolStripMenuItem";
            this.startPageToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.startPageToolStripMenuItem.Text = "Start Page";
            this.startPageToolStripMenuItem.Click += new System.EventHandler(this.SwitchTo_StartPage);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(130, 6);
            // 
            // systemFilesToolStripMenuItem
            // 
            this.systemFilesToolStripMenuItem.Name = "systemFilesToolStripMenuItem";
            this.systemFilesToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.systemFilesToolStripMenuItem.Text = "System Files";
            this.systemFilesToolStripMenuItem.Click += new System.EventHandler(this.SwitchTo_SystemFile);
            // 
            // firmwaresToolStripMenuItem
            // 
            this.firmwaresToolStripMenuItem.Name = "firmwaresToolStripMenuItem";
            this.firmwaresToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.firmwaresToolStripMenuItem.Text = "Firmware";
            this.firmwaresToolStripMenuItem.Click += new System.EventHandler(this.SwitchTo_Firmware);
            // 
            // testResultsToolStripMenuItem
            // 
            this.testResultsToolStripMenuItem.Name = "testResultsToolStripMenuItem";
            this.testResultsToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.testResultsToolStripMenuItem.Text = "Test Results";
            this.testResultsToolStripMenuItem.Click += new System.EventHandler(this.SwitchTo_TestResult);
            // 
            // MenubarRefreshMenuItem
            // 
            this.MenubarRefreshMenuItem.Name = "MenubarRefreshMenuItem";
            this.MenubarRefreshMenuItem.Size = new System.Drawing.Size(163, 22);
            this.MenubarRefreshMenuItem.Text = "Refresh";
            this.MenubarRefreshMenuItem.Click += new System.EventHandler(this.RefreshButton_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OptionsMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // OptionsMenuItem
            // 
            this.OptionsMenuItem.Name = "OptionsMenuItem";
            this.OptionsMenuItem.Size = new System.Drawing.Size(111, 22);
            this.OptionsMenuItem.Text = "&Options";
            this.OptionsMenuItem.Click += new System.EventHandler(this.OptionsMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(113, 6);
            // 
            // ResultPane
            // 
            this.ResultPane.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ResultPane.CurrentPage = 2;
            this.ResultPane.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultPane.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ResultPane.Location = new System.Drawing.Point(195, 49);
            this.ResultPane.MinimumSize = new System.Drawing.Size(100, 50);
            this.ResultPane.Name = "ResultPane";
            this.ResultPane.Size = new System.Drawing.Size(597, 502);
            this.ResultPane.TabIndex = 20;
            this.ResultPane.TotalPage = 0;
            this.ResultPane.ListViewMouseUp += new System.Windows.Forms.MouseEventHandler(this.ResultPan_ListViewMouseUp);
            this.ResultPane.SelectedItemChanged += new System.EventHandler(this.ResultPane_SelectedChanged);
            this.ResultPane.ViewChanged += new System.EventHandler(this.ResultPane_ViewChanged);
            this.ResultPane.ItemDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ResultPane_ItemDoubleClick);
            // 
            // SearchPane
            // 
            this.SearchPane.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.SearchPane.Dock = System.Windows.Forms.DockStyle.Left;
            this.SearchPane.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SearchPane.Location = new System.Drawing.Point(0, 49);
            this.SearchPane.Name = "SearchPane";
            this.SearchPane.Padding = new System.Windows.Forms.Padding(2);
            this.SearchPane.Server = null;
            this.SearchPane.Size = new System.Drawing.Size(191, 502);
            this.SearchPane.TabIndex = 16;
            this.SearchPane.VisibleChanged += new System.EventHandler(this.SearchPane_VisibleChanged);
            this.SearchPane.Stopping += new System.EventHandler(this.SearchPane_Stopping);
            this.SearchPane.Starting += new System.EventHandler(this.SearchPane_Starting);
            // 
            // ExplorerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.ResultPane);
            this.Controls.Add(this.PaneSplitter);
            this.Controls.Add(this.SearchPane);
            this.Controls.Add(this.Toolbar);
            this.Controls.Add(this.Statusbar);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ExplorerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Dalbevik Explorer - [System Files]";
            this.Toolbar.ResumeLayout(false);
            this.Toolbar.PerformLayout();
            this.Statusbar.ResumeLayout(false);
            this.Statusbar.PerformLayout();
            this.ResultContext.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip Toolbar;
        private System.Windows.Forms.ToolStripButton SearchButton;
        private System.Windows.Forms.ToolStripButton UploadButton;
        private System.Windows.Forms.ToolStripButton DownloadButton;
        private System.Windows.Forms.ToolStripSeparator Separator02;
        private System.Windows.Forms.ToolStripSeparator Separator03;
        private System.Windows.Forms.ToolStripButton PropertyButton;
        private System.Windows.Forms.ToolStripButton RefreshButton;
        private System.Windows.Forms.ToolStripSeparator Separator01;
        private System.Windows.Forms.ToolStripStatusLabel StatusNotify;
        private System.Windows.Forms.ToolStripSplitButton NavigateButton;
        private System.Windows.Forms.ToolStripMenuItem SysFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem FirmwareMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TestResultMenuItem;
        private SearchStrip SearchPane;
        private System.Windows.Forms.Splitter PaneSplitter;
        private System.Windows.Forms.StatusStrip Statusbar;
        private ResultPageView ResultPane;
        private System.Windows.Forms.ImageList ImageList;
        private System.Windows.Forms.ContextMenuStrip ResultContext;
        private System.Windows.Forms.ToolStripMenuItem DownLoadMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem PropertyMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarOpenItem;
        private System.Windows.Forms.ToolStripSeparator MenubarOpenSeparator;
        private System.Windows.Forms.ToolStripMenuItem MenubarUploadItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarPropertyItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem MenubarExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OptionsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefreshMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UploadMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem SwitchToMenuGroup;
        private System.Windows.Forms.ToolStripMenuItem SwitchToStartPageMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem SwitichToSysFileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SwitchToFirmwareMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SwitchToTestResultMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OpenMenuItem;
        private System.Windows.Forms.ToolStripSeparator OpenMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem MenubarStatusbarMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarToolbarMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarSearchMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarDownloadItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem switchToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem systemFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem firmwaresToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testResultsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MenubarRefreshMenuItem;
    }
}
