using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace SystemEditor.Controls
{
    /// <summary>
    /// List view that adds header-click sorting with arrow glyphs, in-place sub-item editing
    /// started by a delayed click, drop-target highlighting, and item-level mouse events raised
    /// only when the pointer hits an item.
    /// </summary>
    public class ListViewEx : ListView
    {
		private const Int32 LVM_FIRST = 0x1000;
        private const Int32 LVM_GETCOLUMNORDERARRAY = LVM_FIRST + 59;

		private const Int32 WM_HSCROLL = 0x0114;
		private const Int32 WM_VSCROLL = 0x0115;
		private const Int32 WM_SIZE = 0x0005;
		private const Int32 WM_NOTIFY = 0x4E;

		/// <summary>
		/// Header notification codes are negative; HDN_ITEMCHANGINGA equals HDN_FIRST and the W
		/// variant lies 20 below it.
		/// </summary>
		private const Int32 HDN_FIRST = -300;
		private const Int32 HDN_BEGINDRAG = -310;
		private const Int32 HDN_ITEMCHANGINGA = -300;
		private const Int32 HDN_ITEMCHANGINGW = -320;

        // it's not a .NET type so we'll just have to fudge it
        [StructLayout(LayoutKind.Sequential)]
        private struct NMHDR
        {
            /// <summary>
            /// Field order must match the native header, because WndProc reads it with
            /// Marshal.PtrToStructure; only code is consulted.
            /// </summary>
            public IntPtr hwndFrom;
            public IntPtr idFrom;
            public Int32 code;
        }

        [DllImport("User32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        private ListViewItem _DropTarget;
        private EditingBox _EditingBox;
        private ListViewItem.ListViewSubItem _EditingSubItem;
		private bool _CanEditSubItem;
		private ListViewItem.ListViewSubItem _ClickedSubItem;
		private Timer _DoubleClickTimer;
		private bool _IsDraggingItem;
		private bool _Sortable;
		/// <summary>
		/// True means the last sort was ascending; it flips on every header click, whichever column
		/// was clicked.
		/// </summary>
		private Boolean _SortFlag;
		/// <summary>
		/// -1 means no column has been sorted yet, so the first click skips restoring a previous
		/// column.
		/// </summary>
		private Int32 _CurrentCol = -1;


		#region ItemEventArgs
		public event ItemEventHandler ItemMouseDown;    
        public event ItemEventHandler ItemMouseUp;
        public event ItemEventHandler ItemMouseClick;
        public event ItemEventHandler ItemMouseDoubleClick;
        public event ItemEventHandler ItemContext;
        #endregion

        #region SubItemEditArgs
        public event SubItemEditHandler SubItemBeforeEdit;
        public event SubItemEditHandler SubItemAfterEdit;
        #endregion

        public ListViewEx()
        {

            // Hide selection (highlight) when the control doesn't have focus
            HideSelection = false;
        }

        public bool Sortable
        {
            get { return _Sortable; }
            set
            {
                // Either value makes the header clickable; only _Sortable decides whether
                // OnColumnClick sorts.
                _Sortable = value;
                // Change HeaderStyle
                HeaderStyle = ColumnHeaderStyle.Clickable;
            }
        }

		#region In-place subitem editing
		public bool SubItemEditing
		{
			// Setting to "true" initiates in-place editing for sub-items
			get { return (_EditingBox != null); }
			// Turning editing off only drops the box and timer references; they are neither hidden
			// nor disposed here.
			set
			{
				// Enable Subitem editing
				if (value && _EditingBox == null)
				{
					// Create the editing box to be shown on top of the column text
					_EditingBox = new EditingBox(this);
					// Our own Double-click timer to activate editing
					_DoubleClickTimer = new Timer();
					// Waiting one system double-click time lets a second press null
					// _ClickedSubItem, and the double-click clear _CanEditSubItem, so a
					// double-click never opens the editor.
					_DoubleClickTimer.Interval = SystemInformation.DoubleClickTime;
					_DoubleClickTimer.Tick += new EventHandler(DoubleClickTimer_Tick);
					// EditingBox lost focus: Tidy-up
					_EditingBox.LostFocus += new EventHandler(OnEditingBoxLostFocus);
					// Intercept some editing-key events (Esc, Return...)
					_EditingBox.KeyDown += new KeyEventHandler(OnEditingBoxKeyDown);
				}
				else if (!value)
				{
					// Disable In-place subitem editing
					_EditingBox = null;
					_DoubleClickTimer = null;
				}
			}
		}

		/// <summary>
		/// Runs once per armed click and always disables itself; it does nothing while the box is
		/// already showing.
		/// </summary>
		private void DoubleClickTimer_Tick(object sender, EventArgs e)
		{
			if (_ClickedSubItem != null && !_EditingBox.Visible)
				BeginEditSubItem(_ClickedSubItem, false);
			_DoubleClickTimer.Enabled = false;
		}

		/// <summary>
		/// SubItemBeforeEdit can veto by setting Cancel. The box layout follows the multiline
		/// argument, and changes a handler makes to e.Value or e.Multiline are not read back.
		/// </summary>
		public void BeginEditSubItem(ListViewItem.ListViewSubItem subItem, bool multiline)
		{
			if (_EditingBox == null) return;						// Editing not enabled
            // Arg. Would rather do this in OnBeforeEdit()!!
			SubItemEditArgs e = new SubItemEditArgs();
			e.Item = null;
			e.SubItem = subItem;
			e.Multiline = true;
			e.Value = subItem.Text;
			e.Cancel = false;
			OnSubItemBeforeEdit(this, e);
			if (e.Cancel) return;
			// Recorded only after the veto check, so a cancelled begin leaves the previous target
			// untouched.
			_EditingSubItem = subItem;						// The actual subItem being edited

			// Display editing box over the subItem
			_EditingBox.Attach(subItem, multiline);			// Attach subItem to the box and display it
		}

		/// <summary>
		/// Hiding before taking focus makes the box's own LostFocus (which cancels) return early
		/// here, so a commit is not turned into a cancel. Repeated triggers end the edit only once.
		/// </summary>
		protected void EndEditSubItem(bool cancel)
		{
			if (!_EditingBox.Visible) return;
			_EditingBox.Hide();								// On top... need to hide editing box
			this.Focus();									//	...and grab focus.

            if (cancel) return;

			// Set new text and raise OnAfterEdit() event
			SubItemEditArgs e = new SubItemEditArgs();
			// e.Item is whichever item has focus now, not the owner looked up from the sub-item.
			// Handlers may rewrite Value, set Cancel, or null SubItem to keep the old text.
			e.Item = this.FocusedItem;
			e.SubItem = _EditingSubItem;
			e.Cancel = false;
			e.Value = _EditingBox.Text;
			OnSubItemAfterEdit(this, e);
			if (!e.Cancel && e.SubItem != null)
				e.SubItem.Text = e.Value;					// Copy edit-box text to subItem
		}

		/// <summary>
		/// Clicking anywhere else discards the typed text.
		/// </summary>
		private void OnEditingBoxLostFocus(object sender, EventArgs e)
		{
			EndEditSubItem(true);
		}

		private void OnEditingBoxKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
                EndEditSubItem(true);
			if (e.KeyCode == Keys.Return)
                EndEditSubItem(false);
		}

		protected virtual void OnSubItemBeforeEdit(object sender, SubItemEditArgs e)
		{
			if (SubItemBeforeEdit != null) SubItemBeforeEdit(sender, e);
		}
		protected virtual void OnSubItemAfterEdit(object sender, SubItemEditArgs e)
		{
			if (SubItemAfterEdit != null) SubItemAfterEdit(sender, e);
		}
		#endregion

        public ListViewItem HitTestItem(Point pt)
        {
            ListViewHitTestInfo info;
            info = this.HitTest(pt);
            return info == null ? null : info.Item;
        }

        public ListViewItem HitTestItem(int x, int y)
        {
            ListViewHitTestInfo info;
            info = this.HitTest(x, y);
            return info == null ? null : info.Item;
        }

		/// <summary>
		/// Non-null only while an item drag started by this control is in progress.
		/// </summary>
		public SelectedListViewItemCollection DragSource
		{
			get { return !_IsDraggingItem ? null : this.SelectedItems; }
		}

		public ListViewItem DropTarget
		{
			get { return _DropTarget; }
			// The old target is reset to the system window colours, not to any colours it had
			// before highlighting.
			set
			{
				// reject assignment that does not change anything
				if (object.ReferenceEquals(_DropTarget, value))
					return;

				// if the droptarget changes unset the old value
				if (_DropTarget != null)
				{
					_DropTarget.ForeColor = SystemColors.WindowText;
					_DropTarget.BackColor = SystemColors.Window;
				}

				// set the new droptarget
				_DropTarget = value;

				// highlight the new droptarget
				if (_DropTarget != null)
				{
					_DropTarget.ForeColor = SystemColors.HighlightText;
					_DropTarget.BackColor = SystemColors.Highlight;
				}
			}
		}

		public void SelectAll()
		{
			this.SuspendLayout();
			foreach (ListViewItem item in this.Items) item.Selected = true;
			this.ResumeLayout();
		}

        /// <summary>
        /// Sets the small-icon list through LVM_SETIMAGELIST with LVSIL_SMALL, so SmallImageList
        /// does not reflect it; the previous list handle the message returns is discarded.
        /// </summary>
        public void AttachImageList(IntPtr imglst)
        {
            IntPtr ptrRet;
            const int LVSIL_SMALL = 1;
            const int LVM_SETIMAGELIST = 0x1000 + 3;        
            ptrRet = SendMessage(this.Handle, LVM_SETIMAGELIST, (IntPtr)LVSIL_SMALL, imglst);
        }

        protected virtual void OnItemMouseClick(ListViewItem item, MouseEventArgs e)
        {
            if (ItemMouseClick != null) ItemMouseClick(item, e);
        }
        protected virtual void OnItemMouseDoubleClick(ListViewItem item, MouseEventArgs e)
        {
            if (ItemMouseDoubleClick != null) ItemMouseDoubleClick(item, e);
        }
        protected virtual void OnItemMouseDown(ListViewItem item, MouseEventArgs e)
        {
            if (ItemMouseDown != null) ItemMouseDown(item, e);
        }
        /// <summary>
        /// A right-button release raises ItemContext for the focused item, which may differ from
        /// the item under the pointer, and does so before ItemMouseUp.
        /// </summary>
        protected virtual void OnItemMouseUp(ListViewItem item, MouseEventArgs e)
        {  
            // Context Menu for Right click
            if (ItemContext != null && e.Button == MouseButtons.Right && this.FocusedItem != null)
            {
                ItemContext(this.FocusedItem, e);
            }
            if (ItemMouseUp != null) ItemMouseUp(item, e);
        }

		/// <summary>
		/// Without FullRowSelect only the first column counts as an item hit, so clicks on other
		/// cells go to the base handlers.
		/// </summary>
		private bool HitListItem(ListViewHitTestInfo info)
		{
			// add an item only hit test to the base hit test version
			return (info.Item != null && (this.FullRowSelect || info.Item.SubItems.IndexOf(info.SubItem) == 0));
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			ListViewHitTestInfo info = this.HitTest(e.Location);
			if (this.HitListItem(info))
				OnItemMouseClick(info.Item, e);
			else
				base.OnMouseClick(e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			_CanEditSubItem = false;
			ListViewHitTestInfo info = this.HitTest(e.Location);
			if (this.HitListItem(info))
				OnItemMouseDoubleClick(info.Item, e);
			else
				base.OnMouseDoubleClick(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ListViewHitTestInfo info = this.HitTest(e.Location);
			_ClickedSubItem = null;
			// Editing is armed only when the pressed item was already selected, so the first click
			// on an item just selects it.
			_CanEditSubItem = info.Item != null && info.Item.Selected;
			if (this.HitListItem(info))
				OnItemMouseDown(info.Item, e);
			else
				base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Need to check clicked subItem here in case drag-and-drop reordering changes it!
			ListViewHitTestInfo info = this.HitTest(e.Location);
			// Only left clicks on a non-first column arm editing; the first column is edited
			// through LabelEdit and F2.
			if (this.SubItemEditing &&
				_CanEditSubItem &&
				e.Button == MouseButtons.Left &&
				this.FullRowSelect &&
				info.Item != null &&
				info.Item.SubItems.IndexOf(info.SubItem) != 0)
			{
				_ClickedSubItem = info.SubItem;
				_DoubleClickTimer.Enabled = true;
			}
  			if (this.HitListItem(info))
				OnItemMouseUp(info.Item, e);
			else
				base.OnMouseUp(e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			// set the droptarget to null when starting a drag-drop operation
			_DropTarget = null;
			// Stays true until OnQueryContinueDrag reports a drop or a cancel.
			_IsDraggingItem = true;
			base.OnItemDrag(e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			// Within 15 px of an edge, one line is scrolled per DragOver event (wParam 1 is
			// SB_LINEDOWN, 0 is SB_LINEUP). With a client bottom of 200, y ≥ 186 scrolls down.
			Point pos = this.PointToClient(new Point(e.X, e.Y));

			// Initiate scroll if dragging past top or bottom edge of listview
			if (pos.Y + 15 > this.ClientRectangle.Bottom)
				SendMessage(this.Handle, WM_VSCROLL, (IntPtr)0x1, (IntPtr)0x0);
			else if (pos.Y < this.ClientRectangle.Top + 15)
				SendMessage(this.Handle, WM_VSCROLL, (IntPtr)0x0, (IntPtr)0x0);

			base.OnDragOver(e);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs qcdevent)
		{
			// Any action other than Continue ends the drag, so DragSource becomes null.
			_IsDraggingItem = qcdevent.Action == DragAction.Continue;
			base.OnQueryContinueDrag(qcdevent);
		}

		protected override void OnDragLeave(EventArgs e)
		{
			// unset the droptarget when leaving the control while dragging
			this.DropTarget = null;
			base.OnDragLeave(e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			try
			{
				base.OnDragDrop(e);
			}
			finally
			{
				// unset the droptarget after dropping
				this.DropTarget = null;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2 && this.LabelEdit && this.FocusedItem != null)
				this.FocusedItem.BeginEdit();		// Start editing the first subItem...only!
			base.OnKeyDown(e);
		}

        /// <summary>
        /// Base runs first, so ColumnClick handlers see the old order. Because the direction flag
        /// is shared, clicking column 0 and then column 2 gives ascending, then descending. Every
        /// item needs a sub-item at e.Column, or the indexer throws.
        /// </summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);

            if (!_Sortable) return;

            // Add header Icon
            String downArrow = '\u25BC'.ToString().PadLeft(4);
            string upArrow = '\u25B2'.ToString().PadLeft(4);
            if (this._SortFlag == false)
            {
                this._SortFlag = true;
                string str1 = Columns[e.Column].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                Columns[e.Column].Text = str1 + upArrow;
                
              
            }
            else
            {
                this._SortFlag = false;
                string str2 = Columns[e.Column].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                Columns[e.Column].Text = (str2 + downArrow);
            }

            this.ListViewItemSorter = new ListViewItemComparer(e.Column, _SortFlag);
            Sort();

            Int32 AmmountOfItems;
            AmmountOfItems = Items.Count;
            // UseItemStyleForSubItems must be false for a sub-item BackColor to show. The previous
            // column is reset to White, and its arrow is removed only when a different column was
            // clicked.
            if (_CurrentCol != -1)
            {
                for (Int32 i = 0; i < AmmountOfItems; i++)
                {
                    Items[i].UseItemStyleForSubItems = false;
                    Items[i].SubItems[_CurrentCol].BackColor = System.Drawing.Color.White;

                    if (e.Column != _CurrentCol)
                    {
                        Columns[_CurrentCol].Text = Columns[_CurrentCol].Text.TrimEnd(new char[] { '▼', '▲', ' ' });
                    }
                  }
            }
            //Set a grey background color for the current column.
            for (int i = 0; i < AmmountOfItems; i++)
            {
                Items[i].UseItemStyleForSubItems = false;
                Items[i].SubItems[e.Column].BackColor = System.Drawing.Color.WhiteSmoke;
                // Assigned inside the loop, so with no items _CurrentCol keeps its old value.
                _CurrentCol = e.Column;
            }
        }

		/// <summary>
		/// Any resize or scroll commits rather than cancels the edit, before base handling moves
		/// the cells out from under the box.
		/// </summary>
		protected override void WndProc( ref Message msg )
		{
			if (this.SubItemEditing)
			{
				// The listview is subject to horizontal scroll if all columns don't
				// fit the control width. I haven't found a way to differentiate the
				// scroll bar notifications from the WndProc - and WM_MSGEXVENT (or any
				// other notification) doesn't work. So we just end editing on *any* scroll!
				switch (msg.Msg)
				{
					case WM_SIZE:
					case WM_HSCROLL:
					case WM_VSCROLL:
						this.EndEditSubItem(false);
						break;
					case WM_NOTIFY:
						// Header change - in case we can't pick this up
						NMHDR header = (NMHDR)Marshal.PtrToStructure(msg.LParam, typeof(NMHDR));
						// Dragging or resizing a header also commits, so the box is not left over
						// a column that moved.
						if (header.code == HDN_BEGINDRAG || header.code == HDN_ITEMCHANGINGA || header.code == HDN_ITEMCHANGINGW)
                            this.EndEditSubItem(false);
						break;
				}
			}
			base.WndProc(ref msg);
		}
	}

    //***********************************************************************
	// Class:		EditingBox
	// Description:	Provides editing controls for the ListView.
	//***********************************************************************
	internal class EditingBox : TextBox
	{
        private const int EM_SETMARGINS = 0xD3;
        private const int EC_LEFTMARGIN = 1;

		[DllImport("User32.dll")]
		static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		
        //***********************************************************************
		// Method:		EditingBox
		// Description:	Constructor for the EditingBox class.
		// Parameters:	owner - The ListView to which this EditingBox belogs.
		// Return:		N/A
		//***********************************************************************
		public EditingBox(ListViewEx owner) { this.Parent = owner; }
		//***********************************************************************
		// Method:		Attach
		// Description:	Attaches an item to the editing box.
		// Parameters:	subItem - item the textbox will attach to.
		//				multiline - whether the text box spans several lines.
		// Return:		N/A
		//***********************************************************************
		public void Attach(ListViewItem.ListViewSubItem subItem, bool multiline)
		{
			// Cells 36 px wide or narrower get a 32 px box: 30 → 32, 36 → 32, 37 → 37.
			Rectangle rect = subItem.Bounds;
			
            // changed font size to 10
            this.FontHeight = 10;

			this.Left = rect.Left;
			this.Top = rect.Top;
			this.Width = rect.Width > 36 ? rect.Width : 32;
            
			if (multiline)
			{
				this.Height = 65;
                this.BorderStyle = BorderStyle.Fixed3D;

			}
			else
			{
                this.Height = 13;
                // The 4 px left margin is set only when the border first switches to FixedSingle.
                if (this.BorderStyle != BorderStyle.FixedSingle)
                {
                    this.BorderStyle = BorderStyle.FixedSingle;
                    SendMessage(this.Handle, EM_SETMARGINS, EC_LEFTMARGIN, 0x4);
               }
			}
			this.Multiline = multiline;
            this.AcceptsReturn = multiline;
            this.Text = subItem.Text;
			this.SelectAll();
            this.Visible = true;
			this.BringToFront();
			// Focus comes last so the box is visible and filled before its LostFocus handler can
			// fire.
			this.Focus();

		}
    }

    /// <summary>
    /// Cancel vetoes the edit in SubItemBeforeEdit and keeps the old text in SubItemAfterEdit.
    /// </summary>
    public class SubItemEditArgs
    {
        #region Properties:
        public ListViewItem Item;
        public ListViewItem.ListViewSubItem SubItem;
        public string Value;
        public bool Multiline;
		public bool Cancel;
        #endregion
    }

    //***********************************************************************
    // Class:		ListViewItemComparer
    // Description:	Provides comparison between ListViewItems.
    //***********************************************************************
    internal class ListViewItemComparer : IComparer
    {
		/// <summary>
		/// True sorts ascending. String.Compare is culture-aware and textual, so "10" sorts before
		/// "9".
		/// </summary>
		public bool sort_b;
        private int col;
		public SortOrder order = System.Windows.Forms.SortOrder.Ascending;
        //***********************************************************************
        // Method:		ListViewItemComparer
        // Description:	Constructor with default sortin column.
        // Parameters:	N/A
        // Return:		N/A
        //***********************************************************************
        public ListViewItemComparer()
        {
			col = 0;
        }
        //***********************************************************************
        // Method:		ListViewItemComparer
        // Description:	Constructor with custom sorting column.
        // Parameters:	column - sorting column.
        // Return:		N/A
        //***********************************************************************
		public ListViewItemComparer(int column, bool sort)
		{
			this.col = column;
			sort_b = sort;
		}
        //***********************************************************************
        // Method:		Compare
        // Description:	Comparison operation, overrides standard comparison of 
        //				ListViewItems.
        // Parameters:	x - first item.
        //				y - second item.
        // Return:		Comparison result of the column texts.
        //***********************************************************************
        public int Compare(object x, object y)
        {
			// Descending order is produced by swapping the arguments.
			if (sort_b)
				return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			else
				return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
        }
    }
}
