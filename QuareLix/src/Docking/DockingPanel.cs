/*
 * Implements a WinForms panel with a header that the user drags with the mouse to dock it beside
 * another control, tab it together with other panels, or float it in its own tool window. Mouse
 * handlers move a DragState from pressed to dragging. While dragging, Drag hit-tests the screen
 * under the cursor, picks a target and draws a reversible preview frame. Drop then turns the last
 * target into MakeTabbed, MakeDocked or MakeFloating, each of which first calls EndDockingState to
 * detach the panel and tidy what it leaves behind. Three static registers shared by all panels
 * record every panel, the panels of each tab control and the panels of each floating form; Show,
 * Hide and the closing handler rely on them to find a hidden panel's containers again.
 */
namespace QuareLix.Docking
{
	using System;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Runtime.InteropServices;

		/// <summary>
		/// Each instance adds itself to the static panel list when constructed. Its header acts as
		/// the drag handle, and focus or clicks anywhere inside the panel switch the header to its
		/// Active look.
		/// </summary>
		public class DockingPanel : System.Windows.Forms.Panel
		{
			#region Private Members

			// Registers
			private static Hashtable					mGlobalTabControlRegister;
			/// <summary>
			/// Holds every constructed panel in creation order for InitializeDockingPanelSystem.
			/// The tab-control register above maps each TabControl to an ArrayList of its child
			/// panels and drops a key as soon as its list empties.
			/// </summary>
			private static ArrayList					mGlobalDockingPanelRegister;
			/// <summary>
			/// Maps each floating Form to an ArrayList of its registered panels and drops the key
			/// when the list empties; IsInsertionPossible refuses any form that is a key here.
			/// </summary>
			private static Hashtable					mGlobalFloatingWindowRegister;
			
			// Behavior
			private bool								mbInitialized;
		
			// Drag and Dock
			private DockingPanelHeader					labelHeader;
			/// <summary>
			/// Set by Hide and cleared by Show; CanHideFloatingForm reads it for every panel of a
			/// form.
			/// </summary>
			private bool								mbHidden;
			/// <summary>
			/// Mouse-down position in the coordinates of whichever control raised the event; it is
			/// the origin of the drag threshold and the cursor offset of the floating shadow frame.
			/// </summary>
			private Point								mPickPoint = new Point(0, 0);
			/// <summary>
			/// Screen rectangle of the preview frame now on screen; a zero size means there is
			/// nothing to redraw over before the next frame.
			/// </summary>
			private Rectangle							mLastDragRect = new Rectangle(0, 0, 0, 0);
			/// <summary>
			/// The cursor must move strictly more than this many pixels from the pick point on
			/// either axis before a drag begins.
			/// </summary>
			private int									mDragMinMove = 10;
			private DragState							mDragState;
			private Color								mDragMarkerColor;
			/// <summary>
			/// Inverted RGB of the marker color, used when redrawing the previous preview frame.
			/// </summary>
			private Color								mDragMarkerColorRev;
			/// <summary>
			/// Static, so one margin applies to every panel's edge-snapping test.
			/// </summary>
			private static int							mInsertMargin = 20;
			private DockingState						mDockState = DockingState.Docked;
			/// <summary>
			/// The tab page wrapping this panel while it is tabbed. MakeTabbed creates a fresh page
			/// after EndDockingState clears this one.
			/// </summary>
			private TabPage								mTabPage;
			/// <summary>
			/// Root of drop-target hit-testing and owner of the floating windows this panel
			/// creates.
			/// </summary>
			private Form								mParentForm;
			/// <summary>
			/// Current drop target, cached so Drag only redraws the frame when the target changes;
			/// Drop clears it.
			/// </summary>
			private Control								mPointedControl;
			private DockStyle							mPointedDockStyle;
			/// <summary>
			/// Index of the pointed tab within mPointedControl, or -1 when the cursor is over the
			/// control body rather than a tab.
			/// </summary>
			private int									miPointedTab = -1;
			/// <summary>
			/// Index of this panel's page at the moment Hide removed it, so Show can put it back in
			/// the same place.
			/// </summary>
			private int									mPreviousTabPosition;

			// Event Handling
			private EventHandler						ClickEventHandler;
			/// <summary>
			/// The delegates are kept in fields so the very same instances can later be removed
			/// with -= from tab controls and from descendant controls.
			/// </summary>
			private MouseEventHandler					MouseMoveEventHandler;
			private MouseEventHandler					MouseUpEventHandler;
			private MouseEventHandler					MouseDownEventHandler;
			private MouseEventHandler					TabControlMouseDownEventHandler;
			private EventHandler						GeneralGotFocusEventHandler;
			private EventHandler						GeneralLostFocusEventHandler;
			private ControlEventHandler					GeneralControlAddedEventHandler;
			private ControlEventHandler					GeneralControlRemovedEventHandler;
			/// <summary>
			/// Attached to whichever form is the registered floating parent, so closing that form
			/// hides the panel instead.
			/// </summary>
			private System.ComponentModel.CancelEventHandler
														FloatingFormClosing;
			
			/// <summary>
			/// Backing delegates for the Closed and Shown events.
			/// </summary>
			private EventHandler						mClosed;
			private EventHandler						mShown;
			

			#endregion

			#region Construction

			/// <summary>
			/// Creates the three registers once, before any panel can register itself.
			/// </summary>
			static DockingPanel()
			{
				mGlobalDockingPanelRegister = new ArrayList();
				mGlobalTabControlRegister = new Hashtable();
				mGlobalFloatingWindowRegister = new Hashtable();
			}

			/// <summary>
			/// Hooks the panel's own mouse, focus, layout and child-control events. ParentChanged,
			/// DockChanged and Layout all lead to AdjustState, so the panel re-detects a tab-page
			/// parent whenever its placement changes.
			/// </summary>
			public DockingPanel()
			{
				Register(this);
				
				if (!DesignMode)
				{
					ClickEventHandler = new EventHandler(General_Click);
					MouseMoveEventHandler = new MouseEventHandler(DockingPanel_MouseMove);
					MouseUpEventHandler = new MouseEventHandler(DockingPanel_MouseUp);
					MouseDownEventHandler = new MouseEventHandler(DockingPanel_MouseDown);
					TabControlMouseDownEventHandler = new MouseEventHandler(TabControl_MouseDown);
					GeneralGotFocusEventHandler = new EventHandler(General_GotFocus);
					GeneralLostFocusEventHandler = new EventHandler(General_LostFocus);
					GeneralControlAddedEventHandler = new ControlEventHandler(General_ControlAdded);
					GeneralControlRemovedEventHandler = new ControlEventHandler(General_ControlRemoved);
					FloatingFormClosing = new System.ComponentModel.CancelEventHandler(ParentFloatingForm_Closing);

					MouseMove += MouseMoveEventHandler;
					MouseUp += MouseUpEventHandler;
					MouseDown += MouseDownEventHandler;
					Click += ClickEventHandler;
					ParentChanged += new System.EventHandler(this.DockingPanel_ParentChanged);
					DockChanged += new System.EventHandler(this.DockingPanel_DockChanged);
					Layout += new LayoutEventHandler(this.DockingPanel_Layout);
					GotFocus += GeneralGotFocusEventHandler;
					LostFocus += GeneralLostFocusEventHandler;
					ControlAdded += GeneralControlAddedEventHandler;
					ControlRemoved += GeneralControlRemovedEventHandler;
				}

				// The header hooks come after this call because labelHeader is only created here.
				// Routing the header's mouse events to the panel's handlers lets a drag on the
				// header move the whole panel.
				InitializeComponent();

				if (!DesignMode)
				{
					// Assigning through the property also computes the inverted marker color.
					DragMarkerColor = Color.DarkGray;
					labelHeader.MouseMove += MouseMoveEventHandler;
					labelHeader.MouseUp += MouseUpEventHandler;
					labelHeader.MouseDown += MouseDownEventHandler;
					labelHeader.Click += ClickEventHandler;
				}
			}

