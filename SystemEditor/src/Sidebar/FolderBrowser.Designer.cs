using SystemEditor.Controls;


namespace SystemEditor.Sidebar
{
	partial class FolderBrowser
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderBrowser));
			this.Toolbar = new System.Windows.Forms.ToolStrip();
			this.ConnectButton = new System.Windows.Forms.ToolStripButton();
			this.DisconnectButton = new System.Windows.Forms.ToolStripButton();
			this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
			this.BackButton = new System.Windows.Forms.ToolStripButton();
			this.ForwardButton = new System.Windows.Forms.ToolStripButton();
			this.RefreshButton = new System.Windows.Forms.ToolStripButton();
			this.ParentButton = new System.Windows.Forms.ToolStripButton();
			this.Seperator2 = new System.Windows.Forms.ToolStripSeparator();
			this.PropertyButton = new System.Windows.Forms.ToolStripButton();
			this.AboutButton = new System.Windows.Forms.ToolStripButton();
			this.FolderContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.backToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.forwardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.RefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.FolderPasteSeperator = new System.Windows.Forms.ToolStripSeparator();
			this.FolderPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.NewFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.propertyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemCopyGroupSeperator = new System.Windows.Forms.ToolStripSeparator();
			this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RenameGroupSeperator = new System.Windows.Forms.ToolStripSeparator();
			this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.propertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ListCtrl = new SystemEditor.Controls.ListViewEx();
			this.ColName = new System.Windows.Forms.ColumnHeader();
			this.ColSize = new System.Windows.Forms.ColumnHeader();
			this.ColType = new System.Windows.Forms.ColumnHeader();
			this.Toolbar.SuspendLayout();
			this.FolderContext.SuspendLayout();
			this.ItemContext.SuspendLayout();
			this.SuspendLayout();
			// 
			// Toolbar
			// 
			this.Toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.Toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectButton,
            this.DisconnectButton,
            this.Separator1,
            this.BackButton,
            this.ForwardButton,
            this.RefreshButton,
            this.ParentButton,
            this.Seperator2,
            this.PropertyButton,
            this.AboutButton});
			this.Toolbar.Location = new System.Drawing.Point(0, 0);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.Size = new System.Drawing.Size(274, 25);
			this.Toolbar.TabIndex = 21;
			// 
			// ConnectButton
			// 
			this.ConnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ConnectButton.Image = global::SystemEditor.Properties.Resources.conn;
			this.ConnectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ConnectButton.Name = "ConnectButton";
			this.ConnectButton.Size = new System.Drawing.Size(23, 22);
			this.ConnectButton.Text = "Connect";
			this.ConnectButton.Visible = false;
			this.ConnectButton.Click += new System.EventHandler(this.Toolbar_Connect);
			// 
			// DisconnectButton
			// 
			this.DisconnectButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.DisconnectButton.Image = global::SystemEditor.Properties.Resources.disconn;
			this.DisconnectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.DisconnectButton.Name = "DisconnectButton";
			this.DisconnectButton.Size = new System.Drawing.Size(23, 22);
			this.DisconnectButton.Text = "Disconnect";
			this.DisconnectButton.Visible = false;
			this.DisconnectButton.Click += new System.EventHandler(this.Toolbar_Disconnect);
			// 
			// Separator1
			// 
			this.Separator1.Name = "Separator1";
			this.Separator1.Size = new System.Drawing.Size(6, 25);
			this.Separator1.Visible = false;
			// 
			// BackButton
			// 
			this.BackButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.BackButton.Image = global::SystemEditor.Properties.Resources.back;
			this.BackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.BackButton.Name = "BackButton";
			this.BackButton.Size = new System.Drawing.Size(23, 22);
			this.BackButton.Text = "Back";
			this.BackButton.Click += new System.EventHandler(this.Toolbar_Backward);
			// 
			// ForwardButton
			// 
			this.ForwardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ForwardButton.Image = global::SystemEditor.Properties.Resources.next;
			this.ForwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ForwardButton.Name = "ForwardButton";
			this.ForwardButton.Size = new System.Drawing.Size(23, 22);
			this.ForwardButton.Text = "Forward";
			this.ForwardButton.Click += new System.EventHandler(this.Toolbar_Forward);
			// 
			// RefreshButton
			// 
			this.RefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.RefreshButton.Image = global::SystemEditor.Properties.Resources.refresh;
			this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.Size = new System.Drawing.Size(23, 22);
			this.RefreshButton.Text = "Refresh";
			this.RefreshButton.Click += new System.EventHandler(this.Toolbar_Refresh);
			// 
			// ParentButton
			// 
			this.ParentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ParentButton.Image = global::SystemEditor.Properties.Resources.up;
			this.ParentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ParentButton.Name = "ParentButton";
			this.ParentButton.Size = new System.Drawing.Size(23, 22);
			this.ParentButton.Text = "Up";
			this.ParentButton.Click += new System.EventHandler(this.Toolbar_Upward);
			// 
			// Seperator2
			// 
			this.Seperator2.Name = "Seperator2";
			this.Seperator2.Size = new System.Drawing.Size(6, 25);
			// 
			// PropertyButton
			// 
			this.PropertyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.PropertyButton.Image = global::SystemEditor.Properties.Resources.property;
			this.PropertyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.PropertyButton.Name = "PropertyButton";
			this.PropertyButton.Size = new System.Drawing.Size(23, 22);
			this.PropertyButton.Text = "Property";
			this.PropertyButton.Click += new System.EventHandler(this.ItemContext_Property);
			// 
			// AboutButton
			// 
			this.AboutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.AboutButton.Image = ((System.Drawing.Image)(resources.GetObject("AboutButton.Image")));
			this.AboutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.AboutButton.Name = "AboutButton";
			this.AboutButton.Size = new System.Drawing.Size(23, 22);
			this.AboutButton.Text = "Infomation";
			this.AboutButton.Click += new System.EventHandler(this.Toolbar_About);
			// 
			// FolderContext
			// 
			this.FolderContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backToolStripMenuItem,
            this.forwardToolStripMenuItem,
            this.toolStripMenuItem3,
            this.RefreshMenuItem,
            this.selectAllToolStripMenuItem,
            this.FolderPasteSeperator,
            this.FolderPasteMenuItem,
            this.NewFolderMenuItem,
            this.toolStripSeparator1,
            this.propertyToolStripMenuItem1});
			this.FolderContext.Name = "ItemContext";
			this.FolderContext.Size = new System.Drawing.Size(129, 176);
			// 
			// backToolStripMenuItem
			// 
			this.backToolStripMenuItem.Name = "backToolStripMenuItem";
			this.backToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.backToolStripMenuItem.Text = "&Back";
			this.backToolStripMenuItem.Click += new System.EventHandler(this.Toolbar_Backward);
			// 
			// forwardToolStripMenuItem
			// 
			this.forwardToolStripMenuItem.Name = "forwardToolStripMenuItem";
			this.forwardToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.forwardToolStripMenuItem.Text = "&Forward";
			this.forwardToolStripMenuItem.Click += new System.EventHandler(this.Toolbar_Forward);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(125, 6);
			// 
			// RefreshMenuItem
			// 
			this.RefreshMenuItem.Name = "RefreshMenuItem";
			this.RefreshMenuItem.Size = new System.Drawing.Size(128, 22);
			this.RefreshMenuItem.Text = "&Refresh";
			this.RefreshMenuItem.Click += new System.EventHandler(this.Toolbar_Refresh);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.FolderContext_SelectAll);
			// 
			// FolderPasteSeperator
			// 
			this.FolderPasteSeperator.Name = "FolderPasteSeperator";
			this.FolderPasteSeperator.Size = new System.Drawing.Size(125, 6);
			// 
			// FolderPasteMenuItem
			// 
			this.FolderPasteMenuItem.Name = "FolderPasteMenuItem";
			this.FolderPasteMenuItem.Size = new System.Drawing.Size(128, 22);
			this.FolderPasteMenuItem.Text = "&Paste";
			this.FolderPasteMenuItem.Click += new System.EventHandler(this.FolderContext_Paste);
			// 
			// NewFolderMenuItem
			// 
			this.NewFolderMenuItem.Name = "NewFolderMenuItem";
			this.NewFolderMenuItem.Size = new System.Drawing.Size(128, 22);
			this.NewFolderMenuItem.Text = "&New Folder";
			this.NewFolderMenuItem.Click += new System.EventHandler(this.FolderContext_NewFolder);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(125, 6);
			// 
			// propertyToolStripMenuItem1
			// 
			this.propertyToolStripMenuItem1.Name = "propertyToolStripMenuItem1";
			this.propertyToolStripMenuItem1.Size = new System.Drawing.Size(128, 22);
			this.propertyToolStripMenuItem1.Text = "&Property";
			this.propertyToolStripMenuItem1.Click += new System.EventHandler(this.FolderContext_Property);
			// 
			// ItemContext
			// 
			this.ItemContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.ItemCopyGroupSeperator,
            this.CutMenuItem,
            this.CopyMenuItem,
            this.ItemPaseMenuItem,
            this.RenameGroupSeperator,
            this.RenameMenuItem,
            this.DeleteMenuItem,
            this.toolStripMenuItem5,
            this.propertyToolStripMenuItem});
			this.ItemContext.Name = "ItemContext";
			this.ItemContext.Size = new System.Drawing.Size(117, 176);
			// 
			// OpenMenuItem
			// 
			this.OpenMenuItem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.OpenMenuItem.Name = "OpenMenuItem";
			this.OpenMenuItem.Size = new System.Drawing.Size(116, 22);
			this.OpenMenuItem.Text = "&Open";
			this.OpenMenuItem.Click += new System.EventHandler(this.ItemContext_Open);
			// 
			// ItemCopyGroupSeperator
			// 
			this.ItemCopyGroupSeperator.Name = "ItemCopyGroupSeperator";
			this.ItemCopyGroupSeperator.Size = new System.Drawing.Size(113, 6);
			// 
			// CutMenuItem
			// 
			this.CutMenuItem.Name = "CutMenuItem";
			this.CutMenuItem.Size = new System.Drawing.Size(116, 22);
			this.CutMenuItem.Text = "Cu&t";
			this.CutMenuItem.Click += new System.EventHandler(this.ItemContext_Cut);
			// 
			// CopyMenuItem
			// 
			this.CopyMenuItem.Name = "CopyMenuItem";
			this.CopyMenuItem.Size = new System.Drawing.Size(116, 22);
			this.CopyMenuItem.Text = "&Copy";
			this.CopyMenuItem.Click += new System.EventHandler(this.ItemContext_Copy);
			// 
			// ItemPaseMenuItem
			// 
			this.ItemPaseMenuItem.Name = "ItemPaseMenuItem";
			this.ItemPaseMenuItem.Size = new System.Drawing.Size(116, 22);
			this.ItemPaseMenuItem.Text = "Pas&te";
			this.ItemPaseMenuItem.Click += new System.EventHandler(this.ItemContext_Paste);
			// 
			// RenameGroupSeperator
			// 
			this.RenameGroupSeperator.Name = "RenameGroupSeperator";
			this.RenameGroupSeperator.Size = new System.Drawing.Size(113, 6);
			// 
			// RenameMenuItem
			// 
			this.RenameMenuItem.Name = "RenameMenuItem";
			this.RenameMenuItem.Size = new System.Drawing.Size(116, 22);
			this.RenameMenuItem.Text = "&Rename";
			this.RenameMenuItem.Click += new System.EventHandler(this.ItemContext_Rename);
			// 
			// DeleteMenuItem
			// 
			this.DeleteMenuItem.Name = "DeleteMenuItem";
			this.DeleteMenuItem.Size = new System.Drawing.Size(116, 22);
			this.DeleteMenuItem.Text = "&Delete";
			this.DeleteMenuItem.Click += new System.EventHandler(this.ItemContext_Delete);
			// 
			// toolStripMenuItem5
			// 
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Size = new System.Drawing.Size(113, 6);
			// 
			// propertyToolStripMenuItem
			// 
			this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
			this.propertyToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
			this.propertyToolStripMenuItem.Text = "&Property";
			this.propertyToolStripMenuItem.Click += new System.EventHandler(this.ItemContext_Property);
			// 
			// ListCtrl
			// 
			this.ListCtrl.AllowDrop = true;
			this.ListCtrl.CausesValidation = false;
			this.ListCtrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColName,
            this.ColSize,
            this.ColType});
			this.ListCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListCtrl.DropTarget = null;
			this.ListCtrl.HideSelection = false;
			this.ListCtrl.LabelEdit = true;
			this.ListCtrl.Location = new System.Drawing.Point(0, 25);
			this.ListCtrl.Name = "ListCtrl";
			this.ListCtrl.Size = new System.Drawing.Size(274, 225);
			this.ListCtrl.SubItemEditing = false;
			this.ListCtrl.TabIndex = 22;
			this.ListCtrl.UseCompatibleStateImageBehavior = false;
			this.ListCtrl.View = System.Windows.Forms.View.Details;
			this.ListCtrl.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnItemAfterRename);
			this.ListCtrl.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.OnItemBeforeRename);
			this.ListCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListCtrl_KeyDown);
			this.ListCtrl.Enter += new System.EventHandler(this.ListCtrl_Enter);
			this.ListCtrl.ItemContext += new SystemEditor.Controls.ItemEventHandler(this.ListCtrl_ItemContext);
			this.ListCtrl.Leave += new System.EventHandler(this.ListCtrl_Leave);
			this.ListCtrl.DragDrop += new System.Windows.Forms.DragEventHandler(this.ListCtrl_DragDrop);
			this.ListCtrl.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragItem);
			this.ListCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ListCtrl_MouseUp);
			this.ListCtrl.ItemMouseDoubleClick += new SystemEditor.Controls.ItemEventHandler(this.ListCtrl_ItemDoubleClick);
			this.ListCtrl.DragOver += new System.Windows.Forms.DragEventHandler(this.ListCtrl_DragOver);
			this.ListCtrl.DragEnter += new System.Windows.Forms.DragEventHandler(this.ListCtrl_DragEnter);
			// 
			// ColName
			// 
			this.ColName.Text = "Name";
			this.ColName.Width = 100;
			// 
			// ColSize
			// 
			this.ColSize.Text = "Size";
			this.ColSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ColType
			// 
			this.ColType.Text = "Type";
			// 
			// FolderBrowser
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ListCtrl);
			this.Controls.Add(this.Toolbar);
			this.Name = "FolderBrowser";
			this.Size = new System.Drawing.Size(274, 250);
			this.VisibleChanged += new System.EventHandler(this.OnBrowserVisibleChanged);
			this.Toolbar.ResumeLayout(false);
			this.Toolbar.PerformLayout();
			this.FolderContext.ResumeLayout(false);
			this.ItemContext.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
		private System.Windows.Forms.ToolStrip Toolbar;
		private System.Windows.Forms.ToolStripButton ConnectButton;
		private System.Windows.Forms.ToolStripButton DisconnectButton;
		private System.Windows.Forms.ToolStripButton RefreshButton;
		private System.Windows.Forms.ToolStripSeparator Separator1;
		private System.Windows.Forms.ToolStripButton BackButton;
		private System.Windows.Forms.ToolStripButton ForwardButton;
		private System.Windows.Forms.ToolStripButton ParentButton;
		private System.Windows.Forms.ToolStripSeparator Seperator2;
		private System.Windows.Forms.ToolStripButton PropertyButton;
		private SystemEditor.Controls.ListViewEx ListCtrl;
		private System.Windows.Forms.ContextMenuStrip FolderContext;
		private System.Windows.Forms.ToolStripMenuItem RefreshMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem FolderPasteMenuItem;
		private System.Windows.Forms.ToolStripMenuItem NewFolderMenuItem;
		private System.Windows.Forms.ToolStripSeparator FolderPasteSeperator;
		private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem1;
		private System.Windows.Forms.ContextMenuStrip ItemContext;
		private System.Windows.Forms.ToolStripMenuItem OpenMenuItem;
		private System.Windows.Forms.ToolStripSeparator ItemCopyGroupSeperator;
		private System.Windows.Forms.ToolStripMenuItem CutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem CopyMenuItem;
		private System.Windows.Forms.ToolStripSeparator RenameGroupSeperator;
		private System.Windows.Forms.ToolStripMenuItem RenameMenuItem;
		private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
		private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader ColName;
		private System.Windows.Forms.ColumnHeader ColSize;
		private System.Windows.Forms.ColumnHeader ColType;
		private System.Windows.Forms.ToolStripMenuItem ItemPaseMenuItem;
		private System.Windows.Forms.ToolStripMenuItem backToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem forwardToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
		public System.Windows.Forms.ToolStripButton AboutButton;
	}
}
