namespace SystemEditor.SystemFile.Views
{
    partial class SectionPage
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SectionPage));
            this.headingBar1 = new SystemEditor.Controls.HeadingBar();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.BackButton = new System.Windows.Forms.ToolStripButton();
            this.NextButton = new System.Windows.Forms.ToolStripButton();
            this.UpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.allFiledsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.Workspace = new System.Windows.Forms.Panel();
            this.ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // headingBar1
            // 
            this.headingBar1.BackColor = System.Drawing.Color.DimGray;
            this.headingBar1.ButtonImage = ((System.Drawing.Image)(resources.GetObject("headingBar1.ButtonImage")));
            this.headingBar1.ButtonMenu = null;
            this.headingBar1.ButtonTip = "Switch";
            this.headingBar1.ButtonVisible = false;
            this.headingBar1.Caption = "Section Caption";
            this.headingBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.headingBar1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headingBar1.Location = new System.Drawing.Point(0, 0);
            this.headingBar1.Name = "headingBar1";
            this.headingBar1.Padding = new System.Windows.Forms.Padding(2);
            this.headingBar1.Size = new System.Drawing.Size(351, 20);
            this.headingBar1.TabIndex = 3;
            // 
            // ToolStrip
            // 
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BackButton,
            this.NextButton,
            this.UpButton,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1});
            this.ToolStrip.Location = new System.Drawing.Point(0, 20);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(351, 25);
            this.ToolStrip.TabIndex = 7;
            // 
            // BackButton
            // 
            this.BackButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Image_Back;
            this.BackButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(49, 22);
            this.BackButton.Text = "Back";
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.NextButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Image_Next;
            this.NextButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(23, 22);
            this.NextButton.Text = "Forward";
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // UpButton
            // 
            this.UpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.UpButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Image_Up;
            this.UpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpButton.Name = "UpButton";
            this.UpButton.Size = new System.Drawing.Size(23, 22);
            this.UpButton.Text = "Up";
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allFiledsToolStripMenuItem,
            this.toolStripMenuItem1});
            this.toolStripDropDownButton1.Image = global::SystemEditor.SystemFile.Properties.Resources.ViewFilter;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(90, 22);
            this.toolStripDropDownButton1.Text = "Fields Filter";
            // 
            // allFiledsToolStripMenuItem
            // 
            this.allFiledsToolStripMenuItem.Checked = true;
            this.allFiledsToolStripMenuItem.Text = "Show All Fileds";
            this.allFiledsToolStripMenuItem.Click += new System.EventHandler(this.Filter_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // Workspace
            // 
            this.Workspace.AutoScroll = true;
            this.Workspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Workspace.Location = new System.Drawing.Point(0, 45);
            this.Workspace.Name = "Workspace";
            this.Workspace.Size = new System.Drawing.Size(351, 243);
            this.Workspace.TabIndex = 8;
            // 
            // SectionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Workspace);
            this.Controls.Add(this.ToolStrip);
            this.Controls.Add(this.headingBar1);
            this.Name = "SectionPage";
            this.Size = new System.Drawing.Size(351, 288);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.SectionPage_PreviewKeyDown);
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SystemEditor.Controls.HeadingBar headingBar1;
        public System.Windows.Forms.ToolStrip ToolStrip;
        protected System.Windows.Forms.Panel Workspace;
        private System.Windows.Forms.ToolStripButton BackButton;
        private System.Windows.Forms.ToolStripButton NextButton;
        private System.Windows.Forms.ToolStripButton UpButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem allFiledsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;

    }
}