			~DockingPanel()
			{
				Unregister(this);
			}

			private void InitializeComponent()
			{
				this.labelHeader = new QuareLix.Docking.DockingPanelHeader();
				this.labelHeader.SuspendLayout();
				this.SuspendLayout();
				// 
				// labelHeader
				// 
				this.labelHeader.Dock = System.Windows.Forms.DockStyle.Top;
				this.labelHeader.Location = new System.Drawing.Point(0, 0);
				this.labelHeader.Name = "labelHeader";
				this.labelHeader.Size = new System.Drawing.Size(292, 22);
				this.labelHeader.TabIndex = 0;
				this.labelHeader.Text = "Docking Panel";
				this.labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.labelHeader.CloseClick += new System.EventHandler(this.labelHeader_CloseClick);
				// 
				// DockingPanel
				// 
				this.ClientSize = new System.Drawing.Size(292, 266);
				this.Controls.Add(this.labelHeader);
				this.Name = "DockingPanel";
				this.labelHeader.ResumeLayout(false);
				this.ResumeLayout(false);

			}
			#endregion

			#region External Properites

			/// <summary>
			/// Raised from Hide, which also covers the header close button and a cancelled close of
			/// the floating form.
			/// </summary>
			public event EventHandler Closed
			{
				add
				{
					mClosed += value;
				}
				remove
				{
					mClosed -= value;
				}
			}

			public event EventHandler Shown
			{
				add
				{
					mShown += value;
				}
				remove
				{
					mShown -= value;
				}
			}


			/// <summary>
			/// Hides the inherited ParentForm. The setter ignores null, so once a form is set it
			/// can only be replaced by another form.
			/// </summary>
			public new Form ParentForm
			{
				get
				{
					return mParentForm;
				}
				set
				{
					SetParentForm(value);
				}
			}

			[Browsable(false)]
			public bool Hidden
			{
				get
				{
					return mbHidden;
				}
			}

			#endregion

			#region Protected Properties

			/// <summary>
			/// Read from the static register rather than from the Parent chain. The setter moves
			/// this panel's registration from the old tab control to the new one; assigning null
			/// only unregisters it.
			/// </summary>
			[Browsable(false)]
			private TabControl ParentTabControl
			{
				get
				{
					return GetRegisteredParentTabControl(this);
				}
				set
				{
					TabControl oldTabControl = ParentTabControl;
					
					if (oldTabControl != null && oldTabControl != value)
					{
						UnregisterFromParentTabControl(oldTabControl, this);
					}

					if (value != null)
					{
						RegisterAsTabControlChild(value, this);
					}
				}
			}

			/// <summary>
			/// Besides moving the registration, the setter moves the Closing handler to the new
			/// form, so only the current floating form's close is turned into a Hide.
			/// </summary>
			[Browsable(false)]
			private Form ParentFloatingForm
			{
				get
				{
					return GetRegisteredParentFloatingWindow(this);
				}
				set
				{
					Form oldParentFloatingForm = ParentFloatingForm;
					
					if (oldParentFloatingForm != null && oldParentFloatingForm != value)
					{
						UnregisterFromParentFloatingWindow(oldParentFloatingForm, this);
						oldParentFloatingForm.Closing -= FloatingFormClosing;
					}

					if (value != null)
					{
						RegisterAsFloatingWindowChild(value, this);
						value.Closing += FloatingFormClosing;
					}
				}
			}

			private bool Initialized
			{
				get
				{
					return mbInitialized;
				}
			}

			#endregion

			#region Public Properties

			[Category("Header")]
			[Browsable(true)]
			public DockingPanelHeader Header
			{
				get
				{
					return labelHeader;
				}
			}

			/// <summary>
			/// Hides the inherited Text and stores it on the header, copying it to the tab page
			/// whenever one exists.
			/// </summary>
			[Category("Header")]
			[Browsable(true)]
			public string Text
			{
				set
				{
					if (labelHeader != null)
					{
						labelHeader.Text = value;
					}
					if (mTabPage != null)
					{
						mTabPage.Text = value;
					}

				}
				get
				{
					return labelHeader.Text;
				}
			}

			#region Drag Behaviour

			[Browsable(true)]
			[Category("Dragging")]
			public int DragMinimalMove
			{
				get
				{
					return mDragMinMove;
				}
				set
				{
					mDragMinMove = value;
				}
			}

			[Category("Dragging")]
			[Browsable(true)]
			public Color DragMarkerColor
			{
				set
				{
					mDragMarkerColor = value;
					// Each channel is bit-inverted; for DarkGray, 169 per channel gives ~169 &
					// 0xFF = 86 per channel.
					mDragMarkerColorRev = Color.FromArgb((byte)~mDragMarkerColor.R, (byte)~mDragMarkerColor.G, (byte)~mDragMarkerColor.B);
				}
				get
				{
					return mDragMarkerColor;
				}
			}

			/// <summary>
			/// Static, so changing it affects snapping for every panel.
			/// </summary>
			[Browsable(true)]
			[Category("Dragging")]
			public static int InsertionPositionMargin
			{
				set
				{
					mInsertMargin = value;
				}
				get
				{
					return mInsertMargin;
				}
			}

			public bool IsBeingDragged
			{
				get
				{
					return mDragState == DragState.Dragging;
				}
			}

			public DockingState ControlState
			{
				get
				{
					return mDockState;
				}
			}

			#endregion

			#endregion

			#region Public Methods

			/// <summary>
			/// Runs AdjustState at most once per panel; the flag blocks repeats.
			/// </summary>
			private void Initialize()
			{
				if (!Initialized)
				{
					AdjustState();
					mbInitialized = true;
				}
			}
			/// <summary>
			/// Walks the global list and initializes any panel not yet initialized, so a panel
			/// placed as the sole Fill child of a TabPage adopts its tabbed state.
			/// </summary>
			static public void InitializeDockingPanelSystem()
			{
				foreach (DockingPanel control in mGlobalDockingPanelRegister)
				{
					if (!control.Initialized)
					{
						control.Initialize();
					}
				}
			}

