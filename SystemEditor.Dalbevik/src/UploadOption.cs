/*
 * A modal dialog collects an upload's file type, source path and type-specific options, which
 * callers read back through the read-only properties after ShowDialog returns. ShowDialog
 * preselects the type and optional path. The type-change handler then shows the firmware or rename
 * panel, fits the form's height and re-runs validation, which enables or disables OK.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Dalbevik.Properties;

namespace SystemEditor.Dalbevik
{
	internal class UploadOption : Form
	{
		public string UploadFileName { get { return this.FilePath.Text; } }
		public string RenameTo { get { return this.FileName.Text; } }
		public string FirmwareVersion { get { return this.FwVersion.Text; } }
		public string FirmwareType { get { return this.FwType.Text; } }
		public bool Overwrite { get { return this.OverwriteCheck.Checked; } }
		/// <summary>
		/// Combo index 0 maps to FileTypes value 1, and index 2 to value 3; ShowDialog subtracts 1
		/// going the other way, so item order and enum values must stay in step.
		/// </summary>
		public FileTypes FileType { get { return (FileTypes)(this.FileTypeCombo.SelectedIndex + 1); } }

		public UploadOption()
		{
			InitializeComponent();
		}

		public DialogResult ShowDialog(FileTypes type, string filename, IWin32Window owner)
		{
			this.FileTypeCombo.SelectedIndexChanged += OnUploadTypeChanged;
			this.FileTypeCombo.SelectedIndex = (int)type - 1;
			if (filename != null) { this.FilePath.Text = filename; }
			// Called directly because assigning SelectedIndex its current value raises no change
			// event, which would leave the panels and OK state stale.
			OnUploadTypeChanged(this, EventArgs.Empty);
			return base.ShowDialog(owner);
		}

		private void Browse_Click(object sender, EventArgs e)
		{
			OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = Resources.AllFilesFilter;
			if (fd.ShowDialog(this) == DialogResult.OK)
			{
				this.FilePath.Text = fd.FileName;
			}
		}

		private void Accept_Click(object sender, EventArgs e)
		{
			// Ends the modal loop with OK, so the caller can read the properties.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnInputChanged(object sender, EventArgs e)
		{
			// OK stays disabled until a type is chosen and the path names an existing file; the
			// firmware entry also needs a non-blank type and a non-empty version.
			bool ok = (this.FileTypeCombo.SelectedIndex != -1) && File.Exists(this.FilePath.Text);
			if (this.FileTypeCombo.SelectedIndex == 1)
			{
				ok &= this.FwType.Text.Trim() != string.Empty;
				ok &= this.FwVersion.Text != string.Empty;
			}
			this.Accept.Enabled = ok;
		}

		private void OnUploadTypeChanged(object sender, EventArgs e)
		{
			this.SuspendLayout();
			int index = this.FileTypeCombo.SelectedIndex;
			// Index 2 shows neither panel.
			this.FirmwarePanel.Visible = (index == 1);
			this.RenamePanel.Visible = (index == 0);
			this.PerformLayout();
			this.ResumeLayout();

			// Hidden top-docked panels drop out of the preferred size, so hiding the 82-pixel
			// firmware panel shortens the dialog.
			this.Height = this.PreferredSize.Height;
			this.OnInputChanged(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer stuff

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Label TypeLabel;
		private System.Windows.Forms.ComboBox FileTypeCombo;
		private System.Windows.Forms.Panel FirmwarePanel;
		private System.Windows.Forms.ComboBox FwType;
		private System.Windows.Forms.TextBox FwVersion;
		private System.Windows.Forms.Label FwTypeLabel;
		private System.Windows.Forms.Label FwVersionLabel;
		private System.Windows.Forms.TextBox FilePath;
		private System.Windows.Forms.Label PathLabel;
		private System.Windows.Forms.Button Browse;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button Accept;
		private System.Windows.Forms.TextBox FileName;
		private System.Windows.Forms.Label RenameLabel;
		private System.Windows.Forms.CheckBox OverwriteCheck;
		private System.Windows.Forms.Panel RenamePanel;

		private void InitializeComponent()
		{
			this.panel3 = new System.Windows.Forms.Panel();
			this.FilePath = new System.Windows.Forms.TextBox();
			this.PathLabel = new System.Windows.Forms.Label();
			this.Browse = new System.Windows.Forms.Button();
			this.TypeLabel = new System.Windows.Forms.Label();
			this.FileTypeCombo = new System.Windows.Forms.ComboBox();
			this.FirmwarePanel = new System.Windows.Forms.Panel();
			this.FwType = new System.Windows.Forms.ComboBox();
			this.FwVersion = new System.Windows.Forms.TextBox();
			this.FwTypeLabel = new System.Windows.Forms.Label();
			this.FwVersionLabel = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.Cancel = new System.Windows.Forms.Button();
			this.Accept = new System.Windows.Forms.Button();
			this.FileName = new System.Windows.Forms.TextBox();
			this.RenameLabel = new System.Windows.Forms.Label();
			this.OverwriteCheck = new System.Windows.Forms.CheckBox();
			this.RenamePanel = new System.Windows.Forms.Panel();
			this.panel3.SuspendLayout();
			this.FirmwarePanel.SuspendLayout();
			this.panel4.SuspendLayout();
			this.RenamePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.FilePath);
			this.panel3.Controls.Add(this.PathLabel);
			this.panel3.Controls.Add(this.Browse);
			this.panel3.Controls.Add(this.TypeLabel);
			this.panel3.Controls.Add(this.FileTypeCombo);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(9, 9);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(319, 80);
			this.panel3.TabIndex = 22;
			// 
			// FilePath
			// 
			this.FilePath.Location = new System.Drawing.Point(0, 56);
			this.FilePath.Name = "FilePath";
			this.FilePath.Size = new System.Drawing.Size(289, 21);
			this.FilePath.TabIndex = 10;
			this.FilePath.TextChanged += new System.EventHandler(this.OnInputChanged);
			// 
			// PathLabel
			// 
			this.PathLabel.AutoSize = true;
			this.PathLabel.Location = new System.Drawing.Point(-2, 40);
			this.PathLabel.Name = "PathLabel";
			this.PathLabel.Size = new System.Drawing.Size(52, 13);
			this.PathLabel.TabIndex = 9;
			this.PathLabel.Text = "File path:";
			// 
			// Browse
			// 
			this.Browse.Location = new System.Drawing.Point(292, 55);
			this.Browse.Name = "Browse";
			this.Browse.Size = new System.Drawing.Size(27, 21);
			this.Browse.TabIndex = 11;
			this.Browse.Text = "...";
			this.Browse.UseVisualStyleBackColor = true;
			this.Browse.Click += new System.EventHandler(this.Browse_Click);
			// 
			// TypeLabel
			// 
			this.TypeLabel.AutoSize = true;
			this.TypeLabel.Location = new System.Drawing.Point(-2, 0);
			this.TypeLabel.Name = "TypeLabel";
			this.TypeLabel.Size = new System.Drawing.Size(88, 13);
			this.TypeLabel.TabIndex = 1;
			this.TypeLabel.Text = "Upload File type:";
			// 
			// FileTypeCombo
			// 
			this.FileTypeCombo.DropDownHeight = 100;
			this.FileTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FileTypeCombo.FormattingEnabled = true;
			this.FileTypeCombo.IntegralHeight = false;
			this.FileTypeCombo.Items.AddRange(new object[] {
			"System Files",
			"Firmware",
			"Test Results"});
			this.FileTypeCombo.Location = new System.Drawing.Point(0, 16);
			this.FileTypeCombo.Name = "FileTypeCombo";
			this.FileTypeCombo.Size = new System.Drawing.Size(319, 21);
			this.FileTypeCombo.TabIndex = 2;
			this.FileTypeCombo.SelectedIndexChanged += new System.EventHandler(this.OnUploadTypeChanged);
			// 
			// FirmwarePanel
			// 
			this.FirmwarePanel.Controls.Add(this.FwType);
			this.FirmwarePanel.Controls.Add(this.FwVersion);
			this.FirmwarePanel.Controls.Add(this.FwTypeLabel);
			this.FirmwarePanel.Controls.Add(this.FwVersionLabel);
			this.FirmwarePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.FirmwarePanel.Location = new System.Drawing.Point(9, 89);
			this.FirmwarePanel.Name = "FirmwarePanel";
			this.FirmwarePanel.Size = new System.Drawing.Size(319, 82);
			this.FirmwarePanel.TabIndex = 24;
			// 
			// FwType
			// 
			this.FwType.FormattingEnabled = true;
			this.FwType.Items.AddRange(new object[] {
			"AT1800",
			"CM2000"});
			this.FwType.Location = new System.Drawing.Point(0, 16);
			this.FwType.Name = "FwType";
			this.FwType.Size = new System.Drawing.Size(319, 21);
			this.FwType.TabIndex = 15;
			this.FwType.SelectedIndexChanged += new System.EventHandler(this.OnInputChanged);
			this.FwType.TextChanged += new System.EventHandler(this.OnInputChanged);
			// 
			// FwVersion
			// 
			this.FwVersion.Location = new System.Drawing.Point(0, 55);
			this.FwVersion.Name = "FwVersion";
			this.FwVersion.Size = new System.Drawing.Size(319, 21);
			this.FwVersion.TabIndex = 14;
			this.FwVersion.TextChanged += new System.EventHandler(this.OnInputChanged);
			// 
			// FwTypeLabel
			// 
			this.FwTypeLabel.AutoSize = true;
			this.FwTypeLabel.Location = new System.Drawing.Point(-2, 0);
			this.FwTypeLabel.Name = "FwTypeLabel";
			this.FwTypeLabel.Size = new System.Drawing.Size(80, 13);
			this.FwTypeLabel.TabIndex = 11;
			this.FwTypeLabel.Text = "Firmware type:";
			// 
			// FwVersionLabel
			// 
			this.FwVersionLabel.AutoSize = true;
			this.FwVersionLabel.Location = new System.Drawing.Point(-2, 40);
			this.FwVersionLabel.Name = "FwVersionLabel";
			this.FwVersionLabel.Size = new System.Drawing.Size(93, 13);
			this.FwVersionLabel.TabIndex = 12;
			this.FwVersionLabel.Text = "Firmware version:";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.Cancel);
			this.panel4.Controls.Add(this.Accept);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(9, 232);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(319, 39);
			this.panel4.TabIndex = 29;
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(244, 12);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(75, 23);
			this.Cancel.TabIndex = 12;
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			// 
			// Accept
			// 
			this.Accept.Enabled = false;
			this.Accept.Location = new System.Drawing.Point(163, 12);
			this.Accept.Name = "Accept";
			this.Accept.Size = new System.Drawing.Size(75, 23);
			this.Accept.TabIndex = 11;
			this.Accept.Text = "OK";
			this.Accept.UseVisualStyleBackColor = true;
			this.Accept.Click += new System.EventHandler(this.Accept_Click);
			// 
			// FileName
			// 
			this.FileName.Location = new System.Drawing.Point(0, 16);
			this.FileName.Name = "FileName";
			this.FileName.Size = new System.Drawing.Size(319, 21);
			this.FileName.TabIndex = 7;
			// 
			// RenameLabel
			// 
			this.RenameLabel.AutoSize = true;
			this.RenameLabel.Location = new System.Drawing.Point(-2, 0);
			this.RenameLabel.Name = "RenameLabel";
			this.RenameLabel.Size = new System.Drawing.Size(63, 13);
			this.RenameLabel.TabIndex = 6;
			this.RenameLabel.Text = "Rename to:";
			// 
			// OverwriteCheck
			// 
			this.OverwriteCheck.Checked = true;
			this.OverwriteCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.OverwriteCheck.Location = new System.Drawing.Point(0, 43);
			this.OverwriteCheck.Name = "OverwriteCheck";
			this.OverwriteCheck.Size = new System.Drawing.Size(319, 17);
			this.OverwriteCheck.TabIndex = 30;
			this.OverwriteCheck.Text = "Overwrite if exists";
			this.OverwriteCheck.UseVisualStyleBackColor = true;
			// 
			// RenamePanel
			// 
			this.RenamePanel.Controls.Add(this.OverwriteCheck);
			this.RenamePanel.Controls.Add(this.RenameLabel);
			this.RenamePanel.Controls.Add(this.FileName);
			this.RenamePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.RenamePanel.Location = new System.Drawing.Point(9, 171);
			this.RenamePanel.Name = "RenamePanel";
			this.RenamePanel.Size = new System.Drawing.Size(319, 61);
			this.RenamePanel.TabIndex = 25;
			// 
			// UploadOption
			// 
			this.AcceptButton = this.Accept;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.Cancel;
			this.ClientSize = new System.Drawing.Size(337, 277);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.RenamePanel);
			this.Controls.Add(this.FirmwarePanel);
			this.Controls.Add(this.panel3);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UploadOption";
			this.Padding = new System.Windows.Forms.Padding(9);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Upload File ...";
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.FirmwarePanel.ResumeLayout(false);
			this.FirmwarePanel.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.RenamePanel.ResumeLayout(false);
			this.RenamePanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
