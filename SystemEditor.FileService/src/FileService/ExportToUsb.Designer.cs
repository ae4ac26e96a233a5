namespace SystemEditor.FileService {
    partial class ExportToUsb {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ExportButton = new System.Windows.Forms.Button();
            this.EscapeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.DriveListView = new SystemEditor.Controls.ListViewEx();
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.TotalColumn = new System.Windows.Forms.ColumnHeader();
            this.FreeColumn = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // ExportButton
            // 
            this.ExportButton.Location = new System.Drawing.Point(240, 238);
            this.ExportButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.ExportButton.Name = "ExportButton";
            this.ExportButton.Size = new System.Drawing.Size(74, 25);
            this.ExportButton.TabIndex = 3;
            this.ExportButton.Text = "&Export";
            this.ExportButton.UseVisualStyleBackColor = true;
            this.ExportButton.Click += new System.EventHandler(this.OnExport);
            // 
            // EscapeButton
            // 
            this.EscapeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.EscapeButton.Location = new System.Drawing.Point(318, 238);
            this.EscapeButton.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.EscapeButton.Name = "EscapeButton";
            this.EscapeButton.Size = new System.Drawing.Size(74, 25);
            this.EscapeButton.TabIndex = 4;
            this.EscapeButton.Text = "&Cancel";
            this.EscapeButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(208, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Select a removable drive for exporting file";
            // 
            // DriveListView
            // 
            this.DriveListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn,
            this.TotalColumn,
            this.FreeColumn});
            this.DriveListView.DropTarget = null;
            this.DriveListView.FullRowSelect = true;
            this.DriveListView.HideSelection = false;
            this.DriveListView.Location = new System.Drawing.Point(8, 25);
            this.DriveListView.MultiSelect = false;
            this.DriveListView.Name = "DriveListView";
            this.DriveListView.Size = new System.Drawing.Size(384, 201);
            this.DriveListView.SubItemEditing = false;
            this.DriveListView.TabIndex = 5;
            this.DriveListView.UseCompatibleStateImageBehavior = false;
            this.DriveListView.View = System.Windows.Forms.View.Details;
            this.DriveListView.ItemMouseDoubleClick += new SystemEditor.Controls.ItemEventHandler(this.OnItemDoubleClick);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 140;
            // 
            // TotalColumn
            // 
            this.TotalColumn.Text = "Total Size";
            this.TotalColumn.Width = 80;
            // 
            // FreeColumn
            // 
            this.FreeColumn.Text = "Free Space";
            this.FreeColumn.Width = 80;
            // 
            // ExportToUsb
            // 
            this.AcceptButton = this.ExportButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.EscapeButton;
            this.ClientSize = new System.Drawing.Size(400, 272);
            this.Controls.Add(this.DriveListView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.EscapeButton);
            this.Controls.Add(this.ExportButton);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportToUsb";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Export to USB device";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button ExportButton;
        private System.Windows.Forms.Button EscapeButton;
        private System.Windows.Forms.Label label1;
        private SystemEditor.Controls.ListViewEx DriveListView;
        private System.Windows.Forms.ColumnHeader NameColumn;
        private System.Windows.Forms.ColumnHeader TotalColumn;
        private System.Windows.Forms.ColumnHeader FreeColumn;
    }
}