			/// <summary>
			/// Reverses Hide: shows the panel and its splitter, re-tabs it at its remembered
			/// position, shows its tab control and that control's splitter, then shows the floating
			/// form and raises Shown.
			/// </summary>
			public void Show()
			{
				Visible = true;
				mbHidden = false;
				
				Splitter split = GetAssociatedSplitter(this);
				if (split != null)
				{
					split.Visible = true;
				}

				// Re-tabbing happens only while the panel still holds its page, that is, it was
				// tabbed when hidden.
				if (ControlState == DockingState.Tabbed && mTabPage != null)
				{
					TabControl parentTabControl = GetRegisteredParentTabControl(this);
					
					if (parentTabControl != null)
					{
						// MakeTabbed reinserts the page at mPreviousTabPosition; if that index is
						// now past the end, the page is simply appended.
						MakeTabbed(parentTabControl, mPreviousTabPosition);
						
						parentTabControl.Show();
						split = GetAssociatedSplitter(parentTabControl);
						if (split != null)
						{
							split.Show();
						}
					}
					mTabPage.Show();
				}

				Form parentFloatingForm = ParentFloatingForm;
				if (parentFloatingForm != null)
				{
					parentFloatingForm.Show();
				}
				
				OnShow(EventArgs.Empty);
			}
			/// <summary>
			/// Hides the panel and its splitter. A tabbed panel's page is removed from its tab
			/// control but its registration is kept, so Show can find the control again.
			/// </summary>
			public void Hide()
			{
				Visible = false;
				mbHidden = true;

				Splitter split = GetAssociatedSplitter(this);
				if (split != null)
				{
					split.Visible = false;
				}

				if (ControlState == DockingState.Tabbed)
				{
					TabControl parentTabControl = ParentTabControl;
					
					mTabPage.Hide();
					// The index is read before Remove, while the page is still in the collection.
					mPreviousTabPosition = parentTabControl.TabPages.IndexOf(mTabPage);
					parentTabControl.TabPages.Remove(mTabPage);
					
					// An empty tab control is hidden rather than removed, because hidden panels
					// stay registered to it and may come back.
					if (parentTabControl.TabCount == 0)
					{
						parentTabControl.Hide();
						split = GetAssociatedSplitter(parentTabControl);
						if (split != null)
						{
							split.Hide();
						}
					}
				}
				
				Form parentFloatingForm = ParentFloatingForm;
				// A floating form is hidden only once every panel registered to it reports Hidden.
				if (parentFloatingForm != null && CanHideFloatingForm(parentFloatingForm))
				{
					parentFloatingForm.Hide();
				}
			
				OnClose(EventArgs.Empty);
			}

			protected virtual void OnClose(EventArgs e)
			{
				if (mClosed != null)
				{
					mClosed(this, e);
				}
			}
			
			protected virtual void OnShow(EventArgs e)
			{
				if (mShown != null)
				{
					mShown(this, e);
				}
			}
			
			/// <summary>
			/// Null is ignored, so the current parent form is kept.
			/// </summary>
			public void SetParentForm(Form form)
			{
				if (form != null)
				{
					mParentForm = form;
				}
			}
			
			/// <summary>
			/// Points this panel at a new tab page and moves the tab control mouse hooks from the
			/// old page's tab control to the new one's. A page with no parent yet, such as a fresh
			/// page from MakeTabbed, only gets its Click hooked; MakeTabbed registers the tab
			/// control itself. Passing null while a page is held changes nothing.
			/// </summary>
			private void SetTabPage(TabPage page)
			{
				bool bRefresh = false;
				if (mTabPage != null)
				{
					if (page != null)
					{
						if (mTabPage.Parent != null)
						{
							((TabControl)(mTabPage.Parent)).MouseDown -= TabControlMouseDownEventHandler;
							((TabControl)(mTabPage.Parent)).MouseUp -= MouseUpEventHandler;
							((TabControl)(mTabPage.Parent)).MouseMove -= MouseMoveEventHandler;
						}
						mTabPage.Click -= ClickEventHandler;
						bRefresh = true;
					}
				}
				else
				{
					bRefresh = true;
				}

				if (bRefresh)
				{
					mTabPage = page;
					
					if (mTabPage.Parent != null)
					{
						ParentTabControl = (TabControl)(mTabPage.Parent);
						((TabControl)(mTabPage.Parent)).MouseDown += TabControlMouseDownEventHandler;
						((TabControl)(mTabPage.Parent)).MouseUp += MouseUpEventHandler;
						((TabControl)(mTabPage.Parent)).MouseMove += MouseMoveEventHandler;
					}
					mTabPage.Click += ClickEventHandler;
				}
			}
			
			#endregion

			#region State Methods

			/// <summary>
			/// Adopts the active form as the parent form when none is set. A panel docked Fill as
			/// the only child of a TabPage takes that page as its own, pushes its text onto the tab
			/// and becomes Tabbed; the mTabPage != Parent test keeps repeated layouts from doing
			/// this again.
			/// </summary>
			private void AdjustState()
			{
				if (mParentForm == null && Form.ActiveForm != null)
				{
					mParentForm = Form.ActiveForm;
				}
				if (Dock == DockStyle.Fill && Parent != null &&
					Parent is TabPage && Parent.Controls.Count == 1 &&
					mTabPage != Parent)
				{
					SetTabPage((TabPage)Parent);
					Parent.Text = Text;
					mDockState = DockingState.Tabbed;
				}
			}
			/// <summary>
			/// SendToBack moves the header to the end of the Controls collection, which WinForms
			/// docks first, so the header takes the top edge ahead of other docked children.
			/// </summary>
			private void RepositionHeader()
			{
				labelHeader.SendToBack();
			}
			#endregion

			#region Dragging Utilities
			/// <summary>
			/// Owned forms are searched first because floating windows sit above the parent form;
			/// the first owned form with an acceptable control under the point wins, and only then
			/// is the parent form searched.
			/// </summary>
			private Control GetPointedControl(Point pt)
			{
				Control ctrl = null;

				Form pf = mParentForm;
				if (pf != null)
				{
					foreach (Form child in pf.OwnedForms)
					{
						ctrl = GetPointedControl(child, pt);
						if (ctrl != null)
						{
							break;
						}
					}
					if (ctrl == null)
					{
						ctrl = GetPointedControl(pf, pt);
					}
				}

				return ctrl;
			}
			/// <summary>
			/// Depth-first search for the deepest visible, acceptable control under a screen point,
			/// so children are tried before their parent.
			/// </summary>
			private Control GetPointedControl(Control parent, Point pt)
			{
				Control pointedControl = null;
				
				// This panel is never a target. Neither is its own container when this panel is
				// that container's only child, such as a floating window or tab page holding just
				// this panel.
				if (parent != null && parent != this)
				{
					// Ignore this
					if (parent != Parent || Parent.Controls.Count != 1)
					{
						// Ignore hidden control
						if (parent.Visible)
						{
							// We're still in the area
							if (GetControlScreenRectangle(parent).Contains(pt))
							{
								// Direct children of this panel, such as its header, are skipped.
								if (parent.Parent == null || parent.Parent != this)
								{
									// Only recurse into non transparent controls (the tab control, the layout control ...)
									if (typeof(TabControl).IsAssignableFrom(parent.GetType()))
									{
										// Inside a tab control only the tab pages are searched.
										foreach (TabPage tp in ((TabControl)parent).TabPages)
										{
											if ((pointedControl = GetPointedControl(tp, pt)) != null)
											{
												break;
											}
										}
									}
									else
									{
										foreach (Control child in parent.Controls)
										{
											if ((pointedControl = GetPointedControl(child, pt)) != null)
											{
												break;
											}
										}
									}
									// The container itself is returned only when no child matched
									// and IsInsertionPossible accepts it, so a plain button under
									// the cursor yields its accepting parent instead.
									if (pointedControl == null && IsInsertionPossible(parent))
									{
										pointedControl = parent;
									}
								}
							}
						}
					}
				}
				return pointedControl;
			}
			/// <summary>
			/// Returns the index of the tab whose header contains the screen point, or -1 when none
			/// does.
			/// </summary>
			private static int GetPointedTab(TabControl tc, Point screenPoint)
			{
				int piTab = -1;
				for (int i = 0; i < tc.TabPages.Count; i++)
				{
					Rectangle rect = tc.GetTabRect(i);
					// GetTabRect gives client coordinates of the tab control, so each rectangle is
					// shifted by the control's screen origin before the test.
					Point pt = tc.PointToScreen(new Point(0, 0));
					rect.Offset(pt.X, pt.Y);
					if (rect.Contains(screenPoint))
					{
						piTab = i;
						break;
					}
				}
				return piTab;
			}
			private static Rectangle GetTabScreenRectangle(TabControl tc, int iTabIndex)
			{
				Rectangle rect = tc.GetTabRect(iTabIndex);
				Point ptLoc = tc.PointToScreen(new Point(0, 0));
				rect.Offset(ptLoc.X, ptLoc.Y);

				return rect;
			}

