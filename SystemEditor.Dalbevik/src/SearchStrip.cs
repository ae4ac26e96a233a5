/*
 * A Windows Forms side panel that collects search criteria for one of three record kinds and
 * drives a search button that toggles between starting and stopping. The combo box decides which
 * of three option panels is shown inside the embedded pane. Options builds the matching query
 * object from that panel plus the shared upload-time and case-sensitivity controls. The owner
 * listens for Starting and Stopping and calls StopSearch to reset the button. CalculateLayout
 * refits the body on create, on resize, when the options pane changes size and when the progress
 * bar is shown or hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RalroRo.Dalbevik;
using RalroRo.Dalbevik.SearchOptions;
using SystemEditor.Controls;

namespace SystemEditor.Dalbevik {
    public class SearchStrip : UserControl {
        /// <summary>
        /// Per-kind option panels, created hidden in InitializeOptions; OnSearchForChanged makes at
        /// most one of them visible.
        /// </summary>
        private SystemFileOptions _SysFileOption;
        private FirmwareOptions _FirmwareOption;
        private TestResultOptions _TestResultOption;


        private EditorTransaction _Server;
        public EditorTransaction Server {
            get { return _Server; }
            set { _Server = value; }
        }

        /// <summary>
        /// Raised from SearchButton_Click, which also handles Return, depending on the button
        /// caption at the time of the click.
        /// </summary>
        public event EventHandler Starting;
        public event EventHandler Stopping;

        public SearchStrip() {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            InitializeOptions();
        }

        /// <summary>
        /// Must run after InitializeComponent, because EmbededPane must exist to be the panels'
        /// parent. Setting SelectedIndex last fires OnSearchForChanged, which reads all three
        /// panels and so needs them built first.
        /// </summary>
        private void InitializeOptions() {
            _SysFileOption = new SystemFileOptions();
            _FirmwareOption = new FirmwareOptions();
            _TestResultOption = new TestResultOptions();

            _SysFileOption.Visible = false;
            _FirmwareOption.Visible = false;

            _TestResultOption.Visible = false;

            _SysFileOption.Parent = (Control)EmbededPane;
            _FirmwareOption.Parent = (Control)EmbededPane;

            _TestResultOption.Parent = (Control)EmbededPane;

            _SysFileOption.Dock = DockStyle.Top;
            _FirmwareOption.Dock = DockStyle.Top;

            _TestResultOption.Dock = DockStyle.Top;

            SearchComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Sizes the body once the control is created, so it fits before any resize happens.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            CalculateLayout();
        }

        /// <summary>
        /// The switch follows the combo item order: 0 system files, 1 firmware, 2 test results. Any
        /// other index, including -1 for no selection, returns null. Every kind carries the same
        /// upload-time filter and case flag, encoded as "1" or "0".
        /// </summary>
        public object Options {
            get {
                int index = SearchComboBox.SelectedIndex;
                switch (index) {
                    case 0: //System File
                        SystemFile systemFile = new SystemFile();
                        systemFile.FileName = _SysFileOption.FileName;
                        systemFile.UserId = _SysFileOption.UserName;
                        systemFile.Comment = _SysFileOption.Comment;

                        systemFile.UploadTime = UploadTimeOption;
                        systemFile.CaseSensitive = (CaseSensitiveValue.Checked ? "1" : "0");
                        return systemFile;
                    case 1: //Firmware
                        Firmware firmware = new Firmware();
                        firmware.Type = _FirmwareOption.Type;
                        firmware.Version = _FirmwareOption.Version;
                        
                        firmware.UploadTime = UploadTimeOption;
                        firmware.CaseSensitive = (CaseSensitiveValue.Checked ? "1" : "0");
                        return firmware;
                    case 2: //Test Result
                        // The test-result panel builds its own object; the other two kinds are
                        // filled field by field here.
                        TestResult testResult = _TestResultOption.GetOptions();

                        testResult.UploadTime = UploadTimeOption;
                        testResult.CaseSensitive = (CaseSensitiveValue.Checked ? "1" : "0");
                        return testResult;
                    
                }
                return null;
            }
        }

        /// <summary>
        /// Builds the upload-time filter from the radio choice. Before yields "&lt;" plus the
        /// picker date as yyyyMMdd, and After yields "&gt;=" plus that date. With neither checked
        /// ("Don't care"), the result is an empty string.
        /// </summary>
        private string UploadTimeOption {
            get {
                if (TimeBeforeRadio.Checked) {
                    string beforeParameter = "<";
                    return beforeParameter + BeforeTime.Value.ToString("yyyyMMdd");
                }
                if (TimeAfterRadio.Checked) {
                    string afterParameter = ">=";
                    return afterParameter + AfterTime.Value.ToString("yyyyMMdd");
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The caption is the toggle state. While it equals the search resource text, a click
        /// switches it to the stop text, shows the progress pane, relays out and raises Starting.
        /// Any other caption raises Stopping only; the button stays in stop mode until StopSearch
        /// runs.
        /// </summary>
        private void SearchButton_Click(object sender, EventArgs e) {
            if (SearchButton.Text == Properties.Resources.SearchButtonText) {
                SearchButton.Text = Properties.Resources.StopButtonText;
                ProgressPane.Visible = true;
                CalculateLayout();

                if (Starting != null) Starting(this, EventArgs.Empty);
            } else {
                if (Stopping != null) Stopping(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Restores search mode: caption, hidden progress bar and a layout without the progress
        /// height.
        /// </summary>
        public void StopSearch() {
            SearchButton.Text = Properties.Resources.SearchButtonText;
            ProgressPane.Visible = false;
            CalculateLayout();
        }

        /// <summary>
        /// Auto layout is suspended so the three visibility changes settle in one pass. All panels
        /// are hidden first, so an index outside 0 to 2 leaves none shown.
        /// </summary>
        private void OnSearchForChanged(object sender, EventArgs e) {
            EmbededPane.SunpendAutoLayout();

            _SysFileOption.Visible = false;
            _FirmwareOption.Visible = false;
            _TestResultOption.Visible = false;

            switch (SearchComboBox.SelectedIndex) {
                case 0:	// System files
                    _SysFileOption.Visible = true;
                    break;
                case 1:	// Firmware
                    _FirmwareOption.Visible = true;
                    break;
                case 2:	// Test Results
                    _TestResultOption.Visible = true;
                    break;
            }

            EmbededPane.ResumeAutoLayout();
        }

        private void OnEmbeddedSizeChanged(object sender, EventArgs e) {
            CalculateLayout();
        }

        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            CalculateLayout();
        }

        /// <summary>
        /// With the designer sizes: options 316, progress hidden 0, buttons 34, padding 8 on each
        /// side gives a search height of 50. The required height is 316+50+2 = 368. With height 500
        /// and the header bottom at 28, the cap is 452, so the body is 368 and the scrolling pane
        /// 318. A shorter control caps the body and shrinks the scrolling pane, whose AutoScroll
        /// then scrolls the options.
        /// </summary>
        private void CalculateLayout() {
            int optionsHeight = OptionsPane.Height;
            int progressHeight = ProgressPane.Visible ? ProgressPane.Height : 0;
            int searchkHeight = ButtonPane.Height + progressHeight + BodyPane.Padding.Vertical;
            int reqHeight = optionsHeight + searchkHeight + 2;// +2 for border

            int maxHeight = Height - HeaderPane.Bottom - 20;

            BodyPane.Height = Math.Min(reqHeight, maxHeight);
            ScrollingPane.Height = BodyPane.Height - searchkHeight;
        }

        

        private void CloseButton_Clicked(object sender, EventArgs e) {
            Hide();
        }

        /// <summary>
        /// Draws the etched border around the whole control, then lets the base paint run.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            Rectangle borderRect = new Rectangle(0, 0, Width, Height);
            ControlPaint.DrawBorder3D(e.Graphics, borderRect,
                Border3DStyle.Etched, Border3DSide.Left | Border3DSide.Top | Border3DSide.Right | Border3DSide.Bottom);

            base.OnPaint(e);
        }

        /// <summary>
        /// Return triggers the same start/stop toggle as clicking the button.
        /// </summary>
        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
            base.OnPreviewKeyDown(e);

            if (e.KeyCode == Keys.Return) {
                SearchButton_Click(this, e);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tree: header with title and close button, then a body whose scrolling pane
        /// stacks the top-docked options pane, progress pane and button pane.
        /// </summary>
        private void InitializeComponent() {
            this.ScrollingPane = new System.Windows.Forms.Panel();
            this.OptionsPane = new SystemEditor.Dalbevik.AutoSizedPanel();
            this.AdvancedPane = new SystemEditor.Dalbevik.OptionsGroup();
            this.CaseSensitiveValue = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.UploadTimePane = new SystemEditor.Dalbevik.OptionsGroup();
            this.BeforeTime = new System.Windows.Forms.DateTimePicker();
            this.AfterTime = new System.Windows.Forms.DateTimePicker();
            this.TimeDontCareRadio = new System.Windows.Forms.RadioButton();
            this.TimeAfterRadio = new System.Windows.Forms.RadioButton();
            this.TimeBeforeRadio = new System.Windows.Forms.RadioButton();
            this.EmbededPane = new SystemEditor.Dalbevik.AutoSizedPanel();
            this.SearchComboBox = new System.Windows.Forms.ComboBox();
            this.SearchForLabel = new SystemEditor.Dalbevik.WrappedLabel();
            this.ProgressPane = new System.Windows.Forms.Panel();
            this.MarqueeProgress = new SystemEditor.Controls.MarqueeProgressBar();
            this.ButtonPane = new System.Windows.Forms.Panel();
            this.SearchButton = new System.Windows.Forms.Button();
            this.BodyPane = new System.Windows.Forms.Panel();
            this.HeaderPane = new SystemEditor.Controls.FramePanel();
            this.CloseButton = new SystemEditor.Controls.ImageButton();
            this.SearchTitle = new System.Windows.Forms.Label();
            this.Body = new SystemEditor.Dalbevik.BodyPanel();
            this.ScrollingPane.SuspendLayout();
            this.OptionsPane.SuspendLayout();
            this.AdvancedPane.Body.SuspendLayout();
            this.AdvancedPane.SuspendLayout();
            this.UploadTimePane.Body.SuspendLayout();
            this.UploadTimePane.SuspendLayout();
            this.ProgressPane.SuspendLayout();
            this.ButtonPane.SuspendLayout();
            this.BodyPane.SuspendLayout();
            this.HeaderPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScrollingPane
            // 
            this.ScrollingPane.AutoScroll = true;
            this.ScrollingPane.Controls.Add(this.OptionsPane);
            this.ScrollingPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.ScrollingPane.Location = new System.Drawing.Point(8, 8);
            this.ScrollingPane.Name = "ScrollingPane";
            this.ScrollingPane.Size = new System.Drawing.Size(162, 364);
            this.ScrollingPane.TabIndex = 71;
            // 
            // OptionsPane
            // 
            this.OptionsPane.Controls.Add(this.AdvancedPane);
            this.OptionsPane.Controls.Add(this.UploadTimePane);
            this.OptionsPane.Controls.Add(this.EmbededPane);
            this.OptionsPane.Controls.Add(this.SearchComboBox);
            this.OptionsPane.Controls.Add(this.SearchForLabel);
            this.OptionsPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.OptionsPane.Location = new System.Drawing.Point(0, 0);
            this.OptionsPane.Name = "OptionsPane";
            this.OptionsPane.Size = new System.Drawing.Size(162, 316);
            this.OptionsPane.TabIndex = 0;
            this.OptionsPane.Resize += new System.EventHandler(this.OnEmbeddedSizeChanged);
            // 
            // AdvancedPane
            // 
            this.AdvancedPane.Body.Controls.Add(this.CaseSensitiveValue);
            this.AdvancedPane.Body.Controls.Add(this.checkBox2);
            this.AdvancedPane.Body.Dock = System.Windows.Forms.DockStyle.Top;
            this.AdvancedPane.Body.Location = new System.Drawing.Point(0, 15);
            this.AdvancedPane.Body.Name = "Body";
            this.AdvancedPane.Body.Size = new System.Drawing.Size(162, 39);
            this.AdvancedPane.Body.TabIndex = 1;
            this.AdvancedPane.Caption = "More advanced options";
            this.AdvancedPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.AdvancedPane.Expanded = true;
            this.AdvancedPane.Location = new System.Drawing.Point(0, 146);
            this.AdvancedPane.Name = "AdvancedPane";
            this.AdvancedPane.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.AdvancedPane.Size = new System.Drawing.Size(162, 56);
            this.AdvancedPane.TabIndex = 4;
            // 
            // CaseSensitiveValue
            // 
            this.CaseSensitiveValue.Location = new System.Drawing.Point(1, 2);
            this.CaseSensitiveValue.Name = "CaseSensitiveValue";
            this.CaseSensitiveValue.Size = new System.Drawing.Size(157, 17);
            this.CaseSensitiveValue.TabIndex = 42;
            this.CaseSensitiveValue.Text = "Matched exactly";
            this.CaseSensitiveValue.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Enabled = false;
            this.checkBox2.Location = new System.Drawing.Point(1, 20);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(160, 17);
            this.checkBox2.TabIndex = 41;
            this.checkBox2.Text = "Show result in single page";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // UploadTimePane
            // 
            this.UploadTimePane.Body.Controls.Add(this.BeforeTime);
            this.UploadTimePane.Body.Controls.Add(this.AfterTime);
            this.UploadTimePane.Body.Controls.Add(this.TimeDontCareRadio);
            this.UploadTimePane.Body.Controls.Add(this.TimeAfterRadio);
            this.UploadTimePane.Body.Controls.Add(this.TimeBeforeRadio);
            this.UploadTimePane.Body.Dock = System.Windows.Forms.DockStyle.Top;
            this.UploadTimePane.Body.Location = new System.Drawing.Point(0, 15);
            this.UploadTimePane.Body.Name = "Body";
            this.UploadTimePane.Body.Size = new System.Drawing.Size(162, 63);
            this.UploadTimePane.Body.TabIndex = 1;
            this.UploadTimePane.Caption = "When was it uploaded?";
            this.UploadTimePane.Dock = System.Windows.Forms.DockStyle.Top;
            this.UploadTimePane.Expanded = true;
            this.UploadTimePane.Location = new System.Drawing.Point(0, 66);
            this.UploadTimePane.Name = "UploadTimePane";
            this.UploadTimePane.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.UploadTimePane.Size = new System.Drawing.Size(162, 80);
            this.UploadTimePane.TabIndex = 3;
            // 
            // BeforeTime
            // 
            this.BeforeTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.BeforeTime.Location = new System.Drawing.Point(55, 19);
            this.BeforeTime.Name = "BeforeTime";
            this.BeforeTime.Size = new System.Drawing.Size(81, 21);
            this.BeforeTime.TabIndex = 54;
            // 
            // AfterTime
            // 
            this.AfterTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.AfterTime.Location = new System.Drawing.Point(55, 42);
            this.AfterTime.Name = "AfterTime";
            this.AfterTime.Size = new System.Drawing.Size(81, 21);
            this.AfterTime.TabIndex = 53;
            // 
            // TimeDontCareRadio
            // 
            this.TimeDontCareRadio.AutoSize = true;
            this.TimeDontCareRadio.Checked = true;
            this.TimeDontCareRadio.Location = new System.Drawing.Point(2, 1);
            this.TimeDontCareRadio.Name = "TimeDontCareRadio";
            this.TimeDontCareRadio.Size = new System.Drawing.Size(74, 17);
            this.TimeDontCareRadio.TabIndex = 46;
            this.TimeDontCareRadio.TabStop = true;
            this.TimeDontCareRadio.Text = "Don't care";
            this.TimeDontCareRadio.UseVisualStyleBackColor = true;
            // 
            // TimeAfterRadio
            // 
            this.TimeAfterRadio.AutoSize = true;
            this.TimeAfterRadio.Location = new System.Drawing.Point(2, 42);
            this.TimeAfterRadio.Name = "TimeAfterRadio";
            this.TimeAfterRadio.Size = new System.Drawing.Size(50, 17);
            this.TimeAfterRadio.TabIndex = 49;
            this.TimeAfterRadio.Text = "After";
            this.TimeAfterRadio.UseVisualStyleBackColor = true;
            // 
            // TimeBeforeRadio
            // 
            this.TimeBeforeRadio.AutoSize = true;
            this.TimeBeforeRadio.Location = new System.Drawing.Point(2, 21);
            this.TimeBeforeRadio.Name = "TimeBeforeRadio";
            this.TimeBeforeRadio.Size = new System.Drawing.Size(57, 17);
            this.TimeBeforeRadio.TabIndex = 49;
            this.TimeBeforeRadio.Text = "Before";
            this.TimeBeforeRadio.UseVisualStyleBackColor = true;
            // 
            // EmbededPane
            // 
            this.EmbededPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.EmbededPane.Location = new System.Drawing.Point(0, 34);
            this.EmbededPane.Name = "EmbededPane";
            this.EmbededPane.Padding = new System.Windows.Forms.Padding(0, 20, 0, 0);
            this.EmbededPane.Size = new System.Drawing.Size(162, 32);
            this.EmbededPane.TabIndex = 2;
            // 
            // SearchComboBox
            // 
            this.SearchComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.SearchComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SearchComboBox.FormattingEnabled = true;
            this.SearchComboBox.Items.AddRange(new object[] {
            "System Files",
            "Firmware",
            "Test Results"});
            this.SearchComboBox.Location = new System.Drawing.Point(0, 13);
            this.SearchComboBox.Name = "SearchComboBox";
            this.SearchComboBox.Size = new System.Drawing.Size(162, 21);
            this.SearchComboBox.TabIndex = 1;
            this.SearchComboBox.SelectedIndexChanged += new System.EventHandler(this.OnSearchForChanged);
            // 
            // SearchForLabel
            // 
            this.SearchForLabel.AutoHeight = true;
            this.SearchForLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SearchForLabel.Location = new System.Drawing.Point(0, 0);
            this.SearchForLabel.Name = "SearchForLabel";
            this.SearchForLabel.Size = new System.Drawing.Size(162, 13);
            this.SearchForLabel.TabIndex = 0;
            this.SearchForLabel.Text = "Search For:";
            // 
            // ProgressPane
            // 
            this.ProgressPane.Controls.Add(this.MarqueeProgress);
            this.ProgressPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.ProgressPane.Location = new System.Drawing.Point(8, 372);
            this.ProgressPane.Name = "ProgressPane";
            this.ProgressPane.Size = new System.Drawing.Size(162, 27);
            this.ProgressPane.TabIndex = 72;
            this.ProgressPane.Visible = false;
            // 
            // MarqueeProgress
            // 
            this.MarqueeProgress.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.MarqueeProgress.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.MarqueeProgress.Location = new System.Drawing.Point(0, 12);
            this.MarqueeProgress.MarqueeAnimationSpeed = 50;
            this.MarqueeProgress.Name = "MarqueeProgress";
            this.MarqueeProgress.Size = new System.Drawing.Size(162, 15);
            this.MarqueeProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.MarqueeProgress.TabIndex = 2;
            // 
            // ButtonPane
            // 
            this.ButtonPane.Controls.Add(this.SearchButton);
            this.ButtonPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.ButtonPane.Location = new System.Drawing.Point(8, 399);
            this.ButtonPane.Name = "ButtonPane";
            this.ButtonPane.Size = new System.Drawing.Size(162, 34);
            this.ButtonPane.TabIndex = 73;
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchButton.BackColor = System.Drawing.SystemColors.Control;
            this.SearchButton.Location = new System.Drawing.Point(87, 6);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(75, 23);
            this.SearchButton.TabIndex = 6;
            this.SearchButton.Text = "Sea&rch";
            this.SearchButton.UseVisualStyleBackColor = false;
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // BodyPane
            // 
            this.BodyPane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BodyPane.BackColor = System.Drawing.SystemColors.Window;
            this.BodyPane.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BodyPane.Controls.Add(this.ButtonPane);
            this.BodyPane.Controls.Add(this.ProgressPane);
            this.BodyPane.Controls.Add(this.ScrollingPane);
            this.BodyPane.Location = new System.Drawing.Point(10, 36);
            this.BodyPane.Name = "BodyPane";
            this.BodyPane.Padding = new System.Windows.Forms.Padding(8);
            this.BodyPane.Size = new System.Drawing.Size(180, 446);
            this.BodyPane.TabIndex = 45;
            // 
            // HeaderPane
            // 
            this.HeaderPane.BackColor = System.Drawing.SystemColors.Control;
            this.HeaderPane.Border3DSide = System.Windows.Forms.Border3DSide.Bottom;
            this.HeaderPane.Border3DStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.HeaderPane.Controls.Add(this.CloseButton);
            this.HeaderPane.Controls.Add(this.SearchTitle);
            this.HeaderPane.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPane.Location = new System.Drawing.Point(2, 2);
            this.HeaderPane.Name = "HeaderPane";
            this.HeaderPane.Size = new System.Drawing.Size(196, 26);
            this.HeaderPane.TabIndex = 44;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Image = global::SystemEditor.Dalbevik.Properties.Resources.ImageClose;
            this.CloseButton.Location = new System.Drawing.Point(177, 3);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(18, 18);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "imageButton1";
            this.CloseButton.TransparentColor = System.Drawing.Color.Magenta;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Clicked);
            // 
            // SearchTitle
            // 
            this.SearchTitle.Location = new System.Drawing.Point(3, 4);
            this.SearchTitle.Name = "SearchTitle";
            this.SearchTitle.Size = new System.Drawing.Size(110, 15);
            this.SearchTitle.TabIndex = 0;
            this.SearchTitle.Text = "Search Companion";
            this.SearchTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Body
            // 
            this.Body.Dock = System.Windows.Forms.DockStyle.Top;
            this.Body.Location = new System.Drawing.Point(0, 13);
            this.Body.Name = "Body";
            this.Body.Size = new System.Drawing.Size(162, 116);
            this.Body.TabIndex = 1;
            // 
            // SearchStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(110)))), ((int)(((byte)(165)))));
            this.Controls.Add(this.BodyPane);
            this.Controls.Add(this.HeaderPane);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "SearchStrip";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(200, 500);
            this.ScrollingPane.ResumeLayout(false);
            this.OptionsPane.ResumeLayout(false);
            this.AdvancedPane.Body.ResumeLayout(false);
            this.AdvancedPane.ResumeLayout(false);
            this.UploadTimePane.Body.ResumeLayout(false);
            this.UploadTimePane.Body.PerformLayout();
            this.UploadTimePane.ResumeLayout(false);
            this.ProgressPane.ResumeLayout(false);
            this.ButtonPane.ResumeLayout(false);
            this.BodyPane.ResumeLayout(false);
            this.HeaderPane.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Label SearchTitle;
        private FramePanel HeaderPane;
        private ImageButton CloseButton;
        private Panel ScrollingPane;
        private AutoSizedPanel OptionsPane;
        private OptionsGroup AdvancedPane;
        private CheckBox CaseSensitiveValue;
        private CheckBox checkBox2;
        private AutoSizedPanel EmbededPane;
        private ComboBox SearchComboBox;
        private WrappedLabel SearchForLabel;
        private Panel ProgressPane;
        private MarqueeProgressBar MarqueeProgress;
        private Panel ButtonPane;
        private Button SearchButton;
        private IContainer components;
        private Panel BodyPane;
        private OptionsGroup UploadTimePane;
        private RadioButton TimeDontCareRadio;
        private RadioButton TimeBeforeRadio;
        private BodyPanel Body;
        private DateTimePicker AfterTime;
        private RadioButton TimeAfterRadio;
        private DateTimePicker BeforeTime;
    }
}
