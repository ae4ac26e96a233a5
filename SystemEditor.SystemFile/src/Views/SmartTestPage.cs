/*
 * A Windows Forms page lists the locations of one smart-test node in a single-column list view and
 * lets the user add, delete, rename, open, copy, paste and reorder them. Each row's Tag holds its
 * LocationNode. Adding, deleting, pasting and moving keep the rows, the document's ushort-keyed
 * Locations map and the child nodes under SectionNode in step. After each of those changes,
 * UpdateLocationIds rewrites Document._LocationIds from the row order, and BeforeSave does so once
 * more. Copy and paste go through InternalClipboard as a private TestPlans list, and Paste is
 * enabled through the clipboard's DataChanged event.
 */
using System;
using System.Windows.Forms;
using SystemEditor;
using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
	/// <summary>
	/// Page for the locations of one smart test. The order of the list view rows is the order
	/// written to the file, and the node tree under SectionNode is kept in that same order.
	/// </summary>
	public class SmartTestPage : SectionPage
    {
		#region Fields 
		/// <summary>
		/// Both context menus are created with this container in InitializeComponent, so Dispose
		/// releases them through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private ContextMenuStrip ItemContext;
        private ToolStripMenuItem DeleteMenuItem;
        private ToolStrip ToolBar;
        private ToolStripButton NewButton;
        private ToolStripButton DeleteButton;
        /// <summary>
        /// Each row's Tag holds the LocationNode it shows, and the handlers read the node back from
        /// there rather than from the tree.
        /// </summary>
        private SystemEditor.Controls.ListViewEx ListView;
        private ColumnHeader NameColumn;
        private ToolStripMenuItem OpenMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem RenameMenuItem;
        private ToolStripMenuItem CopyMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ContextMenuStrip FolderContext;
        private ToolStripMenuItem NewMenuItem;
        private ToolStripMenuItem PasteMenuItem;
        private ToolStripSeparator Separator;
        private ToolStripButton CopyButton;
        private ToolStripButton PasteButton;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem SelectAllMenuItem;
        private ToolStripButton MoveUpButton;
        private ToolStripButton MoveDownButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MoveUpMenuItem;
        private ToolStripMenuItem MoveDownMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        #endregion Fields

        #region Private Classes
        /// <summary>
        /// Private type used as the clipboard format, so Paste only lights up for data copied from
        /// a page of this type.
        /// </summary>
        private class TestPlans : System.Collections.Generic.List<LocationSetup> { }
        #endregion Private Classes

		#region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTestPage" /> class.
        /// </summary>
        public SmartTestPage()
        {
            // This has to run first, because the clipboard check below writes to PasteButton and
            // PasteMenuItem, which InitializeComponent creates.
            InitializeComponent();
            MergeToolItems(ToolBar);
            // Sets the Paste state for whatever the clipboard already holds when the page is
            // built, before any change event arrives.
            ClipboardDataChanged(null, null);

            // From here on, every clipboard change re-evaluates Paste through the same handler.
            InternalClipboard.DataChanged += new EventHandler(ClipboardDataChanged);
        }

		#endregion Constructors 

		#region Methods (22) 

		#region Public Methods (1) 

        /// <summary>
        /// Fills the rows from SectionNode in its child order, so the row order and the tree order
        /// start out equal.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Rows come only from a SmartTestNode; for any other section node the list stays
            // empty.
            SmartTestNode node = SectionNode as SmartTestNode;
            if (node != null)
            {
                // The node's image list is attached before rows are added, so the ImageIndex set
                // by CreateItem points into it.
                ListView.SmallImageList = node.ImageList;
                // The foreach casts every child to LocationNode, so a child of another type throws
                // here.
                foreach (LocationNode child in node.Items)
                {
                    System.Windows.Forms.ListViewItem item = CreateItem(child);
                    ListView.Items.Add(item);
                }
            }
            // With nothing selected yet, this disables Copy, Delete, Rename, Move and Open.
            OnSelectedItemChanged(null, null);
        }

		#endregion Public Methods 

		#region Protected Methods (1) 

        /// <summary>
        /// Disposes the designer container, and with it both context menus, before the base control
        /// does its own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#endregion Protected Methods 

		#region Private Methods (20) 

            /// <summary>
            /// Builds a row for a location node: text from LocationName, icon index from the node,
            /// and the node itself in Tag, which every other handler here uses to reach the node
            /// and its LocatoinId.
            /// </summary>
            private System.Windows.Forms.ListViewItem CreateItem(LocationNode node)
        {
            System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
            item.Text = node.LocationName;
            item.ImageIndex = node.ImageIndex;
            item.Tag = node;
            return item;
        }

        /// <summary>
        /// Rebuilds the id order after the base call, so the save writes ids in the current row
        /// order.
        /// </summary>
        public override void BeforeSave(ref bool cancel)
        {
            base.BeforeSave(ref cancel);
            UpdateLocationIds();
        }

        /// <summary>
        /// Called after each change of the rows as well, so the document saves them whichever page
        /// is shown at the save.
        /// </summary>
        void UpdateLocationIds()
        {
            // The saved id order is rebuilt from the list view rows, not from Document.Locations,
            // so moving a row changes the file order. Rows without a LocationNode tag are left
            // out.
            Document._LocationIds.Clear();
            foreach (System.Windows.Forms.ListViewItem item in ListView.Items)
            {
                LocationNode node = item.Tag as LocationNode;
                if (node != null)
                {
                    Document._LocationIds.Add(node.LocatoinId);
                }
            }
        }

        /// <summary>
        /// Returns the lowest id not yet used as a key. For example, with ids 0, 1 and 3 in use it
        /// returns 2.
        /// </summary>
        ushort GetFreeLocationId()
        {
            // Starts at 0 and steps up until it finds a free key, so with no locations it returns
            // 0.
            ushort serial = 0;
            while (Document.Locations.ContainsKey(serial)) serial++;
            return serial;
        }

        private void OnInsertItem(object sender, EventArgs e)
        {
            // The lowest free id becomes both the map key and the number formatted into the
            // default name.
            ushort sn = GetFreeLocationId();
            string name = String.Format(Resources.NewLocationName, sn);
            // The document entry is stored before the node and row are built, so the id is already
            // taken when the row appears.
            Document.Locations[sn] = Document.CreateLocation(sn, name);

            // The "LOCA" id makes SectionsFactory open a LocationPage for this node.
            Section section = SectionInfo.MemberClone();
            section.Id = "LOCA";
            LocationNode node = new LocationNode(Document, section, sn, name);
            SectionNode.Items.Add(node);
            System.Windows.Forms.ListViewItem item = CreateItem(node);
            ListView.Items.Add(item);

            // Only the new row stays selected, and it opens straight into name editing.
            ListView.SelectedItems.Clear();
            item.Selected = true;
            item.Focused = true;
            // The id order is refreshed before editing starts, so a cancelled rename still leaves
            // the new location in the saved order.
            UpdateLocationIds();
            item.BeginEdit();
        }

        private void OnDeleteItem(object sender, EventArgs e)
        {
            // The row, the document's location entry and the tree node are removed together.
            // Modified is set only when the row carried a LocationNode.
            foreach (System.Windows.Forms.ListViewItem item in ListView.SelectedItems)
            {
                LocationNode node = item.Tag as LocationNode;
                item.Remove();
                if (node != null)
                {
                    Document.Locations.Remove(node.LocatoinId);
                    node.Remove();
                    Document.Modified = true;
                }
            }
            // Run once after the loop, so the saved order drops every removed row at once.
            UpdateLocationIds();
            // Reselecting the focused row keeps the button state in step with the list.
            if (ListView.FocusedItem != null) ListView.FocusedItem.Selected = true;
        }

        private void OnOpenItem(object sender, EventArgs e)
        {
            // Opening needs exactly one selected row, so zero or several do nothing.
            if (ListView.SelectedItems.Count != 1) return;
            System.Windows.Forms.ListViewItem item = ListView.SelectedItems[0];
            // The row's node is handed to its own SwitchTo, and a row whose Tag is not a
            // SectionNode is ignored.
            SectionNode node = item.Tag as SectionNode;
            if (node == null) return;
            node.SwitchTo();
        }

        private void OnItemDoubleClick(System.Windows.Forms.ListViewItem item, MouseEventArgs e)
        {
            // The clicked item is not used, so opening goes by the current selection.
            OnOpenItem(null, null);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Keeps the single column just inside the page: a page 520 pixels wide gives a column
            // of 500.
            NameColumn.Width = Width - 20;
        }

        private void OnSelectedItemChanged(object sender, EventArgs e)
        {
            // Copy, Delete, Rename and the Move buttons follow the selection. New and Paste are
            // not set here because they do not depend on a selected row.
            if (ListView.SelectedItems.Count == 0)
            {
                CopyMenuItem.Enabled = CopyButton.Enabled = false;
                DeleteMenuItem.Enabled = DeleteButton.Enabled = false;
                RenameMenuItem.Enabled = false;
                MoveUpButton.Enabled = MoveDownButton.Enabled = false;
            }
            else
            {
                CopyMenuItem.Enabled = CopyButton.Enabled = true;
                DeleteMenuItem.Enabled = DeleteButton.Enabled = true;
                RenameMenuItem.Enabled = true;
                MoveUpButton.Enabled = MoveDownButton.Enabled = true;
            }
            // Open needs exactly one row, which matches the check in OnOpenItem.
            OpenMenuItem.Enabled = ListView.SelectedItems.Count == 1;
        }

        private void ListView_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete with nothing selected still goes through OnDeleteItem. Its loop is empty, so
            // no rows change, and only the id order is rebuilt.
            if (e.KeyCode == Keys.Delete)
            {
                OnDeleteItem(null, null);
            }
            // Alt+Up and Alt+Down reorder rows the same way as the Move buttons.
            if (e.Alt && e.KeyCode == Keys.Up) OnMoveUp(sender, e);
            if (e.Alt && e.KeyCode == Keys.Down) OnMoveDown(sender, e);
        }

        private void OnRenameItem(object sender, EventArgs e)
        {
            // Uses the focused row, not the selection. The result of the edit arrives in
            // AfterItemLableEdit.
            System.Windows.Forms.ListViewItem item = ListView.FocusedItem;
            if (item == null) return;
            item.BeginEdit();
        }

        private void AfterItemLableEdit(object sender, LabelEditEventArgs e)
        {
            System.Windows.Forms.ListViewItem item = ListView.Items[e.Item];
            LocationNode node = item != null ? item.Tag as LocationNode : null;
            // A null Label means the edit was cancelled. Empty or unchanged names are rejected as
            // well.
            if (item == null || node == null || e.Label == null || e.Label == string.Empty || e.Label == item.Text)
            {
                e.CancelEdit = true;
                return;
            }

            // The name is held in three places (node label, node name and document header), and
            // all three must match.
            node.Label = e.Label;
            node.LocationName = e.Label;
            LocationSetup location = Document.Locations[node.LocatoinId];
            // The document header name is what a later paste reads as the copy's name, so it must
            // hold the new name as well.
            location.HeaderInfo.Name = e.Label;
        }

        private void ClipboardDataChanged(object sender, EventArgs e)
        {
            // Paste is enabled only while the internal clipboard holds a TestPlans list.
            bool enable = InternalClipboard.GetDataPresent(typeof(TestPlans));
            // One value drives both the toolbar button and the context menu item.
            PasteButton.Enabled = PasteMenuItem.Enabled = enable;
        }

        private void OnDragItem(object sender, ItemDragEventArgs e)
        {
        }

        private void OnDropItem(object sender, EventArgs e)
        {

        }

        private void OnCopyItems(object sender, EventArgs e)
        {
            // The list is created as TestPlans so that ClipboardDataChanged and OnPasteItems can
            // find it by that type.
            TestPlans data = new TestPlans();
            foreach (System.Windows.Forms.ListViewItem item in ListView.SelectedItems)
            {
                LocationNode node = item.Tag as LocationNode;
                // Only references go onto the clipboard. Each paste clones them and gives every
                // copy a new id.
                data.Add(Document.Locations[node.LocatoinId]);
            }
            InternalClipboard.Clear();
            InternalClipboard.SetData(data);
        }

        private void OnPasteItems(object sender, EventArgs e)
        {
            TestPlans plans;
            // The lookup uses the same private type that OnCopyItems stores.
            plans = InternalClipboard.GetData(typeof(TestPlans)) as TestPlans;

            // Clearing the selection first leaves exactly the pasted rows selected.
            ListView.SelectedItems.Clear();
            foreach (LocationSetup source in plans)
            {
                // All changes below are made on the clone, and a source whose Clone is not a
                // LocationSetup is skipped.
                LocationSetup plan = source.Clone() as LocationSetup;
                if (plan == null) continue;

                string name = plan.HeaderInfo.Name;
                // The original name is tried first, so a paste keeps the name unchanged when no
                // row starts with that text, for example when pasting into a page with no matching
                // rows.
                string nameversal = name;
                int appendix = 1;
                // FindItemWithText matches by prefix, so a row that only starts with the candidate
                // name also counts as taken. The first try uses an empty number, and later tries
                // use "(2) ", "(3) " and so on.
                while (ListView.FindItemWithText(nameversal) != null)
                {
                    string indexstr = appendix > 1 ? String.Format("({0}) ", appendix) : "";
                    nameversal = String.Format(Resources.CopyNumOfFilename, indexstr, name);
                    appendix++;
                }

                // Asked again for each pasted item, after the previous one was added, so every
                // copy gets a distinct id that Add will accept.
                ushort id = GetFreeLocationId();
                // The header id is set to the same value as the map key and the node's id, so all
                // three agree.
                plan.HeaderInfo.ID = id;
                plan.HeaderInfo.Name = nameversal;
                // The clone may come from another document, so it is tied to this one.
                plan.OwnerDoc = Document;
                Document.Locations.Add(id, plan);

                Section section = SectionInfo.MemberClone();
                section.Id = "LOCA";
                LocationNode node = new LocationNode(Document, section, id, nameversal);
                SectionNode.Items.Add(node);
                System.Windows.Forms.ListViewItem item = CreateItem(node);
                ListView.Items.Add(item);
                item.Selected = true;
            }
            // One rebuild after the loop puts every pasted id at the end of the saved order,
            // matching the rows added at the bottom.
            UpdateLocationIds();
        }

        private void OnItemContext(System.Windows.Forms.ListViewItem item, MouseEventArgs e)
        {
            // Opens the item menu at the mouse position, which is given in list view coordinates.
            ItemContext.Show(ListView, e.Location);
        }

        private void OnWorkspaceMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right-click opens this menu. Its visible entries, New and Paste, need no
            // selected row.
            if (e.Button == MouseButtons.Right)
            {
                FolderContext.Show(ListView, e.Location);
            }
        }

        private void OnSelectAll(object sender, System.EventArgs e)
        {
            // Reached only from SelectAllMenuItem, which InitializeComponent creates hidden.
            ListView.SelectAll();
        }

        private void OnMoveUp(object sender, EventArgs e)
        {
            // MultiSelect is off, so only the first selected row moves.
            if (ListView.SelectedItems.Count < 1) return;
            System.Windows.Forms.ListViewItem item = ListView.SelectedItems[0];

            int index = ListView.Items.IndexOf(item);
            // IndexOf gives 0 for the top row, which cannot move up, and -1 for a row not in the
            // list, so both return here.
            if (index < 1) return;

            // The same row object is reinserted rather than recreated, so its Tag still holds the
            // same node.
            ListView.Items.Remove(item);
            ListView.Items.Insert(index - 1, item);
            ListView.FocusedItem = item;

            LocationNode node = item.Tag as LocationNode;
            // The list view index is reused for the parent's item list, which relies on both lists
            // holding the same order.
            node.Parent.Items.Remove(node);
            node.Parent.Items.Insert(index - 1, node);
            UpdateLocationIds();
            // Reordering counts as a change, because the saved id order follows the rows.
            Document.Modified = true;
        }

        private void OnMoveDown(object sender, EventArgs e)
        {
            if (ListView.SelectedItems.Count < 1) return;
            System.Windows.Forms.ListViewItem item = ListView.SelectedItems[0];

            int index = ListView.Items.IndexOf(item);
            // The last row cannot move down. With 5 rows, index 4 is greater than 3, so the method
            // returns.
            if (index > ListView.Items.Count - 2) return;

            ListView.Items.Remove(item);
            // With 5 rows, the row at index 2 goes to 3: removal leaves 4 rows, and Insert at 3
            // places it after the row that was at index 3.
            ListView.Items.Insert(index + 1, item);
            ListView.FocusedItem = item;

            LocationNode node = item.Tag as LocationNode;
            // The tree node moves to the same index as the row, which keeps the tree in file
            // order.
            node.Parent.Items.Remove(node);
            node.Parent.Items.Insert(index + 1, node);
            UpdateLocationIds();
            Document.Modified = true;
        }

        #region Component Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartTestPage));
            this.NameColumn = new System.Windows.Forms.ColumnHeader();
            this.ItemContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MoveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveDownMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBar = new System.Windows.Forms.ToolStrip();
            this.NewButton = new System.Windows.Forms.ToolStripButton();
            this.CopyButton = new System.Windows.Forms.ToolStripButton();
            this.PasteButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteButton = new System.Windows.Forms.ToolStripButton();
            this.Separator = new System.Windows.Forms.ToolStripSeparator();
            this.MoveUpButton = new System.Windows.Forms.ToolStripButton();
            this.MoveDownButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ListView = new SystemEditor.Controls.ListViewEx();
            this.FolderContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.NewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemContext.SuspendLayout();
            this.ToolBar.SuspendLayout();
            this.FolderContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // Workspace
            // 
            this.Workspace.Size = new System.Drawing.Size(520, 295);
            // 
            // NameColumn
            // 
            this.NameColumn.Text = "Name";
            this.NameColumn.Width = 200;
            // 
            // ItemContext
            // 
            this.ItemContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.toolStripSeparator1,
            this.CopyMenuItem,
            this.toolStripMenuItem1,
            this.MoveUpMenuItem,
            this.MoveDownMenuItem,
            this.toolStripSeparator3,
            this.RenameMenuItem,
            this.DeleteMenuItem});
            this.ItemContext.Name = "contextMenuStrip1";
            this.ItemContext.Size = new System.Drawing.Size(131, 154);
            // 
            // OpenMenuItem
            // 
            this.OpenMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OpenMenuItem.Name = "OpenMenuItem";
            this.OpenMenuItem.Size = new System.Drawing.Size(130, 22);
            this.OpenMenuItem.Text = "&Open";
            this.OpenMenuItem.Click += new System.EventHandler(this.OnOpenItem);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(127, 6);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Size = new System.Drawing.Size(130, 22);
            this.CopyMenuItem.Text = "&Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.OnCopyItems);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(127, 6);
            // 
            // MoveUpMenuItem
            // 
            this.MoveUpMenuItem.Name = "MoveUpMenuItem";
            this.MoveUpMenuItem.Size = new System.Drawing.Size(130, 22);
            this.MoveUpMenuItem.Text = "Move &Up";
            this.MoveUpMenuItem.Click += new System.EventHandler(this.OnMoveUp);
            // 
            // MoveDownMenuItem
            // 
            this.MoveDownMenuItem.Name = "MoveDownMenuItem";
            this.MoveDownMenuItem.Size = new System.Drawing.Size(130, 22);
            this.MoveDownMenuItem.Text = "Move Do&w&n";
            this.MoveDownMenuItem.Click += new System.EventHandler(this.OnMoveDown);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(127, 6);
            // 
            // RenameMenuItem
            // 
            this.RenameMenuItem.Name = "RenameMenuItem";
            this.RenameMenuItem.Size = new System.Drawing.Size(130, 22);
            this.RenameMenuItem.Text = "&Rename";
            this.RenameMenuItem.Click += new System.EventHandler(this.OnRenameItem);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(130, 22);
            this.DeleteMenuItem.Text = "&Delete";
            this.DeleteMenuItem.Click += new System.EventHandler(this.OnDeleteItem);
            // 
            // ToolBar
            // 
            this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewButton,
            this.CopyButton,
            this.PasteButton,
            this.DeleteButton,
            this.Separator,
            this.MoveUpButton,
            this.MoveDownButton,
            this.toolStripSeparator2});
            this.ToolBar.Location = new System.Drawing.Point(0, 45);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.Size = new System.Drawing.Size(520, 25);
            this.ToolBar.TabIndex = 3;
            this.ToolBar.Text = "toolStrip1";
            // 
            // NewButton
            // 
            this.NewButton.Image = ((System.Drawing.Image)(resources.GetObject("NewButton.Image")));
            this.NewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.NewButton.Name = "NewButton";
            this.NewButton.Size = new System.Drawing.Size(48, 22);
            this.NewButton.Text = "New";
            this.NewButton.Click += new System.EventHandler(this.OnInsertItem);
            // 
            // CopyButton
            // 
            this.CopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyButton.Image = ((System.Drawing.Image)(resources.GetObject("CopyButton.Image")));
            this.CopyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopyButton.Name = "CopyButton";
            this.CopyButton.Size = new System.Drawing.Size(23, 22);
            this.CopyButton.Text = "&Copy";
            this.CopyButton.Click += new System.EventHandler(this.OnCopyItems);
            // 
            // PasteButton
            // 
            this.PasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PasteButton.Image = ((System.Drawing.Image)(resources.GetObject("PasteButton.Image")));
            this.PasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PasteButton.Name = "PasteButton";
            this.PasteButton.Size = new System.Drawing.Size(23, 22);
            this.PasteButton.Text = "&Paste";
            this.PasteButton.Click += new System.EventHandler(this.OnPasteItems);
            // 
            // DeleteButton
            // 
            this.DeleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.DeleteButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Image_Remove;
            this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(23, 22);
            this.DeleteButton.Text = "&Delete";
            this.DeleteButton.Click += new System.EventHandler(this.OnDeleteItem);
            // 
            // Separator
            // 
            this.Separator.Name = "Separator";
            this.Separator.Size = new System.Drawing.Size(6, 25);
            // 
            // MoveUpButton
            // 
            this.MoveUpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MoveUpButton.Image = ((System.Drawing.Image)(resources.GetObject("MoveUpButton.Image")));
            this.MoveUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.Size = new System.Drawing.Size(23, 22);
            this.MoveUpButton.Text = "toolStripButton1";
            this.MoveUpButton.ToolTipText = "Move Up";
            this.MoveUpButton.Click += new System.EventHandler(this.OnMoveUp);
            // 
            // MoveDownButton
            // 
            this.MoveDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MoveDownButton.Image = ((System.Drawing.Image)(resources.GetObject("MoveDownButton.Image")));
            this.MoveDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.Size = new System.Drawing.Size(23, 22);
            this.MoveDownButton.Text = "toolStripButton2";
            this.MoveDownButton.ToolTipText = "Move Down";
            this.MoveDownButton.Click += new System.EventHandler(this.OnMoveDown);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ListView
            // 
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameColumn});
            this.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView.DropTarget = null;
            this.ListView.HideSelection = false;
            this.ListView.LabelEdit = true;
            this.ListView.Location = new System.Drawing.Point(0, 70);
            this.ListView.MultiSelect = false;
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(520, 270);
            this.ListView.Sortable = false;
            this.ListView.SubItemEditing = false;
            this.ListView.TabIndex = 4;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            this.ListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.AfterItemLableEdit);
            this.ListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListView_KeyDown);
            this.ListView.ItemContext += new SystemEditor.Controls.ItemEventHandler(this.OnItemContext);
            this.ListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragItem);
            this.ListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnWorkspaceMouseUp);
            this.ListView.ItemMouseDoubleClick += new SystemEditor.Controls.ItemEventHandler(this.OnItemDoubleClick);
            this.ListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedItemChanged);
            // 
            // FolderContext
            // 
            this.FolderContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewMenuItem,
            this.toolStripMenuItem3,
            this.PasteMenuItem,
            this.SelectAllMenuItem});
            this.FolderContext.Name = "FolderContext";
            this.FolderContext.Size = new System.Drawing.Size(118, 76);
            // 
            // NewMenuItem
            // 
            this.NewMenuItem.Name = "NewMenuItem";
            this.NewMenuItem.Size = new System.Drawing.Size(117, 22);
            this.NewMenuItem.Text = "&New";
            this.NewMenuItem.Click += new System.EventHandler(this.OnInsertItem);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(114, 6);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Size = new System.Drawing.Size(117, 22);
            this.PasteMenuItem.Text = "&Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.OnPasteItems);
            // 
            // SelectAllMenuItem
            // 
            this.SelectAllMenuItem.Name = "SelectAllMenuItem";
            this.SelectAllMenuItem.Size = new System.Drawing.Size(117, 22);
            this.SelectAllMenuItem.Text = "Select All";
            this.SelectAllMenuItem.Visible = false;
            this.SelectAllMenuItem.Click += new System.EventHandler(this.OnSelectAll);
            // 
            // SmartTestPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ListView);
            this.Controls.Add(this.ToolBar);
            this.Name = "SmartTestPage";
            this.Size = new System.Drawing.Size(520, 340);
            this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
            this.Controls.SetChildIndex(this.Workspace, 0);
            this.Controls.SetChildIndex(this.ToolBar, 0);
            this.Controls.SetChildIndex(this.ListView, 0);
            this.ItemContext.ResumeLayout(false);
            this.ToolBar.ResumeLayout(false);
            this.ToolBar.PerformLayout();
            this.FolderContext.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

		#endregion Private Methods 

		#endregion Methods 
    }
}
