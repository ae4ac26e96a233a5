namespace SystemEditor.MidaNor.GUI_Views
{
    partial class ChannelPlan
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

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripSeparator();
            this.insertButton = new System.Windows.Forms.ToolStripButton();
            this.editButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExportCSVButton = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ChannelPlanList = new SystemEditor.Controls.DataGridViewEx();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.test = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.frequency = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fullscan = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.miniscan = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.modulations = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.symbolrate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bandwidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.val = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.va2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.detailsContainer = new System.Windows.Forms.Panel();
            this.headingBar1 = new SystemEditor.Controls.HeadingBar();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChannelPlanList)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.insertButton,
            this.editButton,
            this.deleteButton,
            this.toolStripSeparator1,
            this.ExportCSVButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 53);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(793, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(6, 25);
            // 
            // insertButton
            // 
            this.insertButton.Image = global::SystemEditor.MidaNor.Properties.Resources.Insert_Row;
            this.insertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertButton.Name = "insertButton";
            this.insertButton.Size = new System.Drawing.Size(56, 22);
            this.insertButton.Text = "Insert";
            this.insertButton.Click += new System.EventHandler(this.insertButton_Click);
            // 
            // editButton
            // 
            this.editButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editButton.Image = global::SystemEditor.MidaNor.Properties.Resources.Edit_Table;
            this.editButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(23, 22);
            this.editButton.Text = "Edit";
            this.editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteButton.Image = global::SystemEditor.MidaNor.Properties.Resources.Delete_Row;
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(23, 22);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ExportCSVButton
            // 
            this.ExportCSVButton.Image = global::SystemEditor.MidaNor.Properties.Resources.csv;
            this.ExportCSVButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ExportCSVButton.Name = "ExportCSVButton";
            this.ExportCSVButton.Size = new System.Drawing.Size(130, 22);
            this.ExportCSVButton.Text = "Export CSV (Vesion)";
            this.ExportCSVButton.Click += new System.EventHandler(this.ExportCSVButton_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 78);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.ChannelPlanList);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.detailsContainer);
            this.splitContainer1.Panel2.Controls.Add(this.headingBar1);
            this.splitContainer1.Size = new System.Drawing.Size(793, 559);
            this.splitContainer1.SplitterDistance = 221;
            this.splitContainer1.TabIndex = 3;
            // 
            // ChannelPlanList
            // 
            this.ChannelPlanList.AllowDrop = true;
            this.ChannelPlanList.AllowUserToAddRows = false;
            this.ChannelPlanList.AllowUserToDeleteRows = false;
            this.ChannelPlanList.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ChannelPlanList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.ChannelPlanList.BackgroundColor = System.Drawing.SystemColors.Window;
            this.ChannelPlanList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ChannelPlanList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ChannelPlanList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.name,
            this.test,
            this.frequency,
            this.fullscan,
            this.miniscan,
            this.modulations,
            this.symbolrate,
            this.bandwidth,
            this.val,
            this.va2});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.SkyBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.471698F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ChannelPlanList.DefaultCellStyle = dataGridViewCellStyle2;
            this.ChannelPlanList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ChannelPlanList.Location = new System.Drawing.Point(0, 0);
            this.ChannelPlanList.Name = "ChannelPlanList";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.471698F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ChannelPlanList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ChannelPlanList.RowHeadersVisible = false;
            this.ChannelPlanList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ChannelPlanList.Size = new System.Drawing.Size(793, 221);
            this.ChannelPlanList.TabIndex = 0;
            this.ChannelPlanList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ChannelPlanList_CellValueChanged);
            this.ChannelPlanList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.ChannelPlanList_CellBeginEdit);
            this.ChannelPlanList.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.ChannelPlanList_SortCompare);
            this.ChannelPlanList.Sorted += new System.EventHandler(this.ChannelPlanList_Sorted);
            this.ChannelPlanList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ChannelPlanList_MouseClick);
            this.ChannelPlanList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ChannelPlanList_MouseDoubleClick);
            this.ChannelPlanList.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ChannelPlanList_CellContentDoubleClick);
            this.ChannelPlanList.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.ChannelPlanList_PreviewKeyDown);
            this.ChannelPlanList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.ChannelPlanList_CellEndEdit);
            this.ChannelPlanList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.ChannelPlanList_DataError);
            this.ChannelPlanList.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.ChannelPlanList_RowStateChanged);
            this.ChannelPlanList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ChannelPlanList_CellContentClick);
            // 
            // id
            // 
            this.id.HeaderText = "Channel";
            this.id.Name = "id";
            this.id.Width = 55;
            // 
            // name
            // 
            this.name.HeaderText = "Name";
            this.name.Name = "name";
            this.name.Width = 55;
            // 
            // test
            // 
            this.test.HeaderText = "Test";
            this.test.Name = "test";
            this.test.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.test.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.test.Width = 45;
            // 
            // frequency
            // 
            this.frequency.HeaderText = "Frequency";
            this.frequency.Name = "frequency";
            this.frequency.Width = 70;
            // 
            // fullscan
            // 
            this.fullscan.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.fullscan.HeaderText = "Full Scan";
            this.fullscan.Name = "fullscan";
            this.fullscan.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.fullscan.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.fullscan.Visible = false;
            // 
            // miniscan
            // 
            this.miniscan.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.miniscan.HeaderText = "Mini Scan";
            this.miniscan.Name = "miniscan";
            this.miniscan.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.miniscan.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.miniscan.Visible = false;
            // 
            // modulations
            // 
            this.modulations.HeaderText = "Modulation";
            this.modulations.Name = "modulations";
            this.modulations.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.modulations.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // symbolrate
            // 
            this.symbolrate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.symbolrate.HeaderText = "Symbol Rate";
            this.symbolrate.Name = "symbolrate";
            this.symbolrate.Width = 92;
            // 
            // bandwidth
            // 
            this.bandwidth.HeaderText = "Bandwidth";
            this.bandwidth.Name = "bandwidth";
            this.bandwidth.Width = 70;
            // 
            // val
            // 
            this.val.HeaderText = "Video/Audio1";
            this.val.Name = "val";
            this.val.Width = 85;
            // 
            // va2
            // 
            this.va2.HeaderText = "Video/Audio2";
            this.va2.Name = "va2";
            this.va2.Width = 85;
            // 
            // detailsContainer
            // 
            this.detailsContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsContainer.Location = new System.Drawing.Point(0, 19);
            this.detailsContainer.Name = "detailsContainer";
            this.detailsContainer.Size = new System.Drawing.Size(793, 315);
            this.detailsContainer.TabIndex = 1;
            // 
            // headingBar1
            // 
            this.headingBar1.BackColor = System.Drawing.Color.DimGray;
            this.headingBar1.ButtonImage = null;
            this.headingBar1.ButtonMenu = null;
            this.headingBar1.ButtonTip = "Switch";
            this.headingBar1.ButtonVisible = true;
            this.headingBar1.Caption = "Property of Selected Channel";
            this.headingBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headingBar1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headingBar1.Location = new System.Drawing.Point(0, 0);
            this.headingBar1.Name = "headingBar1";
            this.headingBar1.Padding = new System.Windows.Forms.Padding(2);
            this.headingBar1.Size = new System.Drawing.Size(793, 19);
            this.headingBar1.TabIndex = 0;
            // 
            // ChannelPlan
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ChannelPlan";
            this.Size = new System.Drawing.Size(793, 637);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ChannelPlanList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private SystemEditor.Controls.HeadingBar headingBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripButton1;
        private System.Windows.Forms.ToolStripButton insertButton;
        private System.Windows.Forms.ToolStripButton editButton;
        private System.Windows.Forms.ToolStripButton deleteButton;
        private SystemEditor.Controls.DataGridViewEx ChannelPlanList;
        private System.Windows.Forms.Panel detailsContainer;
        private System.Windows.Forms.DataGridViewTextBoxColumn id;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.DataGridViewCheckBoxColumn test;
        private System.Windows.Forms.DataGridViewTextBoxColumn frequency;
        private System.Windows.Forms.DataGridViewCheckBoxColumn fullscan;
        private System.Windows.Forms.DataGridViewCheckBoxColumn miniscan;
        private System.Windows.Forms.DataGridViewComboBoxColumn modulations;
        private System.Windows.Forms.DataGridViewTextBoxColumn symbolrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn bandwidth;
        private System.Windows.Forms.DataGridViewTextBoxColumn val;
        private System.Windows.Forms.DataGridViewTextBoxColumn va2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ExportCSVButton;
    }
}