			/// <summary>
			/// Maps the side from GetDockingSide onto a DockStyle; None means the point is in the
			/// inner area, away from every edge band.
			/// </summary>
			private static DockStyle GetInsertionDockStyle(Control pointedControl, Point scrPt)
			{
				DockStyle pdockStyle = DockStyle.None;
				if (pointedControl != null)
				{
					switch (GetDockingSide(GetControlScreenRectangle(pointedControl), scrPt))
					{
						case Side.Top :
							pdockStyle = DockStyle.Top;
							break;
						case Side.Left :
							pdockStyle = DockStyle.Left;
							break;
						case Side.Right :
							pdockStyle = DockStyle.Right;
							break;
						case Side.Bottom :
							pdockStyle = DockStyle.Bottom;
							break;
					}
				}
				return pdockStyle;
			}
			/// <summary>
			/// Tests the bands in the order top, right, left, bottom, so corners go to the first
			/// match. With rect (100,100,400,300) and margin 20, the point (490,110) lies in both
			/// the top and right bands and gets Top.
			/// </summary>
			private static Side GetDockingSide(Rectangle rect, Point pt)
			{
				Side snapping = Side.None;
				
				if (pt.Y <= rect.Top + InsertionPositionMargin)
				{
					snapping = Side.Top;
				}
				else if (pt.X >= rect.Right - InsertionPositionMargin)
				{
					snapping = Side.Right;
				}
				else if (pt.X <= rect.Left + InsertionPositionMargin)
				{
					snapping = Side.Left;
				}
				else if (pt.Y >= rect.Bottom - InsertionPositionMargin)
				{
					snapping = Side.Bottom;
				}
				return snapping;
			}

			/// <summary>
			/// Sizes the snap preview from this panel's own size against the target. A portrait
			/// panel (taller than wide), or one taller than the target, is capped at a third of the
			/// target's height for Top and Bottom. A landscape panel, or one wider than the target,
			/// is capped at a quarter of the target's width for Left and Right. Example: a 200x150
			/// panel, target 600x300 at x=0, Right: j = min(200, 150) = 150, so the frame is 150
			/// wide starting at x=450.
			/// </summary>
			private Rectangle GetInsertionRectangle(Rectangle rect, DockStyle dockStyle)
			{
				Rectangle rectIns = rect;

				int i = Height, j = Width;
				bool bp = Height > Width;
				switch (dockStyle)
				{
					case DockStyle.Top :
						if (bp || Height > rect.Height)
						{
							i = Math.Min(rectIns.Height / 3, Height);
						}
						rectIns.Height = i;
						break;
					case DockStyle.Right :
						if (!bp || Width > rect.Width)
						{
							j = Math.Min(j, rectIns.Width / 4);
						}
						rectIns.Offset(rectIns.Width - j, 0);
						rectIns.Width = j;
						break;
					case DockStyle.Left :
						if (!bp || Width > rect.Width)
						{
							j = Math.Min(rectIns.Width / 4, Width);
						}
						rectIns.Width = j;
						break;
					case DockStyle.Bottom :
						if (bp || Height > rect.Height)
						{
							i = Math.Min(i, rectIns.Height / 3);
						}
						rectIns.Offset(0, rectIns.Height - i);
						rectIns.Height = i;
						break;
				}
				return rectIns;
			}

			/// <summary>
			/// A control without a parent is used as-is; for a form, its Bounds are already in
			/// screen coordinates.
			/// </summary>
			private static Rectangle GetControlScreenRectangle(Control pointedControl)
			{
				Rectangle rectTarget = pointedControl.Bounds;
				if (pointedControl.Parent != null)
				{
					rectTarget = new Rectangle(pointedControl.Parent.PointToScreen(pointedControl.Location), pointedControl.Size);
				}
				return rectTarget;
			}
			/// <summary>
			/// Accepts only forms, panels, tab pages, tab controls and docking panels. Registered
			/// floating forms are refused as targets themselves, though the panels inside them can
			/// still be pointed.
			/// </summary>
			private static bool IsInsertionPossible(Control pointedControl)
			{
				bool bInsertionPossible = false;
				Type[] acceptedTypes = new Type[]{typeof(Form), typeof(Panel), typeof(TabPage), typeof(TabControl), typeof(DockingPanel)};
			
				if (pointedControl != null)
				{
					// First check if no registered floating form is concerned
					if (!mGlobalFloatingWindowRegister.ContainsKey(pointedControl))
					{
						foreach (Type acceptedType in acceptedTypes)
						{
							if (acceptedType.IsAssignableFrom(pointedControl.GetType()))
							{
								bInsertionPossible = true;
								break;
							}
						}
					}
				}
				return bInsertionPossible;
			}

			#endregion

			#region Dragging

			/// <summary>
			/// Switches to Dragging once and draws the first frame at once, without waiting for the
			/// next mouse move.
			/// </summary>
			private void BeginDrag()
			{
				if (mDragState != DragState.Dragging)
				{
					mDragState = DragState.Dragging;
					Drag();
				}
			}

