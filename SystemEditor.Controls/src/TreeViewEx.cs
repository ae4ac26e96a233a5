/*
 * Tree view that replaces the standard mouse events with per-node events. It limits label editing
 * to a second press on the selected node, a non-left button or F2, and it highlights the node
 * under a drag by swapping its colors. Node hits are handled without calling the base mouse
 * handlers. A drag records its source node, updates DropTarget on each drag-over, scrolls near the
 * top and bottom edges, and clears the highlight on leave or drop.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.Controls
{
	public delegate void NodeEventHandler(TreeNode node, MouseEventArgs e);

	public class TreeViewEx : TreeView
	{
		private TreeNode _DropTarget = null;
		private TreeNode _DragSource = null;
		private bool _AllowLabelEdit = false;

		/// <summary>
		/// Backing delegates for the events below; the On methods invoke them directly and skip any
		/// that are null.
		/// </summary>
		private NodeEventHandler ItemMouseDownEvent;
		private NodeEventHandler ItemMouseUpEvent;
		private NodeEventHandler ItemMouseClickEvent;
		private NodeEventHandler ItemMouseDoubleClickEvent;
		private NodeEventHandler ItemContextEvent;

		public event NodeEventHandler ItemMouseDown
		{
			add{ this.ItemMouseDownEvent += value; }
			remove{ this.ItemMouseDownEvent -= value; }
		}

		public event NodeEventHandler ItemMouseUp
		{
			add{ this.ItemMouseUpEvent += value; }
			remove{ this.ItemMouseUpEvent -= value; }
		}

		public event NodeEventHandler ItemMouseClick
		{
			add{ this.ItemMouseClickEvent += value; }
			remove{ this.ItemMouseClickEvent -= value; }
		}

		public event NodeEventHandler ItemMouseDoubleClick
		{
			add{ this.ItemMouseDoubleClickEvent += value; }
			remove{ this.ItemMouseDoubleClickEvent -= value; }
		}

		public event NodeEventHandler ItemContext
		{
			add{ this.ItemContextEvent += value; }
			remove{ this.ItemContextEvent -= value; }
		}

		/// <summary>
		/// Sends the image-list handle straight to the native window rather than through the
		/// ImageList property; reading Handle creates the window if it does not exist yet.
		/// </summary>
		public void AttachImageList(IntPtr imglst)
		{
			SendMessage(this.Handle, 0x1109, IntPtr.Zero, imglst);
		}

		public TreeNode HitTestNode(Point pt)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(pt);
			if(hitTest == null)
				return null;
			
			return hitTest.Node;
		}

		public TreeNode HitTestNode(int x, int y)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(x, y);
			if(hitTest == null)
				return null;
			
			return hitTest.Node;
		}

		public TreeNode DragSource
		{
			get{ return _DragSource; }
		}

		public TreeNode DropTarget
		{
			get{ return _DropTarget; }
			set
			{
				// Returning early for the same node avoids recoloring on every drag-over event
				// while the pointer stays on one node.
				if(object.ReferenceEquals(_DropTarget, value))
					return;

				if(_DropTarget != null)
				{
					// Remove the drop target apearance
					_DropTarget.ForeColor = SystemColors.WindowText;
					_DropTarget.BackColor = SystemColors.Window;
				}
				// Assign the member variable
				_DropTarget = value;
				if(_DropTarget != null)
				{
					// Set the drop target apearance
					_DropTarget.ForeColor = SystemColors.HighlightText;
					_DropTarget.BackColor = SystemColors.Highlight;
				}
			}
		}

		protected virtual void OnItemContext(TreeNode node, MouseEventArgs e)
		{
			if(ItemContextEvent != null)
				ItemContextEvent(node, e);
		}

		protected virtual void OnItemMouseClick(TreeNode node, MouseEventArgs e)
		{
			if(ItemMouseClickEvent != null)
				ItemMouseClickEvent(node, e);
		}

		protected virtual void OnItemMouseDoubleClick(TreeNode node, MouseEventArgs e)
		{
			if(ItemMouseDoubleClickEvent != null)
				ItemMouseDoubleClickEvent(node, e);
		}

		protected virtual void OnItemMouseDown(TreeNode node, MouseEventArgs e)
		{
			if(ItemMouseDownEvent != null)
				ItemMouseDownEvent(node, e);
		}

		protected virtual void OnItemMouseUp(TreeNode node, MouseEventArgs e)
		{
			// A right-button release raises ItemContext for SelectedNode, not for the node passed
			// in, and does so before the ordinary mouse-up event.
			if(ItemContextEvent != null && e.Button == MouseButtons.Right && SelectedNode != null)
				ItemContextEvent(SelectedNode, e);
			if(ItemMouseUpEvent != null)
				ItemMouseUpEvent(node, e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(e.Location);
			// Node clicks go only to ItemMouseClick; skipping the base means the standard
			// MouseClick event is not raised for them.
			if(hitTest.Node != null)
			{
				this.OnItemMouseClick(hitTest.Node, e);
				return;
			}
			base.OnMouseClick (e);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(e.Location);
			if(hitTest.Node != null)
			{
				this.OnItemMouseDoubleClick(hitTest.Node, e);
				return;
			}
			base.OnMouseDoubleClick (e);
		}

		protected override void OnBeforeLabelEdit(NodeLabelEditEventArgs e)
		{
			// An edit starts only when a mouse press or F2 has set the flag; any other edit is
			// cancelled.
			if(_AllowLabelEdit == false)
				e.CancelEdit = true;
			base.OnBeforeLabelEdit (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(e.Location);
			// A click on the +/- box is left to the base: Mono's TreeView expands and collapses there.
			if(hitTest.Node != null && hitTest.Location != TreeViewHitTestLocations.PlusMinus)
			{
				// Pressing the already selected node allows editing, while pressing another node
				// only selects it, so a first left click never opens the editor.
				if(object.ReferenceEquals(SelectedNode, hitTest.Node))
				{
					_AllowLabelEdit = true;
				}
				else
				{
					_AllowLabelEdit = false;
					this.SelectedNode = hitTest.Node;
				}

				// A non-left button always sets the flag, overriding the choice above.
				if(e.Button != MouseButtons.Left)
					_AllowLabelEdit = true;

				this.OnItemMouseDown(hitTest.Node, e);
				return;
			}
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			TreeViewHitTestInfo hitTest = this.HitTest(e.Location);
			if(hitTest.Node != null)
			{
				this.OnItemMouseUp(hitTest.Node, e);
				return;
			}
			base.OnMouseUp (e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.F2)
				this._AllowLabelEdit = true;
			base.OnKeyDown (e);
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				_DragSource = (e.Item as TreeNode);
				// Assigning the field rather than the property records the source as the target
				// without highlighting it.
				_DropTarget = _DragSource;
			}
			base.OnItemDrag (e);
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			Point pt = this.PointToClient(new Point(e.X, e.Y));
			DropTarget = HitTestNode(pt);

			// Within 10 pixels of the top or bottom edge the tree scrolls one line; with a
			// 200-pixel-high client area, Y 195 scrolls down and Y 5 scrolls up.
			if(pt.Y + 10 > ClientRectangle.Bottom)
				SendMessage(this.Handle, 0x115/*WM_VSCROLL*/, (IntPtr)1/*SB_LINEDOWN*/, IntPtr.Zero);
			else if(pt.Y < (ClientRectangle.Top + 10))
				SendMessage(this.Handle, 0x115/*WM_VSCROLL*/, (IntPtr)0/*SB_LINEUP*/, IntPtr.Zero);
			
			base.OnDragOver (e);
		}

		protected override void OnDragLeave(EventArgs e)
		{
			DropTarget = null;
			base.OnDragLeave (e);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			try
			{
				base.OnDragDrop (e);
			}
			finally
			{
				// The finally block clears the highlight even when a DragDrop handler throws.
				DropTarget = null;
			}
		}

		[DllImport("User32.dll", EntryPoint="SendMessage")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
