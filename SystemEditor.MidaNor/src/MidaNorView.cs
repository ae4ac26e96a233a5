/*
 * Shows a document's channel tables as a tree with one plans node at the root and a child node per
 * table, and puts the page held in the selected node's Tag into the right panel. Every selection,
 * by the user or by code, goes through Tree_AfterSelect to ShowRightPage, which initializes a page
 * the first time its node is seen and records the node in HistoryRecorder unless Navigate is
 * stepping through it. The context menu adds, deletes, renames and edits tables, keeping
 * ChannelTables, the tree and the history in step and marking the document modified. Update has to
 * build the root before TableNodes can be read.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;


using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using ComboBox = System.Windows.Forms.ComboBox;
using DataGridView = System.Windows.Forms.DataGridView;
using DateTimePicker = System.Windows.Forms.DateTimePicker;

namespace SystemEditor.MidaNor
{
	public partial class MidanorView : DocumentView
	{
		/// <summary>
		/// Set only by the constructor taking a document; Update, the menu handlers and
		/// ShowRightPage all read it.
		/// </summary>
		private MidanorDocument _document;

        public override IDocument Document
        {
            get { return _document; }
        }

        /// <summary>
        /// The page now docked in the right panel; null until ShowRightPage first runs.
        /// </summary>
        GUI_Views.RightPage _activePage;

        public override IMenuItem GetMenuItem()
        {
            return null;
        }

        public GUI_Views.RightPage ActivePage
        {
            get { return _activePage; }
            set { _activePage = value; }
        }

        /// <summary>
        /// Setting a different node raises the tree's AfterSelect, which shows its page and may
        /// record history; Update, Navigate and the add and delete handlers all move through here.
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return ChannelPlans.SelectedNode; }
            set { ChannelPlans.SelectedNode = value; }
        }

		/// <summary>
		/// Children of the plans node, the table nodes in the order they were added; Nodes[0]
		/// throws until Update has added that root.
		/// </summary>
		public TreeNodeCollection TableNodes
		{
			get { return ChannelPlans.Nodes[0].Nodes; }
		}

		protected TreeNode LastNode
		{
			get
			{
				if (TableNodes.Count <= 0)
					return null;
				else
					return TableNodes[TableNodes.Count - 1];
			}
		}

        /// <summary>
        /// Holds TreeNodes, not pages, so ShowRightPage can look nodes up by reference.
        /// </summary>
        HistoryRecorder _History = new HistoryRecorder();
        bool _RecordHistory = true; // Determine whether the select behaviour can be record by history

        /// <summary>
        /// A browser-style list of visited entries with a cursor: _Current indexes the current
        /// entry and is -1 while empty; Backward and Forward move it one step and return null at
        /// either end.
        /// </summary>
        class HistoryRecorder
        {
            public bool CanBackword { get { return _Current > 0; } }
            public bool CanForward { get { return _Current + 1 < _List.Count; } }

            public object Current
            {
                get
                {
                    if (_Current == -1) return null;
                    return _List[_Current];
                }
            }

            public object Backward()
            {
                if (!CanBackword) return null;
                return _List[--_Current];
            }

            public object Forward()
            {
                if (!CanForward) return null;
                return _List[++_Current];
            }

            /// <summary>
            /// Rebuilds the list without value and with runs of the same reference collapsed, then
            /// restarts at the first entry. Example: [A, B, A, C] minus B gives [A, C] with
            /// _Current 0.
            /// </summary>
            public void Remove(object value)
            {
                System.Collections.ArrayList newList = new System.Collections.ArrayList();
                foreach (object entry in _List)
                {
                    if (!ReferenceEquals(entry, value)
                        && (newList.Count == 0 || !ReferenceEquals(newList[newList.Count - 1], entry)))
                        newList.Add(entry);
                }
                _Current = 0;
                _List = newList;
            }

            /// <summary>
            /// Records a history for backword
            /// </summary>
            public void Push(object value)
            {
                // Anything after the cursor is dropped before the append. Example: [A, B, C] at 0,
                // Push(D) removes B and C and gives [A, D] with _Current 1.
                int nextIndex = _Current + 1;
                int length = _List.Count - nextIndex;
                if (nextIndex < _List.Count)
                    // trim the forward history
                    _List.RemoveRange(nextIndex, length);
                // records current data
                _List.Add(value);
                _Current++;
            }
            /// <summary>
            /// Public so ShowRightPage can scan it for nodes already seen.
            /// </summary>
            public System.Collections.ArrayList _List = new System.Collections.ArrayList();
            private int _Current = -1;
        }

        /// <summary>
        /// Builds the plans root, whose page Tag is this view, then one child per table; selecting
        /// the root shows its page and makes the first history entry, and expanding it switches to
        /// the open-folder image.
        /// </summary>
        public override void Update()
        {
            TreeNode node = new TreeNode();
            node.ImageIndex = 1; node.SelectedImageIndex = 1;

            GUI_Views.RightPage page = new GUI_Views.PlansInfomation();
            page.Tag = this;
            page.Document = (MidanorDocument)Document;
            node.Tag = page;
            // The root page's Tag is not a table, so only the label and caption are set.
            ChangeNodeText(node, Properties.Resources.TableHeader);

            ChannelPlans.Nodes.Add(node);
            foreach (Serialize.ChannelTableBlock table in _document.ChannelTables)
                AddTableNode(table);

            SelectedNode = node;
            node.Expand();
        }

		#region Constructors
		public MidanorView()
		{
			InitializeComponent();
		}

        public MidanorView(MidanorDocument doc)
        {
            _document = doc;
            _document.BeforeSave += this.Document_BeforeSave;
            InitializeComponent();
            // Label editing is turned on only here; BeforeNodeLabelEdit still blocks the root.
            ChannelPlans.LabelEdit = true;
        }
		#endregion

		#region Event processing
        private void Document_BeforeSave(BeforeSaveCancelArgs e)
        {
        }

        #region Context menu processing

        /// <summary>
        /// Image 1 is the closed folder and 2 the open one, as keyed in the image list; table nodes
        /// keep image 0.
        /// </summary>
        private void Tree_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 1; e.Node.SelectedImageIndex = 1;
        }

        private void Tree_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 2; e.Node.SelectedImageIndex = 2;
        }

        private void Tree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            ShowRightPage(e.Node);
            // The flag is set back only after ShowRightPage has run, so a step made by Navigate is
            // not recorded but the next selection is.
            _RecordHistory = true;
        }

        /// <summary>
        /// A table's node under the plans, with its ChannelPlan page.
        /// </summary>
        private TreeNode AddTableNode(Serialize.ChannelTableBlock table)
        {
            TreeNode child = new TreeNode();
            child.ImageIndex = 0; child.SelectedImageIndex = 0;

            GUI_Views.RightPage page = new GUI_Views.ChannelPlan();
            page.Document = _document;
            page.Tag = table;
            child.Tag = page;
            // Going through ChangeNodeText keeps label, caption and TableName equal; the caller
            // adds the table to ChannelTables itself.
            ChangeNodeText(child, table.TableName);
            ChannelPlans.Nodes[0].Nodes.Add(child);
            return child;
        }

        private void Tree_ItemContext(TreeNode node, System.Windows.Forms.MouseEventArgs e)
        {
            // The plans can only get a new table; a table can also be deleted, renamed and have
            // its header fields changed.
            bool isTable = node.Parent != null;
            deleteItem.Enabled = renameItem.Enabled = isTable;
            toolStripSeparator2.Visible = propertyItem.Visible = isTable;
            NodeContext.Show(ChannelPlans, e.Location);
        }

		/// <summary>
		/// Multiplies every GUID byte plus one into a long, subtracts the current tick count and
		/// keeps the first four hex digits of the result.
		/// </summary>
		private string GenerateStringID()
		{
			long i = 1;
			Guid guid = Guid.NewGuid();
			foreach (byte b in guid.ToByteArray())
				i *= (b + 1);

			return String.Format("{0:x}", i - DateTime.Now.Ticks).Substring(0, 4);
		}

		private void NodeAddChannelPlan(object sender, EventArgs e)
		{
            // The table joins ChannelTables before its node is built; selecting the node then
            // shows its ChannelPlan page and records it in history.
            Serialize.ChannelTableBlock table = new Serialize.ChannelTableBlock(_document);
            table.TableName = GenerateStringID();
            table.Description = table.Author = table.CountryCode = string.Empty;
            _document.ChannelTables.Add(table);
            SelectedNode = AddTableNode(table);
            _document.Modified = true;
        }

        private void NodeDelete(object sender, EventArgs e)
		{
            TreeNode node = SelectedNode;
            if (node == null || node.Parent == null) return;
            // The page's Tag is the table this node stands for.
            _document.ChannelTables.Remove((Serialize.ChannelTableBlock)((GUI_Views.RightPage)node.Tag).Tag);
            // The plans are shown first, then the node leaves the history and the tree.
            SelectedNode = node.Parent;
            // Example: history [Plans, T1] at T1; selecting the plans pushes them, giving [Plans,
            // T1, Plans]; removing T1 leaves [Plans, Plans], collapsed to [Plans] at 0, so neither
            // Back nor Forward is offered.
            _History.Remove(node);
            // The history is left at the plans just shown, and the page's Back and Forward follow it.
            while (_History.CanForward) _History.Forward();
            // ActivePage is the plans page by now, because selecting the parent ran ShowRightPage.
            ActivePage.Backwardable = _History.CanBackword;
            ActivePage.Forwardable = _History.CanForward;
            // The node leaves the tree last, once it is neither selected nor in history.
            node.Remove();
            _document.Modified = true;
		}

		private void NodeRename(object sender, EventArgs e)
		{
            // Starts in-place editing; AfterNodeLabelEdit checks and applies the new name.
            if (SelectedNode != null && SelectedNode.Parent != null)
                SelectedNode.BeginEdit();
		}

		/// <summary>
		/// The table's header fields in a dialog: description, author and country code.
		/// </summary>
		private void NodeProperty(object sender, EventArgs e)
		{
            // For the plans root the page's Tag is the view, so this gives null and the dialog
            // opens only for tables.
            Serialize.ChannelTableBlock table = SelectedNode == null ? null : ((GUI_Views.RightPage)SelectedNode.Tag).Tag as Serialize.ChannelTableBlock;
            if (table == null) return;
            using (Form dlg = new Form())
            {
                dlg.Text = SelectedNode.Text;
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MinimizeBox = dlg.MaximizeBox = false;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ClientSize = new Size(300, 130);
                string[] labels = { Properties.Resources.Description, Properties.Resources.Author, Properties.Resources.CountryCode };
                string[] values = { table.Description, table.Author, table.CountryCode };
                TextBox[] boxes = new TextBox[3];
                for (int i = 0; i < 3; i++)
                {
                    Label label = new Label();
                    label.Text = labels[i];
                    label.SetBounds(10, 13 + i * 30, 110, 20);
                    boxes[i] = new TextBox();
                    boxes[i].Text = values[i];
                    boxes[i].SetBounds(125, 10 + i * 30, 165, 20);
                    dlg.Controls.Add(label);
                    dlg.Controls.Add(boxes[i]);
                }
                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(130, 100, 75, 23);
                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(215, 100, 75, 23);
                dlg.Controls.Add(ok);
                dlg.Controls.Add(cancel);
                dlg.AcceptButton = ok;
                dlg.CancelButton = cancel;
                // Cancel or closing the dialog leaves the table untouched.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                table.Description = boxes[0].Text;
                table.Author = boxes[1].Text;
                table.CountryCode = boxes[2].Text;
                _document.Modified = true;
            }
		}

		private void BeforeNodeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
            // Only tables are renamed.
            if (e.Node.Parent == null) e.CancelEdit = true;
		}

        private void AfterNodeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
            // Label is null when the user cancels the edit.
            if (e.Label == null) return;

            string text = e.Label.Trim();

            // The edit is cancelled either way: on success RenameNode has already set the trimmed
            // text, which the raw label would otherwise replace; on failure the old text stays and
            // editing reopens for another try.
            if (RenameNode(e.Node, text))
                e.CancelEdit = true;
            else
            {
                e.CancelEdit = true;
                e.Node.BeginEdit();
            }
		}

        private bool RenameNode(TreeNode node, string name)
        {
            // CheckNodeName gives 0, 1 for a name the resource pattern rejects, or 2 for a name
            // already on a sibling.
            int check = CheckNodeName(node.Text, ref name);
            if (check != 0)
            {
                if (check == 1)
                    MessageBox.Show(Properties.Resources.InvalidPlanName);
                else
                    MessageBox.Show(String.Format(Properties.Resources.DuplicateName, name));
                return false;
            }

            ChangeNodeText(node, name);
            _document.Modified = true;
            return true;
        }

        private bool IsInChannelPlans(TreeNode node)
        {
            if (ChannelPlans.Nodes.Contains(node))
                return true;
            if (TableNodes.Contains(node))
                return true;
            return false;
        }

        /// <summary>
        /// Back and Forward move the history cursor and select that node with recording off, so the
        /// step is not pushed; Up selects the parent of the current entry and records it.
        /// </summary>
        public void Navigate(NavigateDirection direction)
        {
            if (direction == NavigateDirection.Back && _History.CanBackword)
            {
                // when browsing, do not record history
                TreeNode node = _History.Backward() as TreeNode;
                if (node == null) return;
                _RecordHistory = false;
                SelectedNode = node;
            }
            else if (direction == NavigateDirection.Forward && _History.CanForward)
            {
                TreeNode node = _History.Forward() as TreeNode;
                if (node == null) return;
                _RecordHistory = false;
                SelectedNode = node;
            }
            else if (direction == NavigateDirection.Up)
            {
                // Up from the root, whose parent is null, does nothing.
                TreeNode node = _History.Current as TreeNode;
                if (node.Parent != null)
                {
                    _RecordHistory = true; // This is a drive behaviour
                    SelectedNode = node.Parent;
                }
            }
        }

        private void ChangeNodeText(TreeNode node, string name)
        {
            // Keeps the tree label, the page caption and a table's name in step.
            node.Text = name;
            ((GUI_Views.RightPage)node.Tag).Caption = name;
            Serialize.ChannelTableBlock table = ((GUI_Views.RightPage)node.Tag).Tag as Serialize.ChannelTableBlock;
            if (table != null) table.TableName = name;
        }

        /// <summary>
        /// Check up Node or Serialize.TableName
        /// </summary>
        /// <param name="original"></param>
        /// <param name="name"></param>
        /// <returns>0 - Successed, 1 - invalid, 2 - duplicate name.</returns>
        private int CheckNodeName(string original, ref string name)
        {
            Regex reg = new Regex(Properties.Resources.TablePlanNameRegexp);
            bool isMatch = reg.IsMatch(name);

            // A duplicate overrides an invalid match, so 2 wins when both hold.
            int check = isMatch ? (int)0 : (int)1;

            //-------------------
            // Check up the channel plan name
            //-------------------
            TreeNode node = SelectedNode.NextNode;
            // Scans the selected node's siblings both ways, skipping the node itself, with
            // case-sensitive equality. Example: siblings a1 and b2, renaming to b2 gives 2;
            // keeping its own name gives 0 if the pattern matches.
            for (; node != null; node = node.NextNode)
                if (node.Text == name)
                {
                    check = (int)2;
                    break;
                }
            node = SelectedNode.PrevNode;
            for (; node != null; node = node.PrevNode)
                if (node.Text == name)
                {
                    check = (int)2;
                    break;
                }

            return check;
        }

		/// <summary>
		/// Shows the right page.
		/// </summary>
		/// <param name="node">The node.</param>
        public void ShowRightPage(TreeNode node)
		{
            // Returns early when the page is already active, so it is neither recorded again nor
            // reinitialized.
            GUI_Views.RightPage targetPage = (GUI_Views.RightPage)node.Tag;
            if (ActivePage != null && ReferenceEquals(ActivePage, targetPage))
                // Not move, because it is the same page as last one
                return;

			GUI_Views.RightPage page = targetPage;
            
            // The lookup runs before Push, which would put every node in the list; a node never
            // recorded has its page initialized and parented to the right panel, and later visits
            // reuse it.
            bool hasRecord = false;
            foreach (object o in _History._List)
            {
                if (ReferenceEquals(o, node))
                {
                    hasRecord = true;
                    break;
                }
            }

            if (_RecordHistory)
                _History.Push(node);

            if (!hasRecord)
            {
                page.Document = _document;
                page.Initialize();
                page.Parent = this.splitContainer1.Panel2;
                page.OwnerView = this;
            }

            // The old page is undocked before the new one is sized to the panel, and hidden only
            // after the new one is shown and selected.
            if (ActivePage != null)
                ActivePage.Dock = DockStyle.None;

            page.Size = page.Parent.ClientSize;
            page.BringToFront();
            // Filled once visible: Mono's ListView keeps its header on top only while it is shown.
            page.Visible = true;
            page.PreOpen();
            page.Select();
            page.Backwardable = _History.CanBackword;
            page.Forwardable = _History.CanForward;

            if (ActivePage != null)
            {
                ActivePage.PreClose();
                ActivePage.Visible = false;
            }
            // Docked to fill from here on, so it follows the panel's size.
            ActivePage = page;
            ActivePage.Dock = DockStyle.Fill;
		}

		#endregion

		#endregion


    }
}