			/// <summary>
			/// Reads the cursor in screen coordinates and picks one of four previews: a tab header,
			/// the whole body of a tab control or docking panel, a snap band on an accepting
			/// control, or a shadow of the panel following the cursor.
			/// </summary>
			private void Drag()
			{
				// Get the currently pointed control in the form 
				Point pt = Cursor.Position;
				
				if (mDragState == DragState.Dragging)
				{
					Control pointedControl = GetPointedControl(pt);
					if (pointedControl != null && typeof(TabControl).IsAssignableFrom(pointedControl.GetType()))
					{
						TabControl tcTabControl = (TabControl)pointedControl;
						int iPointedTab = GetPointedTab(tcTabControl, pt);

						// Redraws only when the pointed tab or control changed; otherwise no
						// branch runs and the existing frame stays.
						if (iPointedTab != miPointedTab || mPointedControl == null || pointedControl != mPointedControl)
						{
							// In the tabs of the tabcontrol (if pt is in the middle of a control but tabs are available)
							mPointedControl = pointedControl;
							miPointedTab = iPointedTab;
							if (iPointedTab < 0)
							{
								UpdateDragRect(GetControlScreenRectangle(mPointedControl));
							}
							else
							{
								UpdateDragRect(GetTabScreenRectangle(tcTabControl, iPointedTab));
							}
							return;
						}
					}
					else if (pointedControl != null && typeof(DockingPanel).IsAssignableFrom(pointedControl.GetType()))
					{
						// Pointing a docking panel's body means the drop will tab with it, so no
						// dock style is kept.
						if (mPointedControl == null || pointedControl != mPointedControl)
						{
							// In the body of a docking panel, we are going to tab
							mPointedControl = pointedControl;
							mPointedDockStyle = DockStyle.None;
							UpdateDragRect(GetControlScreenRectangle(mPointedControl));
							return;
						}
					}

					else
					{
						if(pointedControl != null && IsInsertionPossible(pointedControl))
						{
							DockStyle ds;
							if ((ds = GetInsertionDockStyle(pointedControl, pt)) != DockStyle.None)
							{
								if (mPointedControl == null || pointedControl != mPointedControl)
								{
									// In one of the snapping rectangles
									// Not tabbed
									mPointedControl = pointedControl;
									mPointedDockStyle = ds;
									UpdateDragRect(GetInsertionRectangle(GetControlScreenRectangle(mPointedControl), ds));
									return;
								}
								// While the same control is still pointed, the current frame is
								// left as it is.
								return;
							}
						}

						// Shadow of the panel
						mPointedControl = null;
						miPointedTab = -1;
						// Shadow frame keeps the grab offset: pick point (30,5) and cursor
						// (500,300) give a panel-sized frame at (470,295).
						UpdateDragRect(new Rectangle(pt.X - mPickPoint.X, pt.Y - mPickPoint.Y, Width, Height));
					}
				}
			}
			/// <summary>
			/// Always returns the state to NotDragging, so a mouse-up that never became a drag only
			/// clears LeftPressed.
			/// </summary>
			private void Drop()
			{
				DragState oldState = mDragState;
				mDragState = DragState.NotDragging;
				
				// Drop only from dragging state to other
				if (oldState != DragState.NotDragging && oldState == DragState.Dragging)
				{
					// The rectangle is copied first because UpdateDragRect, now seeing
					// NotDragging, redraws the old frame and zeroes mLastDragRect's size.
					Rectangle oldRect = mLastDragRect;
					UpdateDragRect(mLastDragRect);
				
					// Something is pointed while dragging, no floating, process it
					if (mPointedControl != null && mPointedControl != this)
					{
						// Pointed a tab control .. autotab ..
						if (typeof(TabControl).IsAssignableFrom(mPointedControl.GetType()))
						{
							// Test if the source is a control of the target
							TabControl tc = ParentTabControl;
							// Skips tabbing when the target is this panel's own tab control
							// holding only this panel's page, since that drop would change
							// nothing.
							if (tc == null || !tc.GetType().IsAssignableFrom(mPointedControl.GetType()) || (TabControl)mPointedControl != tc || tc.TabPages.Count != 1)
							{
								MakeTabbed((TabControl)mPointedControl, miPointedTab);
							}
						}
						// Pointed another docking panel, becoming tabbed
						else if (typeof(DockingPanel).IsAssignableFrom(mPointedControl.GetType()))
						{
							MakeTabbed((DockingPanel)mPointedControl);
						}
						// Pointed anything, becoming docked
						else
						{
							MakeDocked(mPointedControl, mPointedDockStyle);
						}
					}
					else
					{
						// With no target, the new floating window takes the last shadow frame's
						// place and size.
						MakeFloating(oldRect);
					}
				}
				mPointedControl = null;
				miPointedTab = -1;
			}
			#endregion

			#region End and Take Local State

			// Dock this docking panel here
			private void MakeTabbed(DockingPanel newParent)
			{
				// Tabs this panel together with another: it adopts the target's floating form,
				// converts the target into a tab control if needed, and appends this panel's page
				// to that control.
				if (newParent != null)
				{
					ParentFloatingForm = newParent.ParentFloatingForm;
					TabControl newTabControl = newParent.MakeTabbed();
					MakeTabbed(newTabControl, -1);
				}
			}

			// Make this docking panel tabbed, creating a tab control if necessary and return it
			private TabControl MakeTabbed()
			{
				// When the panel is not yet tabbed, a new bottom-aligned TabControl takes its
				// place in its parent and the panel becomes its first page; otherwise the
				// registered tab control is returned.
				TabControl tc = ParentTabControl;

				if (ControlState != DockingState.Tabbed)
				{
					tc = new TabControl();
					tc.Alignment = TabAlignment.Bottom;
					SubstituteControlInParent(Parent, tc, this);

					// Tabbed 
					MakeTabbed(tc, -1);
				}
				return tc;
			}

			// In parent substitute newControl to the place of oldControl
			private static void SubstituteControlInParent(Control parent, Control newControl, Control oldControl)
			{
				// Puts newControl at oldControl's index with its Dock and size, keeping the order
				// docking layout depends on. Controls [A,B,old,C,D] give buf [new,C,D]; old, C and
				// D are removed, and AddRange restores [A,B,new,C,D].
				if (parent != null && newControl != null && oldControl != null && parent.Controls.Contains(oldControl))
				{
					parent.SuspendLayout();
					newControl.Dock = oldControl.Dock;
					newControl.Width = oldControl.Width;
					newControl.Height = oldControl.Height;

					int iPos = parent.Controls.IndexOf(oldControl);
					Control[] buf = new Control[parent.Controls.Count - iPos];
					int index = 0;
					buf[index++] = newControl;
					parent.Controls.RemoveAt(iPos);
					while (parent.Controls.Count > iPos)
					{
						buf[index++] = parent.Controls[iPos];
						parent.Controls.RemoveAt(iPos);
					}
					parent.Controls.AddRange(buf);

					parent.ResumeLayout();
				}
			}

			// Make this docking panel tabbed
			private void MakeTabbed(TabControl newParent, int iTabPosition)
			{
				// Detaches from the current state, then puts this panel's page into newParent at
				// iTabPosition, or at the end when it is negative, fills the page with the panel
				// and selects it.
				if (newParent != null)
				{
					// End current state
					EndDockingState(DockingState.Tabbed, newParent);
					
					// mTabPage could be null for the first time or after changing states
					if (mTabPage == null)
					{
						// A new page is needed here because EndDockingState clears mTabPage
						// whenever the panel was tabbed.
						SetTabPage(new TabPage(Text));
					}
					
					// Adding at the end in case no position is specified
					if (iTabPosition < 0)
					{
						if (!newParent.TabPages.Contains(mTabPage))
						{
							newParent.TabPages.Add(mTabPage);
						}
					}
					else
					{
						if (newParent.TabPages.Contains(mTabPage))
						{
							newParent.TabPages.Remove(mTabPage);
						}
						
						// Inserts by removing every page from the position onward and adding them
						// back behind this one: pages [P0,P1,P2] at position 1 become
						// [P0,mine,P1,P2]. A position past the end removes nothing and simply
						// appends.
						ArrayList al = new ArrayList();
						
						newParent.SuspendLayout();
						while (newParent.TabCount > iTabPosition)
						{
							al.Add(newParent.TabPages[iTabPosition]);
							newParent.TabPages.RemoveAt(iTabPosition);
						}
						
						newParent.TabPages.Add(mTabPage);
						
						while (al.Count > 0)
						{
							newParent.TabPages.Add((TabPage)(al[0]));
							al.RemoveAt(0);
						}
						
						// Select the destination tab
						newParent.SelectedTab = mTabPage;
						
						newParent.ResumeLayout(true);
					}

					// Contains guards against adding the panel to the page twice.
					if (!mTabPage.Controls.Contains(this))
					{
						mTabPage.Controls.Add(this);
					}

					RegisterAsTabControlChild(newParent, this);
					
					// Dock to it's parent tab page
					Dock = DockStyle.Fill;
					
					newParent.SelectedTab = mTabPage;
					
					mDockState = DockingState.Tabbed;
				}
			}

