using SystemEditor.Controls;

namespace SystemEditor.Sidebar
{
    partial class FileManager
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip SwitchMenu;
        private System.Windows.Forms.ToolStripMenuItem LocalMachineMenuItem;
        private System.Windows.Forms.ToolStripMenuItem InstrumentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DalbevikMenuItem;
        
		
        public System.Windows.Forms.SplitContainer SplitContainer;
        private TreeBrowser LocalTree;
        private System.Windows.Forms.Label Progresslabel;
        private System.Windows.Forms.ProgressBar FileProgressBar;
        private HeadingBar TreeHeader;
        private FolderBrowser Browser;
        private HeadingBar BrowserHeader;
        
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileManager));
            this.SwitchMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.LocalMachineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InstrumentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DalbevikMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitContainer = new System.Windows.Forms.SplitContainer();
            this.LocalTree = new TreeBrowser();
            this.TreeHeader = new SystemEditor.Controls.HeadingBar();
            this.Browser = new SystemEditor.Sidebar.FolderBrowser();
            this.BrowserHeader = new SystemEditor.Controls.HeadingBar();
            this.Progresslabel = new System.Windows.Forms.Label();
            this.FileProgressBar = new System.Windows.Forms.ProgressBar();
            this.SwitchMenu.SuspendLayout();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // SwitchMenu
            // 
            this.SwitchMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LocalMachineMenuItem,
            this.InstrumentMenuItem,
            this.DalbevikMenuItem});
            this.SwitchMenu.Name = "RemoteSwitchMenu";
            this.SwitchMenu.Size = new System.Drawing.Size(153, 70);
            // 
            // LocalMachineMenuItem
            // 
            this.LocalMachineMenuItem.Name = "LocalMachineMenuItem";
            this.LocalMachineMenuItem.Size = new System.Drawing.Size(152, 22);
            this.LocalMachineMenuItem.Text = "&Local Machine";
            // 
            // InstrumentMenuItem
            // 
            this.InstrumentMenuItem.Name = "InstrumentMenuItem";
            this.InstrumentMenuItem.Size = new System.Drawing.Size(152, 22);
            this.InstrumentMenuItem.Text = "&Instrument";
            // 
            // DalbevikMenuItem
            // 
            this.DalbevikMenuItem.Enabled = false;
            this.DalbevikMenuItem.Name = "DalbevikMenuItem";
            this.DalbevikMenuItem.Size = new System.Drawing.Size(152, 22);
            this.DalbevikMenuItem.Text = "&Dalbevik Server";
            // 
            // SplitContainer
            // 
            this.SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainer.Location = new System.Drawing.Point(0, 0);
            this.SplitContainer.Name = "SplitContainer";
            this.SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.LocalTree);
            this.SplitContainer.Panel1.Controls.Add(this.TreeHeader);
            this.SplitContainer.Panel1MinSize = 0;
            // 
            // SplitContainer.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.Browser);
            this.SplitContainer.Panel2.Controls.Add(this.BrowserHeader);
            this.SplitContainer.Panel2.Controls.Add(this.Progresslabel);
            this.SplitContainer.Panel2.Controls.Add(this.FileProgressBar);
            this.SplitContainer.Panel2MinSize = 0;
            this.SplitContainer.Size = new System.Drawing.Size(240, 600);
            this.SplitContainer.SplitterDistance = 267;
            this.SplitContainer.TabIndex = 8;
            // 
            // LocalTree
            // 
            this.LocalTree.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.LocalTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LocalTree.Location = new System.Drawing.Point(0, 22);
            this.LocalTree.Name = "LocalTree";
            this.LocalTree.Size = new System.Drawing.Size(240, 245);
            this.LocalTree.TabIndex = 3;
            // 
            // TreeHeader
            // 
            this.TreeHeader.BackColor = System.Drawing.Color.DimGray;
            this.TreeHeader.ButtonImage = global::SystemEditor.Properties.Resources.close;
            this.TreeHeader.ButtonMenu = null;
            this.TreeHeader.ButtonTip = "Switch";
            this.TreeHeader.ButtonVisible = true;
            this.TreeHeader.Caption = "My Instrument Files";
            this.TreeHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.TreeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeHeader.Location = new System.Drawing.Point(0, 0);
            this.TreeHeader.Margin = new System.Windows.Forms.Padding(0);
            this.TreeHeader.Name = "TreeHeader";
            this.TreeHeader.Size = new System.Drawing.Size(240, 22);
            this.TreeHeader.TabIndex = 2;
            this.TreeHeader.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeHeader_MouseDown);
            this.TreeHeader.ButtonClicked += new System.EventHandler(this.TreeHeader_ButtonClicked);
            // 
            // Browser
            // 
            this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser.Location = new System.Drawing.Point(0, 22);
            this.Browser.Name = "Browser";
            this.Browser.Size = new System.Drawing.Size(240, 279);
            this.Browser.TabIndex = 9;
            // 
            // BrowserHeader
            // 
            this.BrowserHeader.BackColor = System.Drawing.Color.DimGray;
            this.BrowserHeader.ButtonImage = ((System.Drawing.Image)(resources.GetObject("BrowserHeader.ButtonImage")));
            this.BrowserHeader.ButtonMenu = this.SwitchMenu;
            this.BrowserHeader.ButtonTip = "Switch";
            this.BrowserHeader.ButtonVisible = true;
            this.BrowserHeader.Caption = "Caption";
            this.BrowserHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.BrowserHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BrowserHeader.Location = new System.Drawing.Point(0, 0);
            this.BrowserHeader.Name = "BrowserHeader";
            this.BrowserHeader.Size = new System.Drawing.Size(240, 22);
            this.BrowserHeader.TabIndex = 8;
            // 
            // Progresslabel
            // 
            this.Progresslabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Progresslabel.Location = new System.Drawing.Point(0, 301);
            this.Progresslabel.Name = "Progresslabel";
            this.Progresslabel.Size = new System.Drawing.Size(240, 17);
            this.Progresslabel.TabIndex = 5;
            this.Progresslabel.Text = "NONE";
            this.Progresslabel.Visible = false;
            // 
            // FileProgressBar
            // 
            this.FileProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FileProgressBar.Location = new System.Drawing.Point(0, 318);
            this.FileProgressBar.Name = "FileProgressBar";
            this.FileProgressBar.Size = new System.Drawing.Size(240, 11);
            this.FileProgressBar.TabIndex = 4;
            this.FileProgressBar.Visible = false;
            // 
            // FileManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SplitContainer);
            this.Name = "FileManager";
            this.Size = new System.Drawing.Size(240, 600);
            this.SwitchMenu.ResumeLayout(false);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            this.SplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
