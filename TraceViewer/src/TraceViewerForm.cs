/*
 * Shows one trace in a window: a main panel drawn by a display business-logic object, plus up to
 * four docking side panels (settings, markers, measures, information), each bound to a properties
 * object that the same business logic supplies. The private constructor creates the print-preview
 * host, and the public one builds the controls and then wires the business logic in
 * InitializeLayout. View menu items toggle the side panels, and closing a panel clears its menu
 * check. Print, preview, print setup and copy are passed to the business logic, which calls back
 * ConfigurePrinterSettings when it needs the printer dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using QuareLix;
using ModesBLL;
using AvSettings;

namespace TraceViewer
{
	public class TraceViewerForm : QuareLix.UserForm
	{
        /// <summary>
        /// Supplied by the host application to show its About box; the form passes itself as the
        /// parent.
        /// </summary>
        public delegate void ShowAboutHandler(Form parent);

        private ShowAboutHandler mAboutHandler;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Created in InitializeLayout and released in Dispose; every menu handler dereferences it,
		/// so it must not be used before InitializeLayout has run.
		/// </summary>
		private ITraceDisplayBLL mBll;

		private BaseControl panel1;
		private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private QuareLix.Docking.DockingPanel dockingPanel1;
        private QuareLix.Docking.DockingPanel dockingPanel2;
        private QuareLix.Docking.DockingPanel dockingPanel3;
        private QuareLix.Docking.DockingPanel dockingPanel4;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem4;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItemFileExportCSV;
        private System.Windows.Forms.MenuItem menuItemFileClose;
        private System.Windows.Forms.MenuItem menuItemEditCopy;
        private System.Windows.Forms.MenuItem menuItemViewSettings;
        private System.Windows.Forms.MenuItem menuItemViewMarkers;
        private System.Windows.Forms.MenuItem menuItemViewMeasures;
        private IBaseSettings mSettings;

        private MenuItem menuItem3;
        private MenuItem menuItemPrint;
        private MenuItem menuItem5;
        private AutomaticPropertyPanel automaticPropertyPanel1;
        private AutomaticPropertyPanel automaticPropertyPanel2;
        private AutomaticPropertyPanel automaticPropertyPanel3;
        /// <summary>
        /// The trace passed to the public constructor; it supplies the window title, the settings
        /// and the CSV export.
        /// </summary>
        private AT2000Trace mTrace;

        private AutomaticPropertyPanel automaticPropertyPanel4;
        private MenuItem menuItemViewInformations;
        private MenuItem menuItemPrintPreview;
        private MenuItem menuItem2;
        private MenuItem menuItemColors;
        private MenuItem menuItemUnits;
        private MenuItem menuItem6;
        private MenuItem menuItemAbout;
        private MenuItem menuItemPrintSetup;
        /// <summary>
        /// Its PrintHandler points at menuItemPrint_Click, so printing from the preview window goes
        /// through the same mBll.Print path as the File menu.
        /// </summary>
        private FormPrintPreviewHostHandler mPreviewHostManager;

		/// <summary>
		/// Reachable only through the this() chain, so the preview host already exists when
		/// InitializeComponent runs.
		/// </summary>
		private TraceViewerForm()
		{
            this.mPreviewHostManager = new FormPrintPreviewHostHandler(this);
            this.mPreviewHostManager.PrintHandler = new System.EventHandler(this.menuItemPrint_Click);
        }

        public TraceViewerForm(AT2000Trace trace) : this()
		{
			// Must come before InitializeLayout, which reads panel1.ClientRectangle and shows or
			// hides the docking panels created here.
			InitializeComponent();

			InitializeLayout(trace, trace.settings);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TraceViewerForm));
            this.panel1 = new QuareLix.BaseControl();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dockingPanel1 = new QuareLix.Docking.DockingPanel();
            this.automaticPropertyPanel1 = new QuareLix.AutomaticPropertyPanel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.dockingPanel3 = new QuareLix.Docking.DockingPanel();
            this.automaticPropertyPanel3 = new QuareLix.AutomaticPropertyPanel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dockingPanel4 = new QuareLix.Docking.DockingPanel();
            this.automaticPropertyPanel4 = new QuareLix.AutomaticPropertyPanel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.dockingPanel2 = new QuareLix.Docking.DockingPanel();
            this.automaticPropertyPanel2 = new QuareLix.AutomaticPropertyPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemFileExportCSV = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemPrint = new System.Windows.Forms.MenuItem();
            this.menuItemPrintSetup = new System.Windows.Forms.MenuItem();
            this.menuItemPrintPreview = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItemFileClose = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemEditCopy = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItemViewSettings = new System.Windows.Forms.MenuItem();
            this.menuItemViewMarkers = new System.Windows.Forms.MenuItem();
            this.menuItemViewMeasures = new System.Windows.Forms.MenuItem();
            this.menuItemViewInformations = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemColors = new System.Windows.Forms.MenuItem();
            this.menuItemUnits = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuItemAbout = new System.Windows.Forms.MenuItem();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.dockingPanel1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.dockingPanel3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.dockingPanel4.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.dockingPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(517, 558);
            this.panel1.TabIndex = 0;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(517, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 558);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControl1.Location = new System.Drawing.Point(520, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(200, 558);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dockingPanel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(192, 532);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Docking Panel";
            // 
            // dockingPanel1
            // 
            this.dockingPanel1.Controls.Add(this.automaticPropertyPanel1);
            this.dockingPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingPanel1.DragMarkerColor = System.Drawing.Color.DarkGray;
            this.dockingPanel1.DragMinimalMove = 10;
            this.dockingPanel1.Location = new System.Drawing.Point(0, 0);
            this.dockingPanel1.Name = "dockingPanel1";
            this.dockingPanel1.ParentForm = this;
            this.dockingPanel1.Size = new System.Drawing.Size(192, 532);
            this.dockingPanel1.TabIndex = 0;
            this.dockingPanel1.Closed += new System.EventHandler(this.dockingPanel1_Closed);
            // 
            // automaticPropertyPanel1
            // 
            this.automaticPropertyPanel1.AutoScroll = true;
            this.automaticPropertyPanel1.AutoScrollMinSize = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticPropertyPanel1.Location = new System.Drawing.Point(0, 22);
            this.automaticPropertyPanel1.Name = "automaticPropertyPanel1";
            this.automaticPropertyPanel1.RefreshOnGlobalUnitsChange = true;
            this.automaticPropertyPanel1.SelectedObject = null;
            this.automaticPropertyPanel1.Size = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel1.TabIndex = 1;
            this.automaticPropertyPanel1.Text = "automaticPropertyPanel1";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.dockingPanel3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(192, 532);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Docking Panel";
            // 
            // dockingPanel3
            // 
            this.dockingPanel3.Controls.Add(this.automaticPropertyPanel3);
            this.dockingPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingPanel3.DragMarkerColor = System.Drawing.Color.DarkGray;
            this.dockingPanel3.DragMinimalMove = 10;
            this.dockingPanel3.Location = new System.Drawing.Point(0, 0);
            this.dockingPanel3.Name = "dockingPanel3";
            this.dockingPanel3.ParentForm = this;
            this.dockingPanel3.Size = new System.Drawing.Size(192, 532);
            this.dockingPanel3.TabIndex = 0;
            this.dockingPanel3.Closed += new System.EventHandler(this.dockingPanel3_Closed);
            // 
            // automaticPropertyPanel3
            // 
            this.automaticPropertyPanel3.AutoScroll = true;
            this.automaticPropertyPanel3.AutoScrollMinSize = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticPropertyPanel3.Location = new System.Drawing.Point(0, 22);
            this.automaticPropertyPanel3.Name = "automaticPropertyPanel3";
            this.automaticPropertyPanel3.RefreshOnGlobalUnitsChange = true;
            this.automaticPropertyPanel3.SelectedObject = null;
            this.automaticPropertyPanel3.Size = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel3.TabIndex = 1;
            this.automaticPropertyPanel3.Text = "automaticPropertyPanel1";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dockingPanel4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(192, 532);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Docking Panel";
            // 
            // dockingPanel4
            // 
            this.dockingPanel4.Controls.Add(this.automaticPropertyPanel4);
            this.dockingPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingPanel4.DragMarkerColor = System.Drawing.Color.DarkGray;
            this.dockingPanel4.DragMinimalMove = 10;
            this.dockingPanel4.Location = new System.Drawing.Point(0, 0);
            this.dockingPanel4.Name = "dockingPanel4";
            this.dockingPanel4.ParentForm = this;
            this.dockingPanel4.Size = new System.Drawing.Size(192, 532);
            this.dockingPanel4.TabIndex = 0;
            this.dockingPanel4.Closed += new System.EventHandler(this.dockingPanel4_Closed);
            // 
            // automaticPropertyPanel4
            // 
            this.automaticPropertyPanel4.AutoScroll = true;
            this.automaticPropertyPanel4.AutoScrollMinSize = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticPropertyPanel4.Location = new System.Drawing.Point(0, 22);
            this.automaticPropertyPanel4.Name = "automaticPropertyPanel4";
            this.automaticPropertyPanel4.RefreshOnGlobalUnitsChange = true;
            this.automaticPropertyPanel4.SelectedObject = null;
            this.automaticPropertyPanel4.Size = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel4.TabIndex = 1;
            this.automaticPropertyPanel4.Text = "automaticPropertyPanel4";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.dockingPanel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(192, 532);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Docking Panel";
            // 
            // dockingPanel2
            // 
            this.dockingPanel2.Controls.Add(this.automaticPropertyPanel2);
            this.dockingPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingPanel2.DragMarkerColor = System.Drawing.Color.DarkGray;
            this.dockingPanel2.DragMinimalMove = 10;
            this.dockingPanel2.Location = new System.Drawing.Point(0, 0);
            this.dockingPanel2.Name = "dockingPanel2";
            this.dockingPanel2.ParentForm = this;
            this.dockingPanel2.Size = new System.Drawing.Size(192, 532);
            this.dockingPanel2.TabIndex = 0;
            this.dockingPanel2.Closed += new System.EventHandler(this.dockingPanel2_Closed);
            // 
            // automaticPropertyPanel2
            // 
            this.automaticPropertyPanel2.AutoScroll = true;
            this.automaticPropertyPanel2.AutoScrollMinSize = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.automaticPropertyPanel2.Location = new System.Drawing.Point(0, 22);
            this.automaticPropertyPanel2.Name = "automaticPropertyPanel2";
            this.automaticPropertyPanel2.RefreshOnGlobalUnitsChange = true;
            this.automaticPropertyPanel2.SelectedObject = null;
            this.automaticPropertyPanel2.Size = new System.Drawing.Size(192, 510);
            this.automaticPropertyPanel2.TabIndex = 1;
            this.automaticPropertyPanel2.Text = "automaticPropertyPanel1";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem8,
            this.menuItem4,
            this.menuItem2,
            this.menuItem6});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFileExportCSV,
            this.menuItem5,
            this.menuItemPrint,
            this.menuItemPrintSetup,
            this.menuItemPrintPreview,
            this.menuItem3,
            this.menuItemFileClose});
            this.menuItem1.Text = "&File";
            // 
            // menuItemFileExportCSV
            // 
            this.menuItemFileExportCSV.Index = 0;
            this.menuItemFileExportCSV.Text = "&Export to CSV...";
            this.menuItemFileExportCSV.Click += new System.EventHandler(this.menuItemFileExportCSV_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 1;
            this.menuItem5.Text = "-";
            // 
            // menuItemPrint
            // 
            this.menuItemPrint.Index = 2;
            this.menuItemPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.menuItemPrint.Text = "&Print";
            this.menuItemPrint.Click += new System.EventHandler(this.menuItemPrint_Click);
            // 
            // menuItemPrintSetup
            // 
            this.menuItemPrintSetup.Index = 3;
            this.menuItemPrintSetup.Text = "Prin&t setup...";
            this.menuItemPrintSetup.Click += new System.EventHandler(this.menuItemPrintSetup_Click);
            // 
            // menuItemPrintPreview
            // 
            this.menuItemPrintPreview.Index = 4;
            this.menuItemPrintPreview.Text = "Print previe&w...";
            this.menuItemPrintPreview.Click += new System.EventHandler(this.menuItemPrintPreview_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 5;
            this.menuItem3.Text = "-";
            // 
            // menuItemFileClose
            // 
            this.menuItemFileClose.Index = 6;
            this.menuItemFileClose.Shortcut = System.Windows.Forms.Shortcut.CtrlF4;
            this.menuItemFileClose.Text = "&Close";
            this.menuItemFileClose.Click += new System.EventHandler(this.menuItemFileClose_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 1;
            this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemEditCopy});
            this.menuItem8.Text = "&Edit";
            // 
            // menuItemEditCopy
            // 
            this.menuItemEditCopy.Index = 0;
            this.menuItemEditCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemEditCopy.Text = "&Copy to clipboard";
            this.menuItemEditCopy.Click += new System.EventHandler(this.menuItemEditCopy_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemViewSettings,
            this.menuItemViewMarkers,
            this.menuItemViewMeasures,
            this.menuItemViewInformations});
            this.menuItem4.Text = "&View";
            // 
            // menuItemViewSettings
            // 
            this.menuItemViewSettings.Checked = true;
            this.menuItemViewSettings.Index = 0;
            this.menuItemViewSettings.Text = "&Settings";
            this.menuItemViewSettings.Click += new System.EventHandler(this.menuItemViewSettings_Click);
            // 
            // menuItemViewMarkers
            // 
            this.menuItemViewMarkers.Checked = true;
            this.menuItemViewMarkers.Index = 1;
            this.menuItemViewMarkers.Text = "Mar&kers";
            this.menuItemViewMarkers.Click += new System.EventHandler(this.menuItemViewMarkers_Click);
            // 
            // menuItemViewMeasures
            // 
            this.menuItemViewMeasures.Checked = true;
            this.menuItemViewMeasures.Index = 2;
            this.menuItemViewMeasures.Text = "&Measures";
            this.menuItemViewMeasures.Click += new System.EventHandler(this.menuItemViewMeasures_Click);
            // 
            // menuItemViewInformations
            // 
            this.menuItemViewInformations.Checked = true;
            this.menuItemViewInformations.Index = 3;
            this.menuItemViewInformations.Text = "&Information";
            this.menuItemViewInformations.Click += new System.EventHandler(this.menuItemViewInformations_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemColors,
            this.menuItemUnits});
            this.menuItem2.Text = "&Options";
            // 
            // menuItemColors
            // 
            this.menuItemColors.Index = 0;
            this.menuItemColors.Text = "&Colors...";
            this.menuItemColors.Click += new System.EventHandler(this.menuItemColors_Click);
            // 
            // menuItemUnits
            // 
            this.menuItemUnits.Index = 1;
            this.menuItemUnits.Text = "&Units...";
            this.menuItemUnits.Click += new System.EventHandler(this.menuItemUnits_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 4;
            this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemAbout});
            this.menuItem6.Text = "&Help";
            // 
            // menuItemAbout
            // 
            this.menuItemAbout.Index = 0;
            this.menuItemAbout.Text = "&About...";
            this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
            // 
            // TraceViewerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(720, 558);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(320, 240);
            this.Name = "TraceViewerForm";
            this.Text = "TraceViewerForm";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.dockingPanel1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.dockingPanel3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.dockingPanel4.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.dockingPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        public ShowAboutHandler AboutHandler
        {
            get { return mAboutHandler; }
            set { mAboutHandler = value; }
        }

		
		/// <summary>
		/// Each side panel is shown only when its properties object exists and reports
		/// ShouldBeShown, and is hidden otherwise. The same test is repeated in
		/// AdjustViewMenuItemsState and in the View click handlers.
		/// </summary>
		private void InitializeLayout(AT2000Trace trace, IBaseSettings settings)
		{
            mTrace = trace;
			mSettings = settings;

			this.Text = Path.GetFileName(trace.FileName);

			// Sized from panel1's client area at this moment. With the designer sizes that is 720
			// (form) minus 3 (splitter) minus 200 (tab control) = 517 wide by 558 high.
			mBll = WindowslessControlFactory.CreateBLL(mSettings, this.panel1.ClientRectangle);
			mBll.HookToControl(panel1);
            // The business logic calls this back to obtain printer settings; see
            // ConfigurePrinterSettings.
            mBll.PrintConfigHandler = new PrinterConfigurationHandler(ConfigurePrinterSettings);

            if (mBll.GetTraceInformationBLL() != null && mBll.GetTraceInformationBLL().ShouldBeShown)
            {
                // Only the selected object is set for the information panel; unlike the other
                // three panels, no HookToControl call follows.
                automaticPropertyPanel4.SelectedObject = mBll.GetTraceInformationBLL();
                this.dockingPanel4.Text = "Information";
                this.dockingPanel4.Show();
            }
            else
            {
                this.dockingPanel4.Hide();
            }

			if (mBll.GetMarkerValueBLL() != null && mBll.GetMarkerValueBLL().ShouldBeShown)
			{
				// The marker values are listed flat, without category grouping.
				automaticPropertyPanel2.ShowCategories = false;
				automaticPropertyPanel2.SelectedObject = mBll.GetMarkerValueBLL();
				mBll.GetMarkerValueBLL().HookToControl(automaticPropertyPanel2);
				this.dockingPanel2.Text = "Markers";
				this.dockingPanel2.Show();
			}
			else
			{
				this.dockingPanel2.Hide();
			}

			if (mBll.GetMeasuresBLL() != null && mBll.GetMeasuresBLL().ShouldBeShown)
			{
				automaticPropertyPanel3.SelectedObject = mBll.GetMeasuresBLL();
				mBll.GetMeasuresBLL().HookToControl(automaticPropertyPanel3);
				this.dockingPanel3.Text = "Measures";
				this.dockingPanel3.Show();
			}
			else
			{
				this.dockingPanel3.Hide();
			}

			if (mBll.GetSettingsBLL() != null && mBll.GetSettingsBLL().ShouldBeShown)
			{
                automaticPropertyPanel1.SelectedObject = mBll.GetSettingsBLL();
				mBll.GetSettingsBLL().HookToControl(automaticPropertyPanel1);
				this.dockingPanel1.Text = "Settings";
				this.dockingPanel1.Show();
			}
			else
			{
				this.dockingPanel1.Hide();
			}

            // Print, preview and copy depend on ReportingAvailable, while print setup and CSV
            // export stay enabled regardless.
            this.menuItemPrint.Enabled = mBll.ReportingAvailable;
            this.menuItemPrintPreview.Enabled = mBll.ReportingAvailable;
            this.menuItemEditCopy.Enabled = mBll.ReportingAvailable;

            AdjustViewMenuItemsState();
		}

        /// <summary>
        /// Hides the View items whose panel cannot be shown. Their Checked flags stay as the
        /// designer set them (true), matching the visible panels. Because it is public, it can be
        /// run again if ShouldBeShown changes.
        /// </summary>
        public void AdjustViewMenuItemsState()
        {
            this.menuItemViewSettings.Visible = ((mBll.GetSettingsBLL() != null) && (mBll.GetSettingsBLL().ShouldBeShown));
            this.menuItemViewMarkers.Visible = ((mBll.GetMarkerValueBLL() != null) && (mBll.GetMarkerValueBLL().ShouldBeShown));
            this.menuItemViewMeasures.Visible = ((mBll.GetMeasuresBLL() != null) && (mBll.GetMeasuresBLL().ShouldBeShown));
            this.menuItemViewInformations.Visible = ((mBll.GetTraceInformationBLL() != null) && (mBll.GetTraceInformationBLL().ShouldBeShown));
        }

        private void menuItemFileClose_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the CSV into the chosen folder, named after the trace file with a .csv extension;
        /// for example, trace "run1.trc" and folder "D:\out" give "D:\out\run1.csv". Cancelling the
        /// dialog does nothing.
        /// </summary>
        private void menuItemFileExportCSV_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.ShowNewFolderButton = true;

            DialogResult retCode = fbd.ShowDialog();
            if (retCode == DialogResult.OK)
            {
                string outputDirectory = fbd.SelectedPath;
                string outputCSV = Path.Combine(outputDirectory, Path.GetFileNameWithoutExtension(mTrace.FileName) + ".csv");

                mTrace.ExportToCSVFile(outputCSV);
            }
        }

        /// <summary>
        /// The check mark mirrors the panel's visibility. Under the same guard used at layout time,
        /// a click has no effect when there is no settings object to show.
        /// </summary>
        private void menuItemViewSettings_Click(object sender, EventArgs e)
        {
            IPropertiesBLL objBll = mBll.GetSettingsBLL();
            if ((objBll != null) && (objBll.ShouldBeShown))
            {
                menuItemViewSettings.Checked = !(menuItemViewSettings.Checked);
                if (menuItemViewSettings.Checked)
                {
                    dockingPanel1.Show();
                }
                else
                {
                    dockingPanel1.Hide();
                }
            }
        }

        /// <summary>
        /// Same toggle as menuItemViewSettings_Click, applied to the markers panel.
        /// </summary>
        private void menuItemViewMarkers_Click(object sender, EventArgs e)
        {
            IPropertiesBLL objBll = mBll.GetMarkerValueBLL();
            if ((objBll != null) && (objBll.ShouldBeShown))
            {
                menuItemViewMarkers.Checked = !(menuItemViewMarkers.Checked);
                if (menuItemViewMarkers.Checked)
                {
                    dockingPanel2.Show();
                }
                else
                {
                    dockingPanel2.Hide();
                }
            }
        }

        /// <summary>
        /// Same toggle as menuItemViewSettings_Click, applied to the measures panel.
        /// </summary>
        private void menuItemViewMeasures_Click(object sender, EventArgs e)
        {
            IPropertiesBLL objBll = mBll.GetMeasuresBLL();
            if ((objBll != null) && (objBll.ShouldBeShown))
            {
                menuItemViewMeasures.Checked = !(menuItemViewMeasures.Checked);
                if (menuItemViewMeasures.Checked)
                {
                    dockingPanel3.Show();
                }
                else
                {
                    dockingPanel3.Hide();
                }
            }
        }

        /// <summary>
        /// Same toggle as menuItemViewSettings_Click, applied to the information panel.
        /// </summary>
        private void menuItemViewInformations_Click(object sender, EventArgs e)
        {
            IPropertiesBLL objBll = mBll.GetTraceInformationBLL();
            if ((objBll != null) && (objBll.ShouldBeShown))
            {
                menuItemViewInformations.Checked = !(menuItemViewInformations.Checked);
                if (menuItemViewInformations.Checked)
                {
                    dockingPanel4.Show();
                }
                else
                {
                    dockingPanel4.Hide();
                }
            }
        }

        /// <summary>
        /// Keeps the menu in step when the panel is closed by its own control, so the next View
        /// click shows it again instead of trying to hide it.
        /// </summary>
        private void dockingPanel1_Closed(object sender, EventArgs e)
        {
            menuItemViewSettings.Checked = false;
        }

        private void dockingPanel2_Closed(object sender, EventArgs e)
        {
            menuItemViewMarkers.Checked = false;
        }

        private void dockingPanel3_Closed(object sender, EventArgs e)
        {
            menuItemViewMeasures.Checked = false;
        }

        private void dockingPanel4_Closed(object sender, EventArgs e)
        {
            menuItemViewInformations.Checked = false;
        }

        private void menuItemPrintSetup_Click(object sender, EventArgs e)
        {
            mBll.PrintSetup();
        }


        private void menuItemPrint_Click(object sender, EventArgs e)
        {
            mBll.Print();
        }

        /// <summary>
        /// Shows the standard print dialog seeded with the current settings. The dialog's settings
        /// are returned on OK, and the input object is returned otherwise.
        /// </summary>
        private System.Drawing.Printing.PrinterSettings ConfigurePrinterSettings(System.Drawing.Printing.PrinterSettings settings)
        {
            // Cancel keeps the printer settings there were.
            System.Drawing.Printing.PrinterSettings result = settings;

            PrintDialog pd = new PrintDialog();
            pd.PrinterSettings = settings;

            // The dialog is parented to the owning window when there is one, otherwise to this
            // form.
            Form parent = (this.Owner != null) ? (this.Owner) : (this);
            if (pd.ShowDialog(parent) == DialogResult.OK)
            {
                result = pd.PrinterSettings;
            }

            return result;
        }

        
        /// <summary>
        /// Passes the host handler so the preview can be shown and can print through
        /// menuItemPrint_Click.
        /// </summary>
        private void menuItemPrintPreview_Click(object sender, EventArgs e)
        {
            this.mBll.PrintPreview(this.mPreviewHostManager);
        }

        private void menuItemEditCopy_Click(object sender, EventArgs e)
        {
            mBll.CopyToClipboard();
        }

        private void menuItemColors_Click(object sender, EventArgs e)
        {
            // Shown modally without an owner argument.
            AvCommonDialogs.RalroroColorEditorForm f = new AvCommonDialogs.RalroroColorEditorForm();
            f.ShowDialog();
            // The displays draw the theme's colours as they paint: the open window repaints.
            Invalidate(true);
        }

        /// <summary>
        /// No repaint follows here; the property panels were created with
        /// RefreshOnGlobalUnitsChange set.
        /// </summary>
        private void menuItemUnits_Click(object sender, EventArgs e)
        {
            AvCommonDialogs.DisplayUnitsConfigForm f = new AvCommonDialogs.DisplayUnitsConfigForm();
            f.ShowDialog();
        }

        private void menuItemAbout_Click(object sender, EventArgs e)
        {
            // Does nothing when the host has set no handler.
            if (AboutHandler != null)
            {
                AboutHandler(this);
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The business object is disposed through IDisposable and the field is cleared, so
				// a repeated Dispose does not release it twice.
				if (mBll != null)
				{
					((IDisposable)mBll).Dispose();
					mBll = null;
				}
			}
			base.Dispose( disposing );
		}

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Runs after base.OnLoad, that is, after any Load event handlers have executed.
            QuareLix.Docking.DockingPanel.InitializeDockingPanelSystem();
        }
    }
}