			// On all state changes the debris will have to be inserted at their new place preserving their properties
			private void EndDockingState(DockingState newState, Control newParent)
			{
				// Detaches the panel from its current parent, together with the splitter just
				// before it, and from its tab page, then tidies the containers left behind. A form
				// that lost a control is remembered in retFloatingForm for the cleanup at the end.
				Form retFloatingForm = null;
			
				// Unfill if necessary
				if (Parent != null && Parent.Controls.Contains(this))
				{
					// Splitter ?
					Splitter split = GetAssociatedSplitter(this);
					if (split != null)
					{
						if (Parent.Controls.Contains(split))
						{
							Parent.Controls.Remove(split);
						}
					}

					// Parent is form ?
					if (typeof(Form).IsAssignableFrom(Parent.GetType()))
					{
						retFloatingForm = (Form)Parent;
					}

					Parent.Controls.Remove(this);
				}
				
				// End of tabbed state
				if (mTabPage != null)
				{
					// mTabPage is cleared first; the tab control is still found because the
					// register lookup does not depend on the page.
					TabPage tempTabPage = mTabPage;
					mTabPage = null;

					TabControl tempTabControl = ParentTabControl;
					if (tempTabControl != null)
					{
						// Remove association to existing tab
						tempTabControl.TabPages.Remove(tempTabPage);
						
						switch (tempTabControl.TabPages.Count)
						{
							// The tab control is removed along with its splitter only when no
							// registered panel remains, checked after this panel unregisters. If
							// hidden panels are still registered, it is only hidden so their Show
							// can restore them.
							case 0:
								// No tabs left in view, remove emptyness
								if (typeof(Form).IsAssignableFrom(tempTabControl.Parent.GetType()))
								{
									retFloatingForm = (Form)tempTabControl.Parent;
								}

								Splitter splitTabControl = GetAssociatedSplitter(tempTabControl);
								// When the panel is being re-tabbed into this same control, it
								// keeps its registration.
								if (newParent != tempTabControl)
								{
									UnregisterFromParentTabControl(tempTabControl, this);
								}
								if (IsTabControlFreeOfChilds(tempTabControl))
								{
									tempTabControl.Parent.Controls.Remove(tempTabControl);
									if (splitTabControl != null)
									{
										splitTabControl.Parent.Controls.Remove(splitTabControl);
									}
									ParentTabControl = null;
								}
								else
								{
									tempTabControl.Visible = false;
									if (splitTabControl != null)
									{
										splitTabControl.Visible = false;
									}
								}
								break;

							// One page left: unless this panel is moving within this same control,
							// the tab control is swapped out for its last docking panel, which
							// then counts as Docked with no tab page.
							case 1:
								if (newState != DockingState.Tabbed || newParent == null || newParent != tempTabControl)
								{
									// Remove last tab & reattach actual parent
									TabPage tb = tempTabControl.TabPages[0];
									if (tb.Controls.Count == 1 && typeof(DockingPanel).IsAssignableFrom(tb.Controls[0].GetType()))
									{
										if (typeof(Form).IsAssignableFrom(tempTabControl.Parent.GetType()))
										{
											retFloatingForm = (Form)tempTabControl.Parent;
										}
										DockingPanel lastTabbedDP = (DockingPanel)(tb.Controls[0]);
										SubstituteControlInParent(tempTabControl.Parent, lastTabbedDP, tempTabControl);

										// Last child is not tabbed anymore and does not have a tabcontrol parent
										ParentTabControl = null;
										UnregisterFromParentTabControl(tempTabControl, lastTabbedDP);
										lastTabbedDP.mTabPage = null;
										lastTabbedDP.mDockState = DockingState.Docked;
									}
								}
								break;
						}
					}
				}
				if (retFloatingForm != null)
				{
					// At least the splitter (if the remaining control was filled, if not a floating form so the form shouldn't be bothered)
					if (retFloatingForm.Controls.Count == 2)
					{
						// When two controls are left on a form, any splitters among them are
						// removed before the single-child check below.
						RemoveSplitters(retFloatingForm);
					}
					// Remaining only one child, dock it
					if (retFloatingForm.Controls.Count == 1)
					{
						// A sole remaining acceptable child is set to fill the form.
						Control remainingChild = retFloatingForm.Controls[0];
						
						if (IsInsertionPossible(remainingChild))
						{
							remainingChild.Dock = DockStyle.Fill;
						}

						// Substitute is done externally by setting the form to tabbed ... need to protect if otherwise
						if (retFloatingForm == ParentFloatingForm && typeof(DockingPanel).IsAssignableFrom(remainingChild.GetType()))
						{
							// When the form is this panel's floating form, a sole remaining
							// docking panel is marked Floating and registered to it, taking over
							// the Closing hook.
							DockingPanel dp = (DockingPanel)remainingChild;
							dp.mDockState = DockingState.Floating;
							dp.ParentFloatingForm = retFloatingForm;
						}
					}
					// Nothing's left and single?
					if (retFloatingForm.Controls.Count == 0)
					{
						// An empty form is hidden and released from the parent form's owned forms.
						retFloatingForm.Hide();
						((Form)mParentForm).RemoveOwnedForm(retFloatingForm);
					}
				}
			}

			// Search for an associated splitter with this control (On the upperleft side of the controk)
			private static Splitter GetAssociatedSplitter(Control control)
			{
				// Returns the control just before this one in its parent's collection when it
				// passes the Splitter type test; MakeDocked adds each splitter right before its
				// panel.
				Splitter spRet = null;
				if (control != null && control.Parent != null)
				{
					Control parent = control.Parent;
					int iPos = parent.Controls.IndexOf(control);
					if (iPos > 0)
					{
						if (parent.Controls[iPos - 1].GetType().IsAssignableFrom(typeof(Splitter)))
						{
							spRet = (Splitter)(parent.Controls[iPos - 1]);
						}
					}
				}
				return spRet;
			}
			
			#endregion

			#region Registers

			/// <summary>
			/// Contains keeps each panel in the list once.
			/// </summary>
			private static void Register(DockingPanel panel)
			{
				if (!mGlobalDockingPanelRegister.Contains(panel) )
				{
					mGlobalDockingPanelRegister.Add(panel);
				}
			}

			private static void Unregister(DockingPanel panel)
			{
				if (mGlobalDockingPanelRegister.Contains(panel) )
				{
					mGlobalDockingPanelRegister.Remove(panel);
				}
			}

			// Test if childs are registered in this tab control
			private static bool IsTabControlFreeOfChilds(TabControl tabControl)
			{
				// A tab control stays a key only while at least one panel is registered to it, so
				// key presence alone decides.
				bool bFree = true;
				if (mGlobalTabControlRegister.Contains(tabControl))
				{
					bFree = false;
				}
				return bFree;
			}
			// Register a child in a unique parent tabcontrol
			private static void RegisterAsTabControlChild(TabControl parent, DockingPanel child)
			{
				// Creates the child list on first use; Contains keeps duplicates out.
				if (!mGlobalTabControlRegister.Contains(parent))
				{
					mGlobalTabControlRegister.Add(parent, new ArrayList());
				}

				ArrayList childs = (ArrayList)mGlobalTabControlRegister[parent];
				
				if (!childs.Contains(child))
				{
					childs.Add(child);
				}
			}

			// Unregister a child from a tab control
			private static void UnregisterFromParentTabControl(TabControl parent, DockingPanel child)
			{
				if (mGlobalTabControlRegister.Contains(parent))
				{
					ArrayList childs = (ArrayList)mGlobalTabControlRegister[parent];
					if (childs.Contains(child))
					{
						childs.Remove(child);
					}
					// Dropping the key once its list is empty is what IsTabControlFreeOfChilds
					// relies on.
					if (childs.Count == 0)
					{
						mGlobalTabControlRegister.Remove(parent);
					}
				}
			}
			
			// Return a parent tab control if the child is registered
			private static TabControl GetRegisteredParentTabControl(DockingPanel child)
			{
				TabControl retTabControl = null;
				// Linear search over all tab controls, returning the first whose list holds the
				// child, or null.
				foreach (TabControl tabControl in mGlobalTabControlRegister.Keys)
				{
					ArrayList childs = (ArrayList)mGlobalTabControlRegister[tabControl];
					if (childs.Contains(child))
					{
						retTabControl = tabControl;
						break;
					}
				}
				return retTabControl;
			}

