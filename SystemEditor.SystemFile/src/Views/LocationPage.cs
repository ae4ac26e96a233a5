/*
 * Shows a location's child sections as a list and lets the user copy one child's channel tests or
 * system tests to the shared internal clipboard, then paste them over this page's own location.
 * Initialize fills one row per child SectionNode and keeps the node in the row's Tag, so the copy,
 * double-click and context-menu handlers can reach the section behind a row. Copy stores a Clone
 * of either ChannelTests or SystemTests, depending on the selected child's section id. Paste reads
 * whichever of the two types is present, ChannelTests first, and replaces the matching collection
 * of the location. Paste availability follows the clipboard's DataChanged event and the menus'
 * shared Opening handler.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;
using Resources = SystemEditor.SystemFile.Properties.Resources;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Location page, display channel test and system test.
    /// </summary>
    public class LocationPage : SectionPage
    {
        private IContainer components;
        private ToolStrip CopyToolBar;
        private ToolStripButton CopyButtonItem;
        private ToolStripButton PasteButtonItem;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Menu shown when a row is right-clicked; its Paste entry is enabled only when the
        /// clipboard holds the type matching the selected row's section.
        /// </summary>
        private ContextMenuStrip ItemContext;
        private ListViewEx ListView;
        private ColumnHeader NameHeader;
        private ColumnHeader DescriptionHeader;
        private ToolStripMenuItem CopyMenuItem;
        private ToolStripMenuItem PasteMenuItem;
        /// <summary>
        /// Menu shown on a right-click over the list; its single Paste Here entry runs the same
        /// paste handler as the item menu and the toolbar.
        /// </summary>
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem PasteBkgdMenuItem;
        

        /// <summary>
        /// Initializes a new instance of <see cref="LocationPage"/> class.
        /// </summary>
        public LocationPage()
        {
            InitializeComponent();

            // Hands the copy/paste strip to the base page's MergeToolItems; the strip is created
            // in InitializeComponent, so this call must follow it.
            MergeToolItems(CopyToolBar);

            // Runs the clipboard handler once by hand so the Paste button reflects data copied
            // before this page existed; the event subscribed below only reports later changes.
            ClipboardDataChanged(null, null);

            FileService.InternalClipboard.DataChanged += ClipboardDataChanged;
        }

        #region Private Methods

        /// <summary>
        /// Enables the toolbar Paste button when the shared clipboard holds either a ChannelTests
        /// or a SystemTests object; sender and event data are never read, which is why the
        /// constructor can pass nulls.
        /// </summary>
        private void ClipboardDataChanged(object sender, EventArgs e)
        {
            bool paste = FileService.InternalClipboard.GetDataPresent(typeof(ChannelTests));
            if (!paste)
            {
                paste = FileService.InternalClipboard.GetDataPresent(typeof(SystemTests));
            }

            this.PasteButtonItem.Enabled = paste;
        }

        /// <summary>
        /// Copies the tests of the first selected row's child section; a row whose Tag is not a
        /// SectionNode returns before the clipboard is touched.
        /// </summary>
        private void OnCopyItem(object sender, EventArgs e)
        {
            if (this.ListView.SelectedIndices.Count == 0)
            {
                return;
            }

            ListViewItem item = ListView.SelectedItems[0];

            SectionNode sectionNode = item.Tag as SectionNode;
            if (sectionNode == null)
            {
                return;
            }

            // The row's node must sit under a LocationNode, whose id picks the LocationSetup that
            // supplies the tests.
            LocationNode parent = sectionNode.Parent as LocationNode;
            LocationSetup location = sectionNode.Document.Locations[parent.LocatoinId];

            // clear the internal clipboard
            FileService.InternalClipboard.Clear();

            // Because the clipboard was just cleared, it ends up holding at most one of the two
            // test types, and a section id other than these two leaves it empty.
            if (sectionNode.Section.Id == "CHSL")
            {
                object clone = location.ChannelTests.Clone();
                FileService.InternalClipboard.SetData(clone);
            }
            else if (sectionNode.Section.Id == "LMTS")
            {
                object clone = location.SystemTests.Clone();
                FileService.InternalClipboard.SetData(clone);
            }
        }

        /// <summary>
        /// Pastes over the location of this page's own node, not the selected row, so it returns
        /// when the page's SectionNode is not a LocationNode. Each branch asks Yes/No with the main
        /// window as owner; on Yes it clears the location's collection and re-adds every clipboard
        /// block under its key.
        /// </summary>
        private void OnPasteItem(object sender, EventArgs e)
        {
            LocationNode node = this.SectionNode as LocationNode;
            if (node == null)
            {
                return;
            }

            LocationSetup location = node.Document.Locations[node.LocatoinId];

            ChannelTests clonedTests = FileService.InternalClipboard.GetData(typeof(ChannelTests)) as ChannelTests;
            Form mainForm = Extension.Framework.GetMainWnd();

            if (clonedTests != null)
            {
                DialogResult result = MessageBox.Show(mainForm,
                        Resources.OverwriteChannelSection,
                        Resources.SystemFile,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }

                // paste to the address
                location.ChannelTests.Clear();

                // Each block's OwnerDoc is pointed at this page's document before insertion, even
                // when the block was copied from another location.
                foreach (string key in clonedTests.Keys)
                {
                    ChannelTestBlock block = clonedTests[key];
                    block.OwnerDoc = node.Document;

                    location.ChannelTests.Add(key, block);
                }
            }
            else
            {
                // Reached only when no ChannelTests object is on the clipboard.
                SystemTests systemTests = FileService.InternalClipboard.GetData(typeof(SystemTests)) as SystemTests;
                if (systemTests != null)
                {
                    DialogResult result = MessageBox.Show(mainForm,
                            Resources.OverwriteSystemTest,
                            Resources.SystemFile,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        return;
                    }

                    // paste to the address
                    location.SystemTests.Clear();

                    foreach (string key in systemTests.Keys)
                    {
                        SystemTestBlock block = systemTests[key];
                        block.OwnerDoc = node.Document;

                        location.SystemTests.Add(key, block);
                    }

                    // refresh summary
                    foreach (SectionNode child in this.SectionNode.Items)
                    {
                        // Only the first child with id LMTS whose page already exists is
                        // refreshed; a child without a page has no view to update.
                        if (child.Section.Id == "LMTS" && child.Page != null)
                        {
                            child.Page.UpdateView();

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy needs a selection, so the toolbar Copy button follows whether any row is selected.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = this.ListView.SelectedIndices.Count > 0;
            this.CopyButtonItem.Enabled = enabled;
        }

        /// <summary>
        /// Double-clicking a row switches the editor to that row's child section.
        /// </summary>
        private void OnItemDoubleClick(ListViewItem item, MouseEventArgs e)
        {
            SectionNode sectionNode = item.Tag as SectionNode;
            if (sectionNode == null)
            {
                return;
            }

            sectionNode.SwitchTo();
        }

        #endregion

        #region SectionPage Overriden Members

        /// <summary>
        /// Initializes the component.
        /// </summary>
        public override void Initialize()
        {
            // call base class at first
            base.Initialize();

            // Initialize the icons
            ListView.SmallImageList = this.SectionNode.ImageList;

            // fill the list view with sub item
            string desc;
            PropertyList properties;
            ListViewItem item;

            // Each child section becomes one row holding its label, an image index into the list
            // assigned above, and its description. Resources.NoDescription is used when the
            // section has no properties or an empty description.
            foreach (SectionNode node in this.SectionNode.Items)
            {
                desc = Resources.NoDescription;

                properties = node.Section.Properties;
                if (properties != null
                    && properties.Description != string.Empty)
                {
                    desc = properties.Description;
                }

                item = new ListViewItem();
                item.Text = node.Label;
                item.ImageIndex = node.ImageIndex;
                item.SubItems.Add(desc);
                // The node is kept in Tag so the copy, paste-menu and double-click handlers can
                // find the section behind a row.
                item.Tag = node;

                ListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Right-clicking a row opens the item menu at the click point in the list's coordinates.
        /// </summary>
        private void OnItemMouseUp(ListViewItem item, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ItemContext.Show(item.ListView, e.Location);
            }
        }

        /// <summary>
        /// Shared Opening handler of both menus. Item Paste is enabled only when a row is selected
        /// and the clipboard type matches its section id, for example ChannelTests present and the
        /// row's id is CHSL. Paste Here is enabled whenever either type is present, because pasting
        /// targets the page's location rather than a row.
        /// </summary>
        private void OnContextOpening(object sender, CancelEventArgs e)
        {
            // check the clipboard data
            bool channelTestData = FileService.InternalClipboard.GetDataPresent(typeof(ChannelTests));
            bool systemTestData = FileService.InternalClipboard.GetDataPresent(typeof(SystemTests));
            
            if (ListView.SelectedIndices.Count > 0)
            {
                SectionNode node = this.ListView.SelectedItems[0].Tag as SectionNode;

                if ((channelTestData == true && node.Section.Id == "CHSL")
                    || (systemTestData == true && node.Section.Id == "LMTS"))
                {
                    PasteMenuItem.Enabled = true;
                }
                else
                {
                    PasteMenuItem.Enabled = false;
                }
            }
            else
            {
                PasteMenuItem.Enabled = false;
            }

            PasteBkgdMenuItem.Enabled = (channelTestData == true || systemTestData == true);
        }

        /// <summary>
        /// A right-click anywhere on the list opens the background menu holding Paste Here.
        /// </summary>
        private void OnBackgroundMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                contextMenuStrip1.Show(this.ListView, e.Location);
            }
        }
        #endregion

        #region IDisposable Overriden Members

        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Both context menus were created with components as their container, so disposing it
            // releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-generated layout. The toolbar buttons and the item-menu entries call the same
        /// OnCopyItem and OnPasteItem handlers, and both context menus share OnContextOpening. The
        /// Copy and Paste buttons start disabled until the constructor and the selection handler
        /// update them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationPage));
            this.CopyToolBar = new System.Windows.Forms.ToolStrip();
            this.CopyButtonItem = new System.Windows.Forms.ToolStripButton();
            this.PasteButtonItem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ItemContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ListView = new SystemEditor.Controls.ListViewEx();
            this.NameHeader = new System.Windows.Forms.ColumnHeader();
            this.DescriptionHeader = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PasteBkgdMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Workspace.SuspendLayout();
            this.CopyToolBar.SuspendLayout();
            this.ItemContext.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Workspace
            // 
            this.Workspace.Controls.Add(this.ListView);
            this.Workspace.Location = new System.Drawing.Point(0, 70);
            this.Workspace.Size = new System.Drawing.Size(351, 218);
            // 
            // CopyToolBar
            // 
            this.CopyToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyButtonItem,
            this.PasteButtonItem,
            this.toolStripSeparator1});
            this.CopyToolBar.Location = new System.Drawing.Point(0, 45);
            this.CopyToolBar.Name = "CopyToolBar";
            this.CopyToolBar.Size = new System.Drawing.Size(351, 25);
            this.CopyToolBar.TabIndex = 9;
            this.CopyToolBar.Text = "toolStrip1";
            // 
            // CopyButtonItem
            // 
            this.CopyButtonItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CopyButtonItem.Enabled = false;
            this.CopyButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("CopyButtonItem.Image")));
            this.CopyButtonItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CopyButtonItem.Name = "CopyButtonItem";
            this.CopyButtonItem.Size = new System.Drawing.Size(23, 22);
            this.CopyButtonItem.Text = "&Copy";
            this.CopyButtonItem.Click += new System.EventHandler(this.OnCopyItem);
            // 
            // PasteButtonItem
            // 
            this.PasteButtonItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PasteButtonItem.Enabled = false;
            this.PasteButtonItem.Image = ((System.Drawing.Image)(resources.GetObject("PasteButtonItem.Image")));
            this.PasteButtonItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PasteButtonItem.Name = "PasteButtonItem";
            this.PasteButtonItem.Size = new System.Drawing.Size(23, 22);
            this.PasteButtonItem.Text = "&Paste";
            this.PasteButtonItem.Click += new System.EventHandler(this.OnPasteItem);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ItemContext
            // 
            this.ItemContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyMenuItem,
            this.PasteMenuItem});
            this.ItemContext.Name = "ItemContext";
            this.ItemContext.Size = new System.Drawing.Size(102, 48);
            this.ItemContext.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextOpening);
            // 
            // CopyMenuItem
            // 
            this.CopyMenuItem.Name = "CopyMenuItem";
            this.CopyMenuItem.Size = new System.Drawing.Size(101, 22);
            this.CopyMenuItem.Text = "&Copy";
            this.CopyMenuItem.Click += new System.EventHandler(this.OnCopyItem);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Size = new System.Drawing.Size(101, 22);
            this.PasteMenuItem.Text = "&Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.OnPasteItem);
            // 
            // ListView
            // 
            this.ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.NameHeader,
            this.DescriptionHeader});
            this.ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListView.DropTarget = null;
            this.ListView.HideSelection = false;
            this.ListView.Location = new System.Drawing.Point(0, 0);
            this.ListView.Name = "ListView";
            this.ListView.Size = new System.Drawing.Size(351, 218);
            this.ListView.Sortable = false;
            this.ListView.SubItemEditing = false;
            this.ListView.TabIndex = 0;
            this.ListView.UseCompatibleStateImageBehavior = false;
            this.ListView.View = System.Windows.Forms.View.Details;
            this.ListView.ItemMouseDoubleClick += new SystemEditor.Controls.ItemEventHandler(this.OnItemDoubleClick);
            this.ListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnBackgroundMouseUp);
            this.ListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            this.ListView.ItemMouseUp += new SystemEditor.Controls.ItemEventHandler(this.OnItemMouseUp);
            // 
            // NameHeader
            // 
            this.NameHeader.Text = "Name";
            this.NameHeader.Width = 150;
            // 
            // DescriptionHeader
            // 
            this.DescriptionHeader.Text = "Description";
            this.DescriptionHeader.Width = 300;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PasteBkgdMenuItem});
            this.contextMenuStrip1.Name = "ItemContext";
            this.contextMenuStrip1.Size = new System.Drawing.Size(128, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextOpening);
            // 
            // PasteBkgdMenuItem
            // 
            this.PasteBkgdMenuItem.Name = "PasteBkgdMenuItem";
            this.PasteBkgdMenuItem.Size = new System.Drawing.Size(127, 22);
            this.PasteBkgdMenuItem.Text = "&Paste Here";
            this.PasteBkgdMenuItem.Click += new System.EventHandler(this.OnPasteItem);
            // 
            // LocationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CopyToolBar);
            this.Name = "LocationPage";
            this.Controls.SetChildIndex(this.CopyToolBar, 0);
            this.Controls.SetChildIndex(this.Workspace, 0);
            this.Workspace.ResumeLayout(false);
            this.CopyToolBar.ResumeLayout(false);
            this.CopyToolBar.PerformLayout();
            this.ItemContext.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
