namespace SystemEditor.CM1000Communicator
{
    partial class ProgressDialog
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
            this.CompletedStatus = new System.Windows.Forms.Label();
            this.CompletePane = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.FileName = new System.Windows.Forms.Label();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.Animation = new SystemEditor.Controls.AnimateControl();
            this.AutoClose = new System.Windows.Forms.CheckBox();
            this.CompletePane.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // CompletedStatus
            // 
            this.CompletedStatus.Location = new System.Drawing.Point(47, 4);
            this.CompletedStatus.Name = "CompletedStatus";
            this.CompletedStatus.Size = new System.Drawing.Size(281, 60);
            this.CompletedStatus.TabIndex = 7;
            this.CompletedStatus.Text = "<Complete Status>";
            this.CompletedStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompletePane
            // 
            this.CompletePane.Controls.Add(this.pictureBox);
            this.CompletePane.Controls.Add(this.CompletedStatus);
            this.CompletePane.Location = new System.Drawing.Point(8, 2);
            this.CompletePane.Name = "CompletePane";
            this.CompletePane.Size = new System.Drawing.Size(331, 60);
            this.CompletePane.TabIndex = 13;
            this.CompletePane.Visible = false;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(4, 18);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(32, 32);
            this.pictureBox.TabIndex = 8;
            this.pictureBox.TabStop = false;
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(287, 92);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(70, 22);
            this.Cancel.TabIndex = 12;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // FileName
            // 
            this.FileName.Location = new System.Drawing.Point(9, 76);
            this.FileName.Name = "FileName";
            this.FileName.Size = new System.Drawing.Size(348, 13);
            this.FileName.TabIndex = 10;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(12, 92);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(267, 14);
            this.ProgressBar.Step = 1;
            this.ProgressBar.TabIndex = 9;
            // 
            // Animation
            // 
            this.Animation.Location = new System.Drawing.Point(8, 2);
            this.Animation.Name = "Animation";
            this.Animation.Size = new System.Drawing.Size(271, 60);
            this.Animation.TabIndex = 8;
            // 
            // AutoClose
            // 
            this.AutoClose.AutoSize = true;
            this.AutoClose.Location = new System.Drawing.Point(12, 112);
            this.AutoClose.Name = "AutoClose";
            this.AutoClose.Size = new System.Drawing.Size(257, 17);
            this.AutoClose.TabIndex = 11;
            this.AutoClose.Text = "&Close this dialog box when complete successfully";
            this.AutoClose.UseVisualStyleBackColor = true;
            this.AutoClose.CheckedChanged += new System.EventHandler(this.AutoClose_CheckedChanged);
            // 
            // ProgressDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 133);
            this.Controls.Add(this.CompletePane);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.AutoClose);
            this.Controls.Add(this.FileName);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.Animation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Copying ...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressDialog_FormClosing);
            this.CompletePane.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label CompletedStatus;
        private System.Windows.Forms.Panel CompletePane;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label FileName;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private SystemEditor.Controls.AnimateControl Animation;
        private System.Windows.Forms.CheckBox AutoClose;
    }
}