			// Register a child in a unique parent floating form
			private static void RegisterAsFloatingWindowChild(Form parent, DockingPanel child)
			{
				if (!mGlobalFloatingWindowRegister.Contains(parent))
				{
					mGlobalFloatingWindowRegister.Add(parent, new ArrayList());
				}

				ArrayList childs = (ArrayList)mGlobalFloatingWindowRegister[parent];
				
				if (!childs.Contains(child))
				{
					childs.Add(child);
				}
			}

			// Unregister a child from a floating form
			private static void UnregisterFromParentFloatingWindow(Form parent, DockingPanel child)
			{
				if (mGlobalFloatingWindowRegister.Contains(parent))
				{
					ArrayList childs = (ArrayList)mGlobalFloatingWindowRegister[parent];
					if (childs.Contains(child))
					{
						childs.Remove(child);
					}
					if (childs.Count == 0)
					{
						mGlobalFloatingWindowRegister.Remove(parent);
					}
				}
			}
			
			// Return a floating form if the child is registered
			private static Form GetRegisteredParentFloatingWindow(DockingPanel child)
			{
				Form retParent = null;
				foreach (Form parent in mGlobalFloatingWindowRegister.Keys)
				{
					ArrayList childs = (ArrayList)mGlobalFloatingWindowRegister[parent];
					if (childs.Contains(child))
					{
						retParent = parent;
						break;
					}
				}
				return retParent;
			}

			// A floating form can only be hidden when all of its registered docking panels are hidden
			private bool CanHideFloatingForm(Form floatingForm)
			{
				// A form with no register entry may always be hidden.
				bool bYes = true;
				if (mGlobalFloatingWindowRegister.ContainsKey(floatingForm))
				{
					ArrayList al = (ArrayList)mGlobalFloatingWindowRegister[floatingForm];
					foreach (DockingPanel dp in al)
					{
						if (!dp.Hidden)
						{
							bYes = false;
							break;
						}
					}
				}
				return bYes;
			}

			#endregion

			#region Cleaning
			/// <summary>
			/// Splitters are collected first and removed afterwards, so the collection is not
			/// changed while it is being enumerated.
			/// </summary>
			private void RemoveSplitters(Control parent)
			{
				ArrayList al = new ArrayList();
				foreach (Control c in parent.Controls)
				{
					if (typeof(Splitter).IsAssignableFrom(c.GetType()))
					{
						al.Add(c);
					}
				}
				while (al.Count > 0)
				{
					parent.Controls.Remove((Control)al[0]);
					al.RemoveAt(0);
				}
			}
			#endregion
			#region Making

			// Make this docking panel docked in new parent at style dockstyle
			private void MakeDocked(Control pointedControl, DockStyle style)
			{
				// Docks this panel against the pointed control's edge with a new splitter, resized
				// from the snap preview.
				if (pointedControl != null)
				{
					// If we are attaching to a control disembarked from tab control, get it to the source form and not the tab control
					Control parent = ((pointedControl.Parent != null && pointedControl.Parent.GetType() != typeof(TabControl)) ? pointedControl.Parent : pointedControl);
					
					// Pointing a tab page or a parentless form docks inside that control; anything
					// else docks beside it in its parent.
					EndDockingState(DockingState.Docked, parent);
					
					// Create/apply styles to the new control
					Rectangle rectInsertLoc = GetInsertionRectangle(GetControlScreenRectangle(pointedControl), style);
					// Width and height come from the same preview rectangle that was drawn during
					// the drag.
					Width = rectInsertLoc.Width;
					Height = rectInsertLoc.Height;
					
					Splitter split = GetAssociatedSplitter(this);
					if (split == null)
					{
						split = new Splitter();
					}
					split.Dock = style;

					// Insert the controls
					parent.Controls.Add(split);
					// The splitter is added just before the panel so GetAssociatedSplitter finds
					// it at index - 1.
					parent.Controls.Add(this);

					Dock = style;

					// A snapshot is taken because BringToFront reorders the live collection.
					ArrayList al = new ArrayList();
					foreach (Control ctrl in parent.Controls)
					{
						al.Add(ctrl);
					}
					
					// Stack splitters and inserted controls
					{
						// Starting at the pointed control, every later control except this panel
						// is moved to index 0 in turn, so they end up at the front in reverse
						// order while this panel stays last. If the pointed control is the parent
						// itself, nothing moves.
						bool bReach = false;
						foreach (Control ctrl in al)
						{
							if (ctrl == pointedControl)
							{
								bReach = true;
							}
						   	if (bReach && ctrl != this)
						   	{
								ctrl.BringToFront();
							}
						}
					}
					
					mDockState = DockingState.Docked;

					// Floating
					if (pointedControl.GetType().IsAssignableFrom(typeof(DockingPanelFloatingWindow)) == true)
					{
						// When the type test matches, the pointed form becomes this panel's
						// registered floating form, and its Closing is routed to Hide.
						ParentFloatingForm = (Form)pointedControl;
					}
					else
					{
						ParentFloatingForm = null;
					}
				}
			}
			// Make this docking panel new floating window at rect location
			private void MakeFloating(Rectangle rect)
			{
				// Detaches the panel, then hosts it alone, filling a new tool window placed at the
				// given screen rectangle.
				EndDockingState(DockingState.Floating, null);

				Form ownedForm = new DockingPanelFloatingWindow(this);
				ParentFloatingForm = ownedForm;
				
				// Dock to it's parent floating form
				if(!ownedForm.Controls.Contains(this))
				{
					Dock = DockStyle.Fill;
					ownedForm.Controls.Add(this);
				}

				// The window is shown before its location and size are set, so the values assigned
				// here are the ones it keeps.
				ownedForm.Show();
				ownedForm.Location = rect.Location;
				ownedForm.Width = rect.Width;
				ownedForm.Height = rect.Height;

				mDockState = DockingState.Floating;
				
				// Modality
				if (mParentForm != null)
				{
					// Owning the window keeps it with the parent form, and GetPointedControl finds
					// it through OwnedForms.
					mParentForm.AddOwnedForm(ownedForm);
				}
			}
			
			#endregion
			#region Recursion

			/// <summary>
			/// Redraws the previous frame with the inverted color, then draws a new one and stores
			/// it while dragging; otherwise it zeroes the stored size so the next call has nothing
			/// to redraw over.
			/// </summary>
			private void UpdateDragRect(Rectangle dragRect)
			{
				Graphics g = Graphics.FromHwnd(Handle);
				
				if (g != null)
				{
					if (!mLastDragRect.IsEmpty)
					{
						ControlPaint.DrawReversibleFrame(mLastDragRect, mDragMarkerColorRev, FrameStyle.Thick);
					}
					
					// Draw a new frame if a drag is currently in progress
					if (mDragState == DragState.Dragging)
					{
						mLastDragRect = dragRect;
						ControlPaint.DrawReversibleFrame(mLastDragRect, mDragMarkerColor, FrameStyle.Thick);
					}
					else
					{
						mLastDragRect.Width = 0;
						mLastDragRect.Height = 0;
					}
					g.Dispose();
				}
			}
			
			/// <summary>
			/// Recursively hooks focus, click and child-change handlers on a control and all its
			/// descendants, so focus anywhere inside activates the header and controls added later
			/// get hooked too.
			/// </summary>
			private void HookDescendantAndDescendance(Control ctrl)
			{
				// Hook the focus and click handlers to the control
				ctrl.GotFocus += GeneralGotFocusEventHandler;
				ctrl.LostFocus += GeneralLostFocusEventHandler;
				ctrl.ControlAdded += GeneralControlAddedEventHandler;
				ctrl.ControlRemoved += GeneralControlRemovedEventHandler;
				ctrl.Click += ClickEventHandler;
			
				// Hook all descendants
				foreach (Control ctrlChild in ctrl.Controls)
				{
					HookDescendantAndDescendance(ctrlChild);
				}
			}
			
