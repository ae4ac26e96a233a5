/*
 * A print preview form that wraps a PrintPreviewControl with a toolbar for printing, page grids,
 * zoom, paging, full screen and closing. OnShown hooks the document's BeginPrint and PrintPage
 * events to count pages into TotalPages, then gives the document to the control with its
 * controller cleared. The Zoom property and UpdateZoomText keep the zoom box in step with the
 * control, and ZoomValueChanged parses typed or picked values back into it. An Application.Idle
 * handler sets the paging buttons from StartPage, the grid size and TotalPages, and Dispose
 * removes that handler. Printing and closing both put back the controller that OnShown saved.
 */
#region Using Directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;

#endregion

namespace SystemEditor.Printing {
	/// <summary>
	/// Preview window around a PrintPreviewControl. Document must be set before the form is shown,
	/// since OnShown subscribes to its events.
	/// </summary>
	public class PrintPreviewDialog : Form {
		#region Dll Imports
		/// <summary>
		/// Native call used by the mouse wheel handler to send a scroll message to the preview
		/// control's window; its return value is ignored.
		/// </summary>
		[DllImport("user32")]
		public static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, int lParam);
		#endregion

		#region Constants
		/// <summary>
		/// Win32 scroll message ids and scroll request codes; the paired up/left and down/right
		/// names share values because the same request codes serve both scroll directions.
		/// </summary>
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;
		private const int SB_LINEUP = 0;
		private const int SB_LINELEFT = 0;
		private const int SB_LINEDOWN = 1;
		private const int SB_LINERIGHT = 1;
		private const int SB_PAGEUP = 2;
		private const int SB_PAGELEFT = 2;
		private const int SB_PAGEDOWN = 3;
		private const int SB_PAGERIGHT = 3;
		#endregion

		#region Locale Variables
		/// <summary>
		/// Backing field for Document; OnShown, OnFormClosed and PrintButton_Click all dereference
		/// it, so it must be set before the form is shown.
		/// </summary>
		private PrintDocument					_Document;
		/// <summary>
		/// The document's own controller, captured in OnShown and written back before printing and
		/// when the form closes.
		/// </summary>
		private PrintController					_PrintController;
		/// <summary>
		/// The zoom text last written by UpdateZoomText; KeyDown and Leave compare the box against
		/// it to tell whether the user edited the value.
		/// </summary>
		private string							_LastZoomText = String.Empty;
		/// <summary>
		/// Number of PrintPage events in the latest rendering run. It starts at 0, so Next stays
		/// disabled until the first run has produced pages.
		/// </summary>
		private int								TotalPages;

		private IContainer components;
		private ToolStrip toolStrip1;
		private ToolStripButton PrintButton;
		private ToolStripSeparator toolStripSeparator;
		private ToolStripButton ZoomOutButton;
		private ToolStripButton ZoomInButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton CloseButton;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel PageStatus;
		private ToolStripLabel toolStripLabel1;
		private ToolStripComboBox ZoomSelectBox;
		private ToolStripButton FullScreenButton;
		private ToolStripButton SinglePageButton;
		private ToolStripSeparator toolStripSeparator2;
		private PrintPreviewControl PreviewControl;
		private ToolStripDropDownButton MultiPageButton;
		private ToolStripMenuItem OneXOnePagesMenu;
		private ToolStripMenuItem OneXTwoPagesMenu;
		private ToolStripMenuItem OneXThreePagesMenu;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem TwoXOnePagesMenu;
		private ToolStripMenuItem TwoXTwoPagesMenu;
		private ToolStripMenuItem TwoXThreePagesMenu;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripMenuItem ThreeXOnePagesMenu;
		private ToolStripMenuItem ThreeXTwoPagesMenu;
		private ToolStripMenuItem ThreeXThreePagesMenu;
		private ToolStripButton PrevPageButton;
		private ToolStripButton NextPageButton;
		private ToolStripSeparator toolStripSeparator5;
		#endregion

		#region Constructor
		public PrintPreviewDialog() {
			InitializeComponent();

			PreviewControl.MouseWheel += PreviewControl_MouseWheel;
			// Paging buttons are refreshed on idle rather than after each change, so they follow
			// StartPage and TotalPages however these change.
			Application.Idle += Application_Idle;
		}
		#endregion

