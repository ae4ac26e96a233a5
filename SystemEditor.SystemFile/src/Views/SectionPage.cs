/*
 * Hosts one section node inside an owning SystemView: the Back, Forward and Up buttons and the
 * Backspace key all call OwnerView.Navigate, and a drop-down lists the document's configured type
 * filters. Document must be set before Initialize, which fills that drop-down from
 * Document.Configuration.Filters. PreOpen then reapplies the document's remembered filter through
 * SwitchFilter. SwitchFilter checks the chosen item, calls the virtual OnFilterChange and stores
 * the item back on the document. Subclasses fill Workspace and use CheckFilter to decide which
 * fields a filter shows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    public partial class SectionPage : System.Windows.Forms.UserControl
    {
        SectionNode _sectionNode;
        SystemDocument _document;
        SystemView _ownerView;
        ToolStripDropDownButton _filterMenu;

        public string Caption
        {
            get { return headingBar1.Caption; }
            set { headingBar1.Caption = value; }
        }

        public Section SectionInfo
        {
            get { return _sectionNode.Section; }
        }

        public SectionNode SectionNode
        {
            get { return _sectionNode; }
            set { _sectionNode = value; }
        }

        public SystemDocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public SystemView OwnerView
        {
            get { return _ownerView; }
            set { _ownerView = value; }
        }

        public bool Backwardable
        {
            get { return BackButton.Enabled; }
            set { BackButton.Enabled = value; }
        }

        public bool Forwardable
        {
            get { return NextButton.Enabled; }
            set { NextButton.Enabled = value; }
        }

        public bool Upwardable
        {
            get { return UpButton.Enabled; }
            set { UpButton.Enabled = value; }
        }

        public SectionPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assumes the filter drop-down is the last toolbar item. MergeToolItems inserts before it
        /// to keep this true. If the last item is not a drop-down, this returns null and Initialize
        /// disables filtering.
        /// </summary>
        public virtual ToolStripDropDownButton getFilterMenu()
        {
            return ToolStrip.Items[ToolStrip.Items.Count - 1] as ToolStripDropDownButton;
        }
        public virtual void Initialize()
        {
            _filterMenu = getFilterMenu();
            // With no menu or no document there is nothing to list, so the menu is disabled when
            // present.
            if (_filterMenu == null || _document == null)
            {
                if (_filterMenu != null)
                    _filterMenu.Enabled = false;
                return;
            }
            TypeFilters typeFileters = _document.Configuration.Filters;
            EventHandler handler = new EventHandler(Filter_Click);
            ToolStripMenuItem item;
            // Each configured filter becomes an item tagged with its TypeFilter, appended after
            // the existing "Show All" item and separator.
            foreach (TypeFilter filter in typeFileters)
            {
                item = new ToolStripMenuItem(filter.Text);
                item.Tag = filter;
                item.Click += handler;
                _filterMenu.DropDownItems.Add(item);
            }
        }

        public virtual void PreOpen()
        {
            // The stored item may belong to another page's menu. Matching on Tag swaps in this
            // page's item for the same filter, so SwitchFilter checks an item that is actually in
            // this menu.
            if (_document.SelectedFilter != null)
            {
                foreach (ToolStripItem item in _filterMenu.DropDownItems)
                {
                    if (item.Tag == _document.SelectedFilter.Tag)
                    {
                        _document.SelectedFilter = item as ToolStripMenuItem;
                        break;
                    }
                }
            }
            SwitchFilter(_document.SelectedFilter);
        }

        public virtual void PreClose()
        {

        }

        public virtual void BeforeSave(ref bool cancel)
        {
        }

        public virtual void OnFilterChange(object sender, TypeFilter filter)
        {
        }

        /// <summary>
        /// The tag is a comma-separated list of filter ids. Returns true when an id equals
        /// filter.Id before any "FNONE". Otherwise returns false if "FNONE" came first or any id
        /// names a configured filter, and true if none does. Example: tag "A,B" with filter B gives
        /// true; with filter C, where A is configured, gives false; tag "X", matching no configured
        /// id, gives true.
        /// </summary>
        public bool CheckFilter(string tag, TypeFilter filter)
        {
            string[] tags = tag.Split(',');
            TypeFilters typeFilters = Document.Configuration.Filters;
            bool found = true;
            bool ok = false;
            foreach (string t in tags)
            {
                if (t == filter.Id)
                {
                    ok = true;
                    break;
                }
                if (t == "FNONE")
                {
                    found = false;
                    break;
                }
            }
            if (!ok)
            {
                foreach (string t in tags)
                {
                    foreach (TypeFilter f in typeFilters)
                    {
                        if (t == f.Id)
                        {
                            found = false;
                            break;
                        }
                    }
                    if (!found)
                        break;
                }
            }
            return found;
        }

        protected void SwitchFilter(ToolStripMenuItem selectedItem)
        {
            ToolStripMenuItem menuItem;
            // A null selection means "Show All".
            if (selectedItem == null )
                selectedItem = allFiledsToolStripMenuItem;
            // Reselecting the already-checked item returns early, so OnFilterChange is not raised
            // again.
            if ( selectedItem.Checked )  return;
            foreach (ToolStripItem item in _filterMenu.DropDownItems)
            {
                menuItem = item as ToolStripMenuItem;
                if ( menuItem != null)
                    menuItem.Checked = menuItem == selectedItem;
            }
            // "Show All" has no Tag, so subclasses receive a null filter for it.
            OnFilterChange(selectedItem, selectedItem.Tag as TypeFilter);
            _document.SelectedFilter = selectedItem;
        }

        public void MergeToolItems( ToolStrip toolbar)
        {
            // The items are copied to an array first, because inserting an item into this toolbar
            // takes it out of the source toolbar's collection.
            ToolStripItem[] items = new ToolStripItem[toolbar.Items.Count];
            toolbar.Items.CopyTo(items, 0);
            for (int i = 0; i < items.Length; i++)
            {
                // Each item goes just before the filter menu, which keeps the source order and
                // leaves the filter menu last.
                int index = ToolStrip.Items.Count - 1;
                ToolStrip.Items.Insert(index, items[i]);
            }
            toolbar.Visible = false;
        }
        private void BackButton_Click(object sender, EventArgs e)
        {
            OwnerView.Navigate( NavigateDirection.Back);
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            OwnerView.Navigate(NavigateDirection.Forward);
        }

        private void UpButton_Click(object sender, EventArgs e)
        {
            OwnerView.Navigate(NavigateDirection.Up);
        }

        private void SectionPage_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Backspace acts like the Back button.
            if (e.KeyCode == Keys.Back)
                OwnerView.Navigate(NavigateDirection.Back);
        }

        private void Filter_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            SwitchFilter(item);
        }

        public virtual void UpdateView()
        {
        }
    }
}