			/// <summary>
			/// Removes the same handlers from the removed control only; its own descendants are not
			/// visited.
			/// </summary>
			private void UnhookDescendant(Control ctrl)
			{
				// Unhook the focus and click handlers from the control
				ctrl.GotFocus -= GeneralGotFocusEventHandler;
				ctrl.LostFocus -= GeneralLostFocusEventHandler;
				ctrl.ControlAdded -= GeneralControlAddedEventHandler;
				ctrl.ControlRemoved -= GeneralControlRemovedEventHandler;
				ctrl.Click -= ClickEventHandler;
			}
			#endregion

			#region In House Event Handlers

			/// <summary>
			/// Cancels the close and hides the panel instead; Hide hides the form once all its
			/// panels are hidden.
			/// </summary>
			private void ParentFloatingForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
			{
				e.Cancel = true;

				Hide();
			}

			private void DockingPanel_ParentChanged(object sender, System.EventArgs e)
			{
				AdjustState();
			}

			private void DockingPanel_DockChanged(object sender, System.EventArgs e)
			{
				AdjustState();
			}
			private void General_ControlAdded(object sender, System.Windows.Forms.ControlEventArgs e)
			{
				HookDescendantAndDescendance(e.Control);
			}
			
			private void General_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
			{
				UnhookDescendant(e.Control);
			}
			
			private void DockingPanel_CausesValidationChanged(object sender, System.EventArgs e)
			{
				RepositionHeader();
			}

			/// <summary>
			/// After AdjustState and moving the header to the top, any child whose top is above the
			/// header's bottom is pushed down to it.
			/// </summary>
			private void DockingPanel_Layout(object sender, LayoutEventArgs e)
			{
				AdjustState();
				RepositionHeader();

				foreach (Control c in Controls)
				{
					if (c != this.labelHeader && c.Top < this.labelHeader.Bottom)
					{
						c.Top = this.labelHeader.Bottom;
					}
				}
			}

			/// <summary>
			/// Focus entering the panel or any hooked descendant lights the header; losing focus
			/// dims it.
			/// </summary>
			private void General_GotFocus(object sender, System.EventArgs e)
			{
				labelHeader.Active = true;
			}
			
			private void General_LostFocus(object sender, System.EventArgs e)
			{
				labelHeader.Active = false;
			}

			private void General_Click(object sender, System.EventArgs e)
			{
				labelHeader.Active = true;
			}
			
			private void DockingPanel_MouseMove(object sender, MouseEventArgs e)
			{
				if (IsBeingDragged)
				{
					Drag();
					return;
				}
				if (mDragState == DragState.LeftPressed)
				{
					// Strict comparisons: with pick point (50,10) and threshold 10, moving to x=61
					// starts a drag while x=60 does not.
					if (	e.X < mPickPoint.X - mDragMinMove ||
							e.X > mPickPoint.X + mDragMinMove ||
							e.Y < mPickPoint.Y - mDragMinMove ||
							e.Y > mPickPoint.Y + mDragMinMove)
					{
						BeginDrag();
					}
				}
			}
			
			private void DockingPanel_MouseUp(object sender, MouseEventArgs e)
			{
				// Every mouse-up goes to Drop, which also resets a press that never turned into a
				// drag.
				Drop();
			}
			
			/// <summary>
			/// Records the pick point in the sender's coordinates and arms the drag threshold.
			/// </summary>
			private void DockingPanel_MouseDown(object sender, MouseEventArgs e)
			{
				Select();
				mPickPoint.X = e.X;
				mPickPoint.Y = e.Y;

				mDragState = DragState.LeftPressed;
			}

			/// <summary>
			/// Only a press on this panel's own tab header starts a drag, so the pick point is in
			/// tab control coordinates.
			/// </summary>
			private void TabControl_MouseDown(object sender, MouseEventArgs e)
			{
				if (sender != null && typeof(TabControl).IsAssignableFrom(sender.GetType()))
				{
					TabControl tcTabControl = (TabControl)sender;
					
					if (mDockState == DockingState.Tabbed && tcTabControl.TabPages.Contains(mTabPage))
					{
						if (tcTabControl.GetTabRect(tcTabControl.TabPages.IndexOf(mTabPage)).Contains(e.X, e.Y))
						{
							DockingPanel_MouseDown(sender, e);
						}
					}
				}
			}

			private void labelHeader_CloseClick(object sender, System.EventArgs e)
			{
				Hide();
			}
			#endregion

			#region Inner Classes
	
			#region Private Classes

			/// <summary>
			/// Borderless-menu tool window created by MakeFloating: sizable, not in the taskbar,
			/// with no control box.
			/// </summary>
			private class DockingPanelFloatingWindow : System.Windows.Forms.Form
			{
			   	private const int WM_COMMAND        = 273;
			   	private const int WM_LBUTTONDOWN    = 513;
			   	private const int WM_LBUTTONUP      = 514;
				private const int WM_NCMOUSEMOVE	= 160;
				private const int WM_NCHITTEST		= 132;
				private const int WM_MOVE			= 3;
				private const int WM_MOVING			= 534;
				private const int WM_WINDOWPOSCHANGING = 70;

				private const int HTERROR = (-2);
				private const int HTTRANSPARENT = (-1);
				private const int HTNOWHERE = 0;
				private const int HTCLIENT = 1;
				private const int HTCAPTION = 2;
				private const int HTSYSMENU = 3;
				private const int HTGROWBOX = 4;
				private const int HTSIZE = 4;
				private const int HTMENU = 5;
				private const int HTHSCROLL = 6;
				private const int HTVSCROLL = 7;
				private const int HTMINBUTTON = 8;
				private const int HTMAXBUTTON = 9;
				private const int HTLEFT = 10;
				private const int HTRIGHT = 11;
				private const int HTTOP = 12;
				private const int HTTOPLEFT = 13;
				private const int HTTOPRIGHT = 14;
				private const int HTBOTTOM = 15;
				private const int HTBOTTOMLEFT = 16;
				private const int HTBOTTOMRIGHT = 17;
				private const int HTBORDER = 18;
				private const int HTREDUCE = HTMINBUTTON;
				private const int HTZOOM = HTMAXBUTTON;
				private const int HTSIZEFIRST = HTLEFT;
				private const int HTSIZELAST = HTBOTTOMRIGHT;
				private const int HTOBJECT = 19;
				private const int HTCLOSE = 20;
				private const int HTHELP = 21;

				private Point mLastPos = new Point(0, 0);
				private DockingPanel mOwner;

				public DockingPanelFloatingWindow(DockingPanel panel)
				{
					mOwner = panel;
					FormBorderStyle = FormBorderStyle.SizableToolWindow;
					TopMost = false;
					ShowInTaskbar = false;
					MinimizeBox = false;
					ControlBox = false;
				}
			}

			#endregion

			#endregion
			
			/// <summary>
			/// NotDragging goes to LeftPressed on mouse-down, then to Dragging once the threshold
			/// is crossed; Drop always returns it to NotDragging.
			/// </summary>
			private enum DragState
			{
				NotDragging = 0,
				LeftPressed,
				Dragging
			}

			/// <summary>
			/// Edge band of a target rectangle that the cursor lies in; None means its inner area.
			/// </summary>
			private enum Side
			{
				None = 0,
				Top,
				Right,
				Left,
				Bottom
			}
		}
}