		#region Update Conditional Functions
		private void Application_Idle(object sender, EventArgs e) {
			// The number of pages one grid shows; for example a 2x3 grid gives 6.
			int total = PreviewControl.Rows * PreviewControl.Columns;

			// Next is enabled only if a page exists past the current grid. For example, StartPage
			// 0 with a 2x2 grid and 5 pages gives 0 + 4 < 5, so it is enabled.
			NextPageButton.Enabled = ((PreviewControl.StartPage + total) < TotalPages);
			PrevPageButton.Enabled = (PreviewControl.StartPage > 0);
		}
		#endregion

		#region Mouse Functions
		private void PreviewControl_MouseWheel(object sender, MouseEventArgs e) {
			// A wheel notch becomes a page-up or page-down scroll message, so the preview scrolls
			// rather than zooms.
			int dir = (e.Delta > 0) ? SB_PAGEUP : SB_PAGEDOWN;
			// An lParam of 0 directs the message to the window's own vertical scroll bar rather
			// than to a separate scroll bar control.
			SendMessage(PreviewControl.Handle, WM_VSCROLL, dir, 0);
		}
		#endregion

		#region Public Properties
		public PrintDocument Document {
			get { return _Document; }
			set { _Document = value; }
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The preview's zoom. Mono's PrintPreviewControl zooms automatically without reporting it
		/// (its Zoom stays as last set); there it is the shown page width over the page's width, once
		/// the control has painted.
		/// </summary>
		private double Zoom {
			get {
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				// GetField returns null when the runtime's control has no such private field, and
				// the getter then falls back to the control's Zoom.
				FieldInfo shown = typeof(PrintPreviewControl).GetField("image_size", flags);
				FieldInfo pages = typeof(PrintPreviewControl).GetField("page_infos", flags);
				if (!PreviewControl.AutoZoom || shown == null || pages == null) {
					return PreviewControl.Zoom;
				}
				// Forces any pending paint so the private size and page fields hold values for the
				// current layout.
				PreviewControl.Update();
				// Until the pages are made (after a print, also as an empty list) the zoom is as set.
				PreviewPageInfo[] infos = (PreviewPageInfo[])pages.GetValue(PreviewControl);
				if (infos == null || infos.Length == 0) {
					return PreviewControl.Zoom;
				}
				// For example, a shown width of 200 over a page image 800 wide gives 0.25; the
				// double cast keeps the division from truncating to 0.
				return ((Size)shown.GetValue(PreviewControl)).Width / (double)infos[0].Image.Width;
			}
		}

		/// <summary>
		/// Called after every zoom or grid change and on resize, so the box always shows the zoom
		/// now in effect.
		/// </summary>
		private void UpdateZoomText() {
			// The "P0" format scales by 100 with no decimals, so a zoom of 0.25 shows as 25
			// percent in the current culture's style.
			ZoomSelectBox.Text = String.Format("{0:P0}", Zoom);
			// Recording the shown text lets KeyDown and Leave skip reparsing when the user changed
			// nothing.
			_LastZoomText = ZoomSelectBox.Text;

			// Focus returns to the preview so mouse wheel messages reach it.
			PreviewControl.Focus();
		}
		#endregion

		#region Overridden Methods
		protected override void OnShown(EventArgs e) {
			base.OnShown(e);

			// The handlers are hooked before the control gets the document, so the first rendering
			// run is counted.
			Document.BeginPrint += Document_BeginPrint;
			Document.PrintPage += Document_PrintPage;
			// Mono's PrintPreviewControl leaves its preview controller on the document; the
			// document's own is put back for printing and when the preview closes.
			_PrintController = Document.PrintController;
			// Mono's control renders through the document's controller when that is a status
			// dialog's (as a print leaves it), which prints; with none it wraps its preview one.
			Document.PrintController = null;
			PreviewControl.Document = Document;
			
			// Pumping messages lets the control lay out first, so Zoom holds its automatic value
			// when the text is shown.
			Application.DoEvents();
			// Runs after the document is attached, so the box shows the control's first zoom
			// rather than the designer's "25%".
			UpdateZoomText();
		}

		protected override void OnFormClosed(FormClosedEventArgs e) {
			Document.PrintController = _PrintController;
			base.OnFormClosed(e);
		}
		#endregion

		#region Document Functions
		private void Document_BeginPrint(object sender, PrintEventArgs e) {
			// Each rendering run, preview or print, raises PrintPage once per page. Resetting here
			// keeps TotalPages equal to the pages of the latest run.
			TotalPages = 0;
		}

		/// <summary>
		/// While a run is in progress the status reads "Page 1 of N" with N rising;
		/// StartPageChanged later replaces it with the current page.
		/// </summary>
		private void Document_PrintPage(object sender, PrintPageEventArgs e) {
			TotalPages++;
			PageStatus.Text = String.Format("Page 1 of {0}", TotalPages);
		}
		#endregion

		#region Button Functions
		private void SinglePageButton_Click(object sender, EventArgs e) {
			PreviewControl.Rows = PreviewControl.Columns = 1;
			// Only this button restores automatic zoom. The grid menus keep the current zoom.
			PreviewControl.AutoZoom = true;
			UpdateZoomText();
		}

		private void OneXOnePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = PreviewControl.Columns = 1;
			UpdateZoomText();
		}

