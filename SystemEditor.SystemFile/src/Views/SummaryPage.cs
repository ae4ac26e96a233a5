/*
 * Lists the child sections of this page's node in a two-column list of name and description.
 * Double-clicking an item switches to that section. The list is filled in Initialize when InitList
 * is set, and is attached to the workspace either way.
 */
using System;
using SystemEditor.Controls;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    public class SummaryPage:SectionPage
    {
        protected ListViewEx ListView;
        /// <summary>
        /// A subclass can clear this to keep the list empty while still showing it.
        /// </summary>
        protected Boolean InitList = true;
        public SummaryPage()
        {
            ListView = new ListViewEx();
            ListView.Dock = DockStyle.Fill;
            ListView.FullRowSelect = true;
            ListView.View = View.Details;
            ListView.ItemMouseDoubleClick += OnItemDoubleClick;
            ListView.Columns.Add(Properties.Resources.Name, 150);
            ListView.Columns.Add(Properties.Resources.Description, 300);
        }

        private void OnItemDoubleClick(ListViewItem item, MouseEventArgs e)
        {
            SectionNode node = item.Tag as SectionNode;
            if (node == null)
                return;
            node.SwitchTo();
        }

        public override void Initialize()
        {
            base.Initialize();
            if (InitList)
            {
                ListView.SmallImageList = this.SectionNode.ImageList;
                foreach (SectionNode node in this.SectionNode.Items)
                {
                    String description = Properties.Resources.NoDescription;
                    PropertyList list = node.Section.Properties;
                    // The stock text is used when a section has no property list or an empty
                    // description.
                    if (list != null && list.Description != String.Empty)
                        description = list.Description;
                    ListViewItem item = new ListViewItem();
                    item.Text = node.Label;
                    item.ImageIndex = node.ImageIndex;
                    item.SubItems.Add(description);
                    // The node is kept in the Tag so the double-click handler can switch to it;
                    // items without one are ignored.
                    item.Tag = node;

                    ListView.Items.Add(item);
                }
                
            }
            ListView.Parent = Workspace;
        }
    }
}
