/*
 * A Windows Forms user control that collects search criteria for test results. A captioned options
 * group holds labelled combo boxes for text filters and a date row made of an operator list and a
 * date picker. The constructor builds the controls and resets the operator, the selection handler
 * turns the picker on or off to match, and GetOptions reads every box into a new TestResult on
 * each call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace SystemEditor.Dalbevik {
    /// <summary>
    /// Options for searching for test results.
    /// </summary>
    public class TestResultOptions : AutoSizedOptionCtrl {
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public TestResultOptions() {
            InitializeComponent();
            // Selecting NA fires OnTestDateSelectedChanged, which disables the date picker, and
            // leaves TestDate null until an operator is picked.
            TestDateMode.SelectedIndex = 0;
        }
        /// <summary>
        /// Copies each box's text unchanged; an empty box yields an empty string, not null.
        /// </summary>
        public RalroRo.Dalbevik.SearchOptions.TestResult GetOptions() {
            RalroRo.Dalbevik.SearchOptions.TestResult result = new RalroRo.Dalbevik.SearchOptions.TestResult();
            result.WorkOrder = this.WorkOrderBox.Text;
            result.DeviceType = this.DeviceTypeBox.Text;
            // No box on this control feeds CalibrationSite; it is set to an empty string whatever
            // the user enters.
            result.CalibrationSite = string.Empty;
            result.SiteName = this.SiteBox.Text;
            result.Location = this.LocationBox.Text;
            result.SerialNumber = this.SerialNumberBox.Text;
            result.SystemFile = this.SystemFileBox.Text;
            result.UserName = this.UserNameBox.Text;
            // TestDateMode is a DropDownList, so its Text can only be one of the four listed
            // items. Comparing the text rather than the index keeps this check independent of item
            // order.
            string mode = this.TestDateMode.Text;
            // TestDate is the operator followed by the date as yyyyMMdd with the time dropped,
            // e.g. ">" plus eight digits; NA gives null.
            if (mode == ">" || mode == "<" || mode == "=") {
                result.TestDate = mode + this.TestDateValue.Value.ToString("yyyyMMdd");
            }
            else {
                // This branch also covers an empty Text, for example when nothing is selected.
                result.TestDate = null;
            }
            return result;
        }
        private void OnTestDateSelectedChanged ( object sender, EventArgs e ) {
            // Index 0 is NA, so this depends on NA staying first in the item list.
            TestDateValue.Enabled = TestDateMode.SelectedIndex > 0;
        }
        /// <summary>
        /// Only components is disposed here; the base call handles the control itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.TestResultOption = new SystemEditor.Dalbevik.OptionsGroup();
            this.DatePane = new System.Windows.Forms.Panel();
            this.TestDateValue = new System.Windows.Forms.DateTimePicker();
            this.TestDateMode = new System.Windows.Forms.ComboBox();
            this.TestDateLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.UserNameBox = new System.Windows.Forms.ComboBox();
            this.UserNameLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.SiteBox = new System.Windows.Forms.ComboBox();
            this.SiteNameLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.SystemFileBox = new System.Windows.Forms.ComboBox();
            this.SystemFileLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.SerialNumberBox = new System.Windows.Forms.ComboBox();
            this.SerialNumberLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.DeviceTypeBox = new System.Windows.Forms.ComboBox();
            this.DeviceTypeLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.LocationBox = new System.Windows.Forms.ComboBox();
            this.LocationLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.WorkOrderBox = new System.Windows.Forms.ComboBox();
            this.WorkOrderLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.TestResultOption.Body.SuspendLayout();
            this.TestResultOption.SuspendLayout();
            this.DatePane.SuspendLayout();
            this.SuspendLayout();
            // 
            // TestResultOption
            // 
            // 
            // TestResultOption.Body
            // 
            this.TestResultOption.Body.Controls.Add(this.DatePane);
            this.TestResultOption.Body.Controls.Add(this.TestDateLabel);
            this.TestResultOption.Body.Controls.Add(this.UserNameBox);
            this.TestResultOption.Body.Controls.Add(this.UserNameLabel);
            this.TestResultOption.Body.Controls.Add(this.SiteBox);
            this.TestResultOption.Body.Controls.Add(this.SiteNameLabel);
            this.TestResultOption.Body.Controls.Add(this.SystemFileBox);
            this.TestResultOption.Body.Controls.Add(this.SystemFileLabel);
            this.TestResultOption.Body.Controls.Add(this.SerialNumberBox);
            this.TestResultOption.Body.Controls.Add(this.SerialNumberLabel);
            this.TestResultOption.Body.Controls.Add(this.DeviceTypeBox);
            this.TestResultOption.Body.Controls.Add(this.DeviceTypeLabel);
            this.TestResultOption.Body.Controls.Add(this.LocationBox);
            this.TestResultOption.Body.Controls.Add(this.LocationLabel);
            this.TestResultOption.Body.Controls.Add(this.WorkOrderBox);
            this.TestResultOption.Body.Controls.Add(this.WorkOrderLabel);
            this.TestResultOption.Body.Dock = System.Windows.Forms.DockStyle.Top;
            this.TestResultOption.Body.Location = new System.Drawing.Point(0, 17);
            this.TestResultOption.Body.Name = "Body";
            this.TestResultOption.Body.Size = new System.Drawing.Size(284, 306);
            this.TestResultOption.Body.TabIndex = 1;
            this.TestResultOption.Caption = "Test Result Options";
            this.TestResultOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.TestResultOption.Expanded = true;
            this.TestResultOption.Location = new System.Drawing.Point(0, 0);
            this.TestResultOption.Name = "TestResultOption";
            this.TestResultOption.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.TestResultOption.Size = new System.Drawing.Size(284, 327);
            this.TestResultOption.TabIndex = 0;
            // 
            // DatePane
            // 
            this.DatePane.Controls.Add(this.TestDateValue);
            this.DatePane.Controls.Add(this.TestDateMode);
            this.DatePane.Dock = System.Windows.Forms.DockStyle.Top;
            this.DatePane.Location = new System.Drawing.Point(0, 251);
            this.DatePane.Margin = new System.Windows.Forms.Padding(30);
            this.DatePane.Name = "DatePane";
            this.DatePane.Size = new System.Drawing.Size(284, 21);
            this.DatePane.TabIndex = 108;
            // 
            // TestDateValue
            // 
            this.TestDateValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TestDateValue.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.TestDateValue.Location = new System.Drawing.Point(54, 0);
            this.TestDateValue.Name = "TestDateValue";
            this.TestDateValue.Size = new System.Drawing.Size(230, 20);
            this.TestDateValue.TabIndex = 1;
            // 
            // TestDateMode
            // 
            this.TestDateMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.TestDateMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TestDateMode.FormattingEnabled = true;
            this.TestDateMode.Items.AddRange(new object[] {
            "NA",
            "<",
            ">",
            "="});
            this.TestDateMode.Location = new System.Drawing.Point(0, 0);
            this.TestDateMode.Name = "TestDateMode";
            this.TestDateMode.Size = new System.Drawing.Size(51, 21);
            this.TestDateMode.TabIndex = 0;
            this.TestDateMode.SelectedIndexChanged += new System.EventHandler(this.OnTestDateSelectedChanged);
            // 
            // TestDateLabel
            // 
            this.TestDateLabel.AutoHeight = true;
            this.TestDateLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TestDateLabel.Location = new System.Drawing.Point(0, 238);
            this.TestDateLabel.Name = "TestDateLabel";
            this.TestDateLabel.Size = new System.Drawing.Size(284, 13);
            this.TestDateLabel.TabIndex = 107;
            this.TestDateLabel.Text = "Test Date:";
            // 
            // UserNameBox
            // 
            this.UserNameBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.UserNameBox.Location = new System.Drawing.Point(0, 217);
            this.UserNameBox.Name = "UserNameBox";
            this.UserNameBox.Size = new System.Drawing.Size(284, 21);
            this.UserNameBox.TabIndex = 106;
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoHeight = true;
            this.UserNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.UserNameLabel.Location = new System.Drawing.Point(0, 204);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(284, 13);
            this.UserNameLabel.TabIndex = 105;
            this.UserNameLabel.Text = "User Name:";
            // 
            // SiteBox
            // 
            this.SiteBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SiteBox.Location = new System.Drawing.Point(0, 183);
            this.SiteBox.Name = "SiteBox";
            this.SiteBox.Size = new System.Drawing.Size(284, 21);
            this.SiteBox.TabIndex = 104;
            // 
            // SiteNameLabel
            // 
            this.SiteNameLabel.AutoHeight = true;
            this.SiteNameLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SiteNameLabel.Location = new System.Drawing.Point(0, 170);
            this.SiteNameLabel.Name = "SiteNameLabel";
            this.SiteNameLabel.Size = new System.Drawing.Size(284, 13);
            this.SiteNameLabel.TabIndex = 103;
            this.SiteNameLabel.Text = "Site Name:";
            // 
            // SystemFileBox
            // 
            this.SystemFileBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SystemFileBox.Location = new System.Drawing.Point(0, 149);
            this.SystemFileBox.Name = "SystemFileBox";
            this.SystemFileBox.Size = new System.Drawing.Size(284, 21);
            this.SystemFileBox.TabIndex = 102;
            // 
            // SystemFileLabel
            // 
            this.SystemFileLabel.AutoHeight = true;
            this.SystemFileLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SystemFileLabel.Location = new System.Drawing.Point(0, 136);
            this.SystemFileLabel.Name = "SystemFileLabel";
            this.SystemFileLabel.Size = new System.Drawing.Size(284, 13);
            this.SystemFileLabel.TabIndex = 101;
            this.SystemFileLabel.Text = "System File:";
            // 
            // SerialNumberBox
            // 
            this.SerialNumberBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SerialNumberBox.Location = new System.Drawing.Point(0, 115);
            this.SerialNumberBox.Name = "SerialNumberBox";
            this.SerialNumberBox.Size = new System.Drawing.Size(284, 21);
            this.SerialNumberBox.TabIndex = 100;
            // 
            // SerialNumberLabel
            // 
            this.SerialNumberLabel.AutoHeight = true;
            this.SerialNumberLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SerialNumberLabel.Location = new System.Drawing.Point(0, 102);
            this.SerialNumberLabel.Name = "SerialNumberLabel";
            this.SerialNumberLabel.Size = new System.Drawing.Size(284, 13);
            this.SerialNumberLabel.TabIndex = 99;
            this.SerialNumberLabel.Text = "Device Serial Number:";
            // 
            // DeviceTypeBox
            // 
            this.DeviceTypeBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.DeviceTypeBox.Items.AddRange(new object[] {
            "AT1800",
            "CM2000"});
            this.DeviceTypeBox.Location = new System.Drawing.Point(0, 81);
            this.DeviceTypeBox.Name = "DeviceTypeBox";
            this.DeviceTypeBox.Size = new System.Drawing.Size(284, 21);
            this.DeviceTypeBox.TabIndex = 98;
            // 
            // DeviceTypeLabel
            // 
            this.DeviceTypeLabel.AutoHeight = true;
            this.DeviceTypeLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DeviceTypeLabel.Location = new System.Drawing.Point(0, 68);
            this.DeviceTypeLabel.Name = "DeviceTypeLabel";
            this.DeviceTypeLabel.Size = new System.Drawing.Size(284, 13);
            this.DeviceTypeLabel.TabIndex = 97;
            this.DeviceTypeLabel.Text = "DeviceType";
            // 
            // LocationBox
            // 
            this.LocationBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.LocationBox.Location = new System.Drawing.Point(0, 47);
            this.LocationBox.Name = "LocationBox";
            this.LocationBox.Size = new System.Drawing.Size(284, 21);
            this.LocationBox.TabIndex = 96;
            // 
            // LocationLabel
            // 
            this.LocationLabel.AutoHeight = true;
            this.LocationLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.LocationLabel.Location = new System.Drawing.Point(0, 34);
            this.LocationLabel.Name = "LocationLabel";
            this.LocationLabel.Size = new System.Drawing.Size(284, 13);
            this.LocationLabel.TabIndex = 95;
            this.LocationLabel.Text = "Location:";
            // 
            // WorkOrderBox
            // 
            this.WorkOrderBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.WorkOrderBox.Location = new System.Drawing.Point(0, 13);
            this.WorkOrderBox.Name = "WorkOrderBox";
            this.WorkOrderBox.Size = new System.Drawing.Size(284, 21);
            this.WorkOrderBox.TabIndex = 94;
            // 
            // WorkOrderLabel
            // 
            this.WorkOrderLabel.AutoHeight = true;
            this.WorkOrderLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.WorkOrderLabel.Location = new System.Drawing.Point(0, 0);
            this.WorkOrderLabel.Name = "WorkOrderLabel";
            this.WorkOrderLabel.Size = new System.Drawing.Size(284, 13);
            this.WorkOrderLabel.TabIndex = 93;
            this.WorkOrderLabel.Text = "Work Order:";
            // 
            // TestResultOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TestResultOption);
            this.Name = "TestResultOptions";
            this.Size = new System.Drawing.Size(284, 325);
            this.TestResultOption.Body.ResumeLayout(false);
            this.TestResultOption.ResumeLayout(false);
            this.DatePane.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// These fields are assigned only in InitializeComponent, so they are usable only after the
        /// constructor has run it.
        /// </summary>
        private OptionsGroup TestResultOption;
        private ComboBox LocationBox;
        private WrappedLabel LocationLabel;
        private ComboBox WorkOrderBox;
        private WrappedLabel WorkOrderLabel;
        private ComboBox DeviceTypeBox;
        private WrappedLabel DeviceTypeLabel;
        private ComboBox SerialNumberBox;
        private WrappedLabel SerialNumberLabel;
        private ComboBox UserNameBox;
        private WrappedLabel UserNameLabel;
        private ComboBox SiteBox;
        private WrappedLabel SiteNameLabel;
        private ComboBox SystemFileBox;
        private WrappedLabel SystemFileLabel;
        private Panel DatePane;
        private DateTimePicker TestDateValue;
        private ComboBox TestDateMode;
        private WrappedLabel TestDateLabel;
    }
}
