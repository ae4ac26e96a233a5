namespace SystemEditor.FileService {
    partial class ImportFileDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ImportButton = new System.Windows.Forms.Button();
            this.EscapeButton = new System.Windows.Forms.Button();
            this.SelectTips = new System.Windows.Forms.Label();
            this.FileListView = new SystemEditor.Controls.ListViewEx();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.SizeColumn = new System.Windows.Forms.ColumnHeader();
            this.TypeColumn = new System.Windows.Forms.ColumnHeader();
            this.TimeColumn = new System.Windows.Forms.ColumnHeader();
            this.SubFolderOption = new System.Windows.Forms.CheckBox();
            this.SubFolder = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // ImportButton
            // 
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportButton.Enabled = false;
            this.ImportButton.Location = new System.Drawing.Point(312, 299);
            this.ImportButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.Size = new System.Drawing.Size(74, 25);
            this.ImportButton.TabIndex = 3;
            this.ImportButton.Text = "&Import";
            this.ImportButton.UseVisualStyleBackColor = true;
            this.ImportButton.Click += new System.EventHandler(this.OnSelectButtonClick);
            // 
            // EscapeButton
            // 
            this.EscapeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.EscapeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.EscapeButton.Location = new System.Drawing.Point(390, 299);
            this.EscapeButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.EscapeButton.Name = "EscapeButton";
            this.EscapeButton.Size = new System.Drawing.Size(74, 25);
            this.EscapeButton.TabIndex = 4;
            this.EscapeButton.Text = "&Cancel";
            this.EscapeButton.UseVisualStyleBackColor = true;
            // 
            // SelectTips
            // 
            this.SelectTips.AutoSize = true;
            this.SelectTips.Location = new System.Drawing.Point(5, 9);
            this.SelectTips.Name = "SelectTips";
            this.SelectTips.Size = new System.Drawing.Size(198, 13);
            this.SelectTips.TabIndex = 1;
            this.SelectTips.Text = "Please &select one or more files to import";
            // 
            // FileListView
            // 
            this.FileListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.SizeColumn,
            this.TypeColumn,
            this.TimeColumn});
            this.FileListView.DropTarget = null;
            this.FileListView.FullRowSelect = true;
            this.FileListView.HideSelection = false;
            this.FileListView.Location = new System.Drawing.Point(8, 30);
            this.FileListView.Name = "FileListView";
            this.FileListView.Size = new System.Drawing.Size(456, 233);
            this.FileListView.SubItemEditing = false;
            this.FileListView.TabIndex = 2;
            this.FileListView.UseCompatibleStateImageBehavior = false;
            this.FileListView.View = System.Windows.Forms.View.Details;
            this.FileListView.ItemMouseDoubleClick += new SystemEditor.Controls.ItemEventHandler(this.OnItemDoubleClick);
            this.FileListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedChanged);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 150;
            // 
            // SizeColumn
            // 
            this.SizeColumn.Text = "Size";
            this.SizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TypeColumn
            // 
            this.TypeColumn.Text = "Type";
            this.TypeColumn.Width = 120;
            // 
            // TimeColumn
            // 
            this.TimeColumn.Text = "Modified Time";
            this.TimeColumn.Width = 120;
            // 
            // SubFolderOption
            // 
            this.SubFolderOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SubFolderOption.Location = new System.Drawing.Point(8, 269);
            this.SubFolderOption.Name = "SubFolderOption";
            this.SubFolderOption.Size = new System.Drawing.Size(140, 20);
            this.SubFolderOption.TabIndex = 5;
            this.SubFolderOption.Text = "Import to a sub folder:";
            this.SubFolderOption.UseVisualStyleBackColor = true;
            this.SubFolderOption.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // SubFolder
            // 
            this.SubFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SubFolder.Enabled = false;
            this.SubFolder.Location = new System.Drawing.Point(150, 269);
            this.SubFolder.Name = "SubFolder";
            this.SubFolder.Size = new System.Drawing.Size(314, 20);
            this.SubFolder.TabIndex = 6;
            this.SubFolder.TextChanged += new System.EventHandler(this.OnSubfolderChanged);
            this.SubFolder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SubFolder_KeyPress);
            this.SubFolder.Validating += new System.ComponentModel.CancelEventHandler(this.SubFolder_Validating);
            // 
            // ImportFileDialog
            // 
            this.AcceptButton = this.ImportButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.EscapeButton;
            this.ClientSize = new System.Drawing.Size(472, 333);
            this.Controls.Add(this.SubFolder);
            this.Controls.Add(this.SubFolderOption);
            this.Controls.Add(this.FileListView);
            this.Controls.Add(this.SelectTips);
            this.Controls.Add(this.EscapeButton);
            this.Controls.Add(this.ImportButton);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 360);
            this.Name = "ImportFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button EscapeButton;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader SizeColumn;
        private System.Windows.Forms.ColumnHeader TypeColumn;
        private System.Windows.Forms.ColumnHeader TimeColumn;
        private System.Windows.Forms.Button ImportButton;
        private System.Windows.Forms.Label SelectTips;
        private SystemEditor.Controls.ListViewEx FileListView;
        private System.Windows.Forms.CheckBox SubFolderOption;
        private System.Windows.Forms.TextBox SubFolder;
    }
}