		/// <summary>
		/// Each grid item sets Rows and Columns only; the idle handler then recomputes the paging
		/// buttons for the new grid size.
		/// </summary>
		private void OneXTwoPagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 1;
			PreviewControl.Columns = 2;
			UpdateZoomText();
		}

		private void OneXThreePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 1;
			PreviewControl.Columns = 3;
			UpdateZoomText();
		}

		private void TwoXOnePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 2;
			PreviewControl.Columns = 1;
			UpdateZoomText();
		}

		private void TwoXTwoPagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 2;
			PreviewControl.Columns = 2;
			UpdateZoomText();
		}

		private void TwoXThreePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 2;
			PreviewControl.Columns = 3;
			UpdateZoomText();
		}

		private void ThreeXOnePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 3;
			PreviewControl.Columns = 1;
			UpdateZoomText();
		}

		private void ThreeXTwoPagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 3;
			PreviewControl.Columns = 2;
			UpdateZoomText();
		}

		private void ThreeXThreePagesMenu_Click(object sender, EventArgs e) {
			PreviewControl.Rows = 3;
			PreviewControl.Columns = 3;
			UpdateZoomText();
		}

		private void FullScreenButton_Click(object sender, EventArgs e) {
			// CheckOnClick flips Checked before Click fires, so this reads the new state.
			WindowState = FullScreenButton.Checked ? FormWindowState.Maximized : FormWindowState.Normal;
		}

		private void CloseButton_Click(object sender, EventArgs e) {
			// On a form shown with ShowDialog, setting DialogResult closes it, which in turn
			// raises OnFormClosed.
			this.DialogResult = DialogResult.Cancel;
		}

		private void ZoomOutButton_Click(object sender, EventArgs e) {
			// The check runs before halving, so the button turns off one step past 0.10. For
			// example, 0.08 becomes 0.04 and then the button is disabled.
			if (Zoom < 0.10) {
				ZoomOutButton.Enabled = false;
			}

			PreviewControl.Zoom = Zoom / 2;
			// Any zoom out makes room to zoom in, so a disabled Zoom In button comes back after
			// one step down.
			ZoomInButton.Enabled = true;

			UpdateZoomText();
		}

		private void ZoomInButton_Click(object sender, EventArgs e) {
			// For example, 6 becomes 12 and then the button is disabled.
			if (Zoom > 5) {
				ZoomInButton.Enabled = false;
			}

			PreviewControl.Zoom = Zoom * 2;
			// Likewise any zoom in re-enables Zoom Out.
			ZoomOutButton.Enabled = true;

			UpdateZoomText();
		}

		/// <summary>
		/// Reached from SelectedIndexChanged when a listed value is picked, and from KeyDown and
		/// Leave when typed text differs from _LastZoomText.
		/// </summary>
		private void ZoomValueChanged(object sender, EventArgs e) {
			string input = ZoomSelectBox.Text;

			try {
				double factor = 1;
				// "50%" and "0.5" both give 0.5. The parse uses the current culture.
				if (input.EndsWith("%")) {
					input = input.TrimEnd('%');
					factor = 0.01;
				}

				double zoom = Convert.ToDouble(input) * factor;
				// Zoom is capped at 10, which is 1000%.
				if (zoom > 10) {
					zoom = 10;
				}
				PreviewControl.Zoom = zoom;
			}
			catch (Exception) {
			}

			// After unparseable input the box shows the unchanged zoom again.
			UpdateZoomText();
		}

		/// <summary>
		/// Enter on unchanged text does nothing, so pressing it right after a pick or an update
		/// does not reparse the same value.
		/// </summary>
		private void ZoomSelectBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Return) {
				if (ZoomSelectBox.Text != _LastZoomText) {
					ZoomValueChanged(sender, e);
				}
			}
		}

		private void ZoomSelectBox_Leave(object sender, EventArgs e) {
			if (ZoomSelectBox.Text != _LastZoomText) {
				ZoomValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Resizing the form changes the automatic zoom, so the box is refreshed to match.
		/// </summary>
		private void PrintPreviewDialog_SizeChanged(object sender, EventArgs e) {
			UpdateZoomText();
		}
		
		private void PreviewControl_MouseDown(object sender, MouseEventArgs e) {
			PreviewControl.Focus();
		}

		private void PrevPageButton_Click(object sender, EventArgs e) {
			int total = PreviewControl.StartPage - (PreviewControl.Rows * PreviewControl.Columns);
			// Steps back one grid, clamped at 0. For example, StartPage 3 with a 2x2 grid gives
			// -1, which becomes 0.
			PreviewControl.StartPage = (total > 0) ? total : 0;
		}

		private void NextPageButton_Click(object sender, EventArgs e) {
			// The idle handler disables Next whenever this sum would reach TotalPages, so the
			// clamp applies only when a click arrives before the next idle refresh.
			int total = PreviewControl.StartPage + (PreviewControl.Rows * PreviewControl.Columns);
			// For example, StartPage 4 with a 2x2 grid and 6 pages gives 8, which is not below 6,
			// so StartPage becomes 5.
			PreviewControl.StartPage = (total < TotalPages) ? total : TotalPages - 1;
		}

		/// <summary>
		/// Raised whenever StartPage changes, including from the Previous and Next buttons.
		/// </summary>
		private void PreviewControl_StartPageChanged(object sender, EventArgs e) {
			// StartPage is zero-based, while the status text is one-based.
			PageStatus.Text = String.Format("Page {0} of {1}", PreviewControl.StartPage + 1, TotalPages);
		}

		private void PrintButton_Click(object sender, EventArgs e) {
			// OnShown cleared the document's controller for previewing; the saved one is put back
			// so the print uses the document's own controller.
			Document.PrintController = _PrintController;
			DocumentManager.PrintDocument(this, Document);
		}
		#endregion

		#region Disposing
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Application.Idle is a static event, so without this removal the application
				// would keep a reference to the disposed form and keep updating its buttons on
				// every idle.
				Application.Idle -= Application_Idle;
			}
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout that builds the toolbar, grid menu, zoom box, status strip and preview
		/// control and wires each to the handlers above; the zoom text and the page status set here
		/// are placeholders until OnShown and the print events replace them.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPreviewDialog));
			this.toolStrip1 = new ToolStrip();
			this.PrintButton = new ToolStripButton();
			this.toolStripSeparator = new ToolStripSeparator();
			this.SinglePageButton = new ToolStripButton();
			this.MultiPageButton = new ToolStripDropDownButton();
			this.OneXOnePagesMenu = new ToolStripMenuItem();
			this.OneXTwoPagesMenu = new ToolStripMenuItem();
			this.OneXThreePagesMenu = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.TwoXOnePagesMenu = new ToolStripMenuItem();
			this.TwoXTwoPagesMenu = new ToolStripMenuItem();
			this.TwoXThreePagesMenu = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.ThreeXOnePagesMenu = new ToolStripMenuItem();
			this.ThreeXTwoPagesMenu = new ToolStripMenuItem();
			this.ThreeXThreePagesMenu = new ToolStripMenuItem();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.toolStripLabel1 = new ToolStripLabel();
			this.ZoomSelectBox = new ToolStripComboBox();
			this.ZoomOutButton = new ToolStripButton();
			this.ZoomInButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.PrevPageButton = new ToolStripButton();
			this.NextPageButton = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.FullScreenButton = new ToolStripButton();
			this.CloseButton = new ToolStripButton();
			this.statusStrip1 = new StatusStrip();
			this.PageStatus = new ToolStripStatusLabel();
			this.PreviewControl = new PrintPreviewControl();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
			this.PrintButton,
			this.toolStripSeparator,
			this.SinglePageButton,
			this.MultiPageButton,
			this.toolStripSeparator5,
			this.toolStripLabel1,
			this.ZoomSelectBox,
			this.ZoomOutButton,
			this.ZoomInButton,
			this.toolStripSeparator1,
			this.PrevPageButton,
			this.NextPageButton,
			this.toolStripSeparator2,
			this.FullScreenButton,
			this.CloseButton});
			this.toolStrip1.Location = new Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new Size(742, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// PrintButton
			// 
			this.PrintButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.PrintButton.Image = ((Image)(resources.GetObject("PrintButton.Image")));
			this.PrintButton.ImageTransparentColor = Color.Magenta;
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.Size = new Size(23, 22);
			this.PrintButton.Text = "Print";
			this.PrintButton.Click += new EventHandler(this.PrintButton_Click);
			// 
			// toolStripSeparator
			// 
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.toolStripSeparator.Size = new Size(6, 25);
			// 
			// SinglePageButton
			// 
			this.SinglePageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.SinglePageButton.Image = ((Image)(resources.GetObject("SinglePageButton.Image")));
			this.SinglePageButton.ImageTransparentColor = Color.Magenta;
			this.SinglePageButton.Name = "SinglePageButton";
			this.SinglePageButton.Size = new Size(23, 22);
			this.SinglePageButton.Text = "Single Page";
			this.SinglePageButton.Click += new EventHandler(this.SinglePageButton_Click);
			// 
			// MultiPageButton
			// 
			this.MultiPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.MultiPageButton.DropDownItems.AddRange(new ToolStripItem[] {
			this.OneXOnePagesMenu,
			this.OneXTwoPagesMenu,
			this.OneXThreePagesMenu,
			this.toolStripSeparator3,
			this.TwoXOnePagesMenu,
			this.TwoXTwoPagesMenu,
			this.TwoXThreePagesMenu,
			this.toolStripSeparator4,
			this.ThreeXOnePagesMenu,
			this.ThreeXTwoPagesMenu,
			this.ThreeXThreePagesMenu});
			this.MultiPageButton.Image = ((Image)(resources.GetObject("MultiPageButton.Image")));
			this.MultiPageButton.ImageTransparentColor = Color.Magenta;
			this.MultiPageButton.Name = "MultiPageButton";
			this.MultiPageButton.Size = new Size(29, 22);
			this.MultiPageButton.Text = "Multiple Pages";
			// 
			// OneXOnePagesMenu
			// 
			this.OneXOnePagesMenu.Name = "OneXOnePagesMenu";
			this.OneXOnePagesMenu.Size = new Size(130, 22);
			this.OneXOnePagesMenu.Text = "1 x 1 Pages";
			this.OneXOnePagesMenu.Click += new EventHandler(this.OneXOnePagesMenu_Click);
			// 
			// OneXTwoPagesMenu
			// 
			this.OneXTwoPagesMenu.Name = "OneXTwoPagesMenu";
			this.OneXTwoPagesMenu.Size = new Size(130, 22);
			this.OneXTwoPagesMenu.Text = "1 x 2 Pages";
			this.OneXTwoPagesMenu.Click += new EventHandler(this.OneXTwoPagesMenu_Click);
			// 
			// OneXThreePagesMenu
			// 
			this.OneXThreePagesMenu.Name = "OneXThreePagesMenu";
			this.OneXThreePagesMenu.Size = new Size(130, 22);
			this.OneXThreePagesMenu.Text = "1 x 3 Pages";
			this.OneXThreePagesMenu.Click += new EventHandler(this.OneXThreePagesMenu_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(127, 6);
			// 
			// TwoXOnePagesMenu
			// 
			this.TwoXOnePagesMenu.Name = "TwoXOnePagesMenu";
			this.TwoXOnePagesMenu.Size = new Size(130, 22);
			this.TwoXOnePagesMenu.Text = "2 x 1 Pages";
			this.TwoXOnePagesMenu.Click += new EventHandler(this.TwoXOnePagesMenu_Click);
			// 
			// TwoXTwoPagesMenu
			// 
			this.TwoXTwoPagesMenu.Name = "TwoXTwoPagesMenu";
			this.TwoXTwoPagesMenu.Size = new Size(130, 22);
			this.TwoXTwoPagesMenu.Text = "2 x 2 Pages";
			this.TwoXTwoPagesMenu.Click += new EventHandler(this.TwoXTwoPagesMenu_Click);
			// 
			// TwoXThreePagesMenu
			// 
			this.TwoXThreePagesMenu.Name = "TwoXThreePagesMenu";
			this.TwoXThreePagesMenu.Size = new Size(130, 22);
			this.TwoXThreePagesMenu.Text = "2 x 3 Pages";
			this.TwoXThreePagesMenu.Click += new EventHandler(this.TwoXThreePagesMenu_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(127, 6);
			// 
			// ThreeXOnePagesMenu
			// 
			this.ThreeXOnePagesMenu.Name = "ThreeXOnePagesMenu";
			this.ThreeXOnePagesMenu.Size = new Size(130, 22);
			this.ThreeXOnePagesMenu.Text = "3 x 1 Pages";
			this.ThreeXOnePagesMenu.Click += new EventHandler(this.ThreeXOnePagesMenu_Click);
			// 
			// ThreeXTwoPagesMenu
			// 
			this.ThreeXTwoPagesMenu.Name = "ThreeXTwoPagesMenu";
			this.ThreeXTwoPagesMenu.Size = new Size(130, 22);
			this.ThreeXTwoPagesMenu.Text = "3 x 2 Pages";
			this.ThreeXTwoPagesMenu.Click += new EventHandler(this.ThreeXTwoPagesMenu_Click);
			// 
			// ThreeXThreePagesMenu
			// 
			this.ThreeXThreePagesMenu.Name = "ThreeXThreePagesMenu";
			this.ThreeXThreePagesMenu.Size = new Size(130, 22);
			this.ThreeXThreePagesMenu.Text = "3 x 3 Pages";
			this.ThreeXThreePagesMenu.Click += new EventHandler(this.ThreeXThreePagesMenu_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new Size(33, 22);
			this.toolStripLabel1.Text = "Zoom";
			// 
			// ZoomSelectBox
			// 
			this.ZoomSelectBox.AutoSize = false;
			this.ZoomSelectBox.DropDownWidth = 100;
			this.ZoomSelectBox.IntegralHeight = false;
			this.ZoomSelectBox.Items.AddRange(new object[] {
			"500%",
			"200%",
			"100%",
			"50%",
			"25%",
			"10%"});
			this.ZoomSelectBox.Name = "ZoomSelectBox";
			this.ZoomSelectBox.Size = new Size(50, 21);
			this.ZoomSelectBox.Text = "25%";
			this.ZoomSelectBox.ToolTipText = "Zoom";
			this.ZoomSelectBox.SelectedIndexChanged += new EventHandler(this.ZoomValueChanged);
			this.ZoomSelectBox.KeyDown += new KeyEventHandler(this.ZoomSelectBox_KeyDown);
			this.ZoomSelectBox.Leave += new EventHandler(this.ZoomSelectBox_Leave);
			// 
			// ZoomOutButton
			// 
			this.ZoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.ZoomOutButton.Image = ((Image)(resources.GetObject("ZoomOutButton.Image")));
			this.ZoomOutButton.ImageTransparentColor = Color.Magenta;
			this.ZoomOutButton.Name = "ZoomOutButton";
			this.ZoomOutButton.Size = new Size(23, 22);
			this.ZoomOutButton.Text = "Zoom Out";
			this.ZoomOutButton.Click += new EventHandler(this.ZoomOutButton_Click);
			// 
			// ZoomInButton
			// 
			this.ZoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.ZoomInButton.Image = ((Image)(resources.GetObject("ZoomInButton.Image")));
			this.ZoomInButton.ImageTransparentColor = Color.Magenta;
			this.ZoomInButton.Name = "ZoomInButton";
			this.ZoomInButton.Size = new Size(23, 22);
			this.ZoomInButton.Text = "Zoom In";
			this.ZoomInButton.Click += new EventHandler(this.ZoomInButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(6, 25);
			// 
			// PrevPageButton
			// 
			this.PrevPageButton.Image = ((Image)(resources.GetObject("PrevPageButton.Image")));
			this.PrevPageButton.ImageTransparentColor = Color.Magenta;
			this.PrevPageButton.Name = "PrevPageButton";
			this.PrevPageButton.Size = new Size(95, 22);
			this.PrevPageButton.Text = "Previous Page";
			this.PrevPageButton.Click += new EventHandler(this.PrevPageButton_Click);
			// 
			// NextPageButton
			// 
			this.NextPageButton.Image = ((Image)(resources.GetObject("NextPageButton.Image")));
			this.NextPageButton.ImageTransparentColor = Color.Magenta;
			this.NextPageButton.Name = "NextPageButton";
			this.NextPageButton.Size = new Size(77, 22);
			this.NextPageButton.Text = "Next Page";
			this.NextPageButton.Click += new EventHandler(this.NextPageButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(6, 25);
			// 
			// FullScreenButton
			// 
			this.FullScreenButton.CheckOnClick = true;
			this.FullScreenButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.FullScreenButton.Image = ((Image)(resources.GetObject("FullScreenButton.Image")));
			this.FullScreenButton.ImageTransparentColor = Color.Magenta;
			this.FullScreenButton.Name = "FullScreenButton";
			this.FullScreenButton.Size = new Size(23, 22);
			this.FullScreenButton.Text = "Full Screen";
			this.FullScreenButton.Click += new EventHandler(this.FullScreenButton_Click);
			// 
			// CloseButton
			// 
			this.CloseButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.CloseButton.Image = ((Image)(resources.GetObject("CloseButton.Image")));
			this.CloseButton.ImageTransparentColor = Color.Magenta;
			this.CloseButton.Name = "CloseButton";
			this.CloseButton.Size = new Size(37, 22);
			this.CloseButton.Text = "&Close";
			this.CloseButton.Click += new EventHandler(this.CloseButton_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new ToolStripItem[] {
			this.PageStatus});
			this.statusStrip1.Location = new Point(0, 551);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new Size(742, 22);
			this.statusStrip1.TabIndex = 2;
			this.statusStrip1.Text = "Print Preview";
			// 
			// PageStatus
			// 
			this.PageStatus.Name = "PageStatus";
			this.PageStatus.Size = new Size(62, 17);
			this.PageStatus.Text = "Page 1 of 2";
			// 
			// PreviewControl
			// 
			this.PreviewControl.Dock = DockStyle.Fill;
			this.PreviewControl.Location = new Point(0, 25);
			this.PreviewControl.Name = "PreviewControl";
			this.PreviewControl.Size = new Size(742, 526);
			this.PreviewControl.TabIndex = 3;
			this.PreviewControl.StartPageChanged += new EventHandler(this.PreviewControl_StartPageChanged);
			this.PreviewControl.MouseDown += new MouseEventHandler(this.PreviewControl_MouseDown);
			// 
			// PrintPreviewDialog
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(742, 573);
			this.Controls.Add(this.PreviewControl);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PrintPreviewDialog";
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "NTSC_Default.bin (Print Preview)";
			this.SizeChanged += new EventHandler(this.PrintPreviewDialog_SizeChanged);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
