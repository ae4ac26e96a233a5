/*
 * A browsing dialog that starts at RootFolder, lists folder contents with a ".." row for going
 * back up, and lets the user pick files, optionally naming a sub folder to import into. Subclasses
 * configure it through its properties and react by overriding OnImport. OnImport runs after the
 * Import button has copied the selected rows into SelectedItems. ImportToSubFolder is also
 * overridable, and the base version ignores writes. DisplayFolder keeps the parent stack and
 * current folder consistent during navigation, and CheckImportEnabled recomputes the button state
 * whenever the selection or the sub folder text changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using SystemEditor.Controls;

namespace SystemEditor.FileService {
    public partial class ImportFileDialog : Form {

        IFolderItem _RootFolder;
        IFolderItem _CurrentFolder;
        /// <summary>
        /// Folders above the displayed one, nearest on top; only DisplayFolder changes it.
        /// </summary>
        Stack<IFolderItem> _ParentFolders = new Stack<IFolderItem>();

        FileItems _SelectedItems = new FileItems();

        string _Filter;
        /// <summary>
        /// Sub folder name, replaced by the normalized text while the option is checked.
        /// </summary>
        string _ImportFolder = string.Empty;
        bool _InitSelectAll = true;

        public ImportFileDialog() {
            InitializeComponent();
        }

        public string DescriptionText {
            get { return SelectTips.Text; }
            set { SelectTips.Text = value; }
        }

        public string ActionText {
            get { return ImportButton.Text; }
            set { ImportButton.Text = value; }
        }

        [Browsable(false)]
        public IFolderItem RootFolder {
            get { return _RootFolder; }
            set { _RootFolder = value; }
        }

        [Browsable(false)]
        public FileItems SelectedItems {
            get { return _SelectedItems; }
        }

        [DefaultValue(true)]
        public bool MultiSelect {
            get { return FileListView.MultiSelect; }
            set { FileListView.MultiSelect = value; }
        }

        [DefaultValue(true)]
        public bool InitSelectAll {
            get { return _InitSelectAll; }
            set { _InitSelectAll = value; }
        }

        /// <summary>
        /// Setting a different filter redisplays the current folder at once; before the dialog
        /// loads, the current folder is null, so this only clears the list.
        /// </summary>
        public string Filter {
            get { return _Filter; }
            set {
                if (_Filter != value) {
                    _Filter = value;
                    DisplayFolder(_CurrentFolder);
                }
            }
        }

        public string SubDirectory {
            get { return _ImportFolder; }
            set { _ImportFolder = value; }
        }

        [Browsable(false)]
        protected virtual bool ImportToSubFolder {
            get { return false; }
            set { }
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);

            IntPtr handle = SystemImages.SmallImageList.Handle;
            FileListView.AttachImageList(handle);

            // When true, this fires OnOptionChanged, which enables the text box and fills it with
            // SubDirectory.
            SubFolderOption.Checked = ImportToSubFolder;

            DisplayFolder(RootFolder);

            // The root view has no ".." row, so selecting all picks only real items, and the
            // resulting selection change enables Import.
            if (InitSelectAll) {
                FileListView.SelectAll();
            }
        }

        protected virtual void OnImport() {
        }

        void DisplayFolder(IFolderItem folder) {
            FileListView.Items.Clear();

            if (folder == null) return;
            // The ".." row is tagged with the parent of the displayed folder, tracked as folders
            // are opened and left.
            if (Object.ReferenceEquals(folder, _RootFolder)) {
                _ParentFolders.Clear();
            }
            else if (_ParentFolders.Count > 0 && Object.ReferenceEquals(folder, _ParentFolders.Peek())) {
                _ParentFolders.Pop();
            }
            else if (!Object.ReferenceEquals(folder, _CurrentFolder)) {
                // Trace: opening A from the root pushes the root, and opening B inside A pushes A,
                // so ".." points at A. Opening that ".." matches the top of the stack and pops it,
                // leaving the root. Opening ".." again reaches the root and clears the stack.
                // Redisplaying the same folder changes nothing.
                _ParentFolders.Push(_CurrentFolder);
            }
            if (!Object.ReferenceEquals(folder, _RootFolder)) {
                // The ".." row carries the parent item as its Tag, so double-clicking it navigates
                // there; with an empty stack it falls back to the folder being left.
                ListViewItem item = NewListViewItem(_ParentFolders.Count > 0 ? _ParentFolders.Peek() : _CurrentFolder);
                item.Text = "..";
                FileListView.Items.Add(item);
            }

            _CurrentFolder = folder;

            FileItems items = folder.EnumItems();

            // The filter becomes one anchored regex: "*.T41;*.T44" is escaped and rewritten to
            // ^(.*\.T41|.*\.T44)$ and matched ignoring case, so "a.t41" passes and "a.T410" does
            // not.
            foreach (IFileItem file in items) {
                // With a Filter pattern such as "*.T41;*.T44", files whose names match none of its
                // parts are left out; folders stay listed.
                if (!String.IsNullOrEmpty(_Filter) && !file.IsFolder && !Regex.IsMatch(file.Name,
                    "^(" + Regex.Escape(_Filter).Replace(@"\*", ".*").Replace(@"\?", ".").Replace(";", "|") + ")$", RegexOptions.IgnoreCase)) {
                    continue;
                }
                ListViewItem listitem = NewListViewItem(file);
                FileListView.Items.Add(listitem);
            }
        }

        /// <summary>
        /// Tag holds the file item, so double-click and import can recover it from the row.
        /// </summary>
        ListViewItem NewListViewItem(IFileItem item) {
            ListViewItem listitem = new ListViewItem(item.Name, item.Icon);
            listitem.Tag = item;

            string size = LocalFileSystem.FormatFileSize(item.Size, false);
            listitem.SubItems.Add(size);
            listitem.SubItems.Add(item.Type);
            listitem.SubItems.Add(item.ModifyDate.ToString());

            return listitem;
        }

        void OnItemDoubleClick(ListViewItem item, MouseEventArgs e) {
            IFileItem fileItem = item.Tag as IFileItem;

            // Folder rows, including "..", open in place; any other row starts the import, but
            // only while the Import button is enabled.
            if (fileItem != null && fileItem.IsFolder) {
                DisplayFolder((IFolderItem)fileItem);
            }
            else {
                if (ImportButton.Enabled) {
                    OnSelectButtonClick(this, e);
                }
            }
        }

        void OnSelectButtonClick(object sender, EventArgs e) {
            // A fresh collection each time, so SelectedItems reflects only the latest import,
            // without the ".." row.
            _SelectedItems = new FileItems();

            foreach (ListViewItem item in FileListView.SelectedItems) {
                if (item.Text == "..") {
                    continue;
                }

                IFileItem fileItem = item.Tag as IFileItem;
                if (fileItem != null) {
                    _SelectedItems.Add(fileItem);
                }
            }

            OnImport();
        }

        void OnEscapeButtonClick(object sender, EventArgs e) {
            Close();
        }

        void OnSubfolderChanged(object sender, EventArgs e) {
            CheckImportEnabled();
        }


        void CheckImportEnabled() {
            // With the option checked, an invalid name disables Import, and a valid one is stored
            // in normalized form.
            if (SubFolderOption.Checked) {
                string sname = LocalFileSystem.NormalizeFileName(SubFolder.Text);
                if (sname == null) {
                    ImportButton.Enabled = false;
                    return;
                }
                _ImportFolder = sname;
            }

            ListView.SelectedListViewItemCollection items = FileListView.SelectedItems;
            // Two or more rows enable Import even if one of them is "..", since the import skips
            // it; a single selected row must not be "..".
            ImportButton.Enabled = items.Count > 1 || (items.Count == 1 && items[0].Text != "..");
        }

        void OnSelectedChanged(object sender, EventArgs e) {
            CheckImportEnabled();
        }

        void OnOptionChanged(object sender, EventArgs e) {

            // Writes go to the virtual property, which a subclass may keep; filling the text box
            // then raises TextChanged, which rechecks the button.
            this.ImportToSubFolder = SubFolder.Enabled = SubFolderOption.Checked;
            if (SubFolder.Enabled) {
                SubFolder.Text = _ImportFolder;
            }
        }

        private void SubFolder_KeyPress(object sender, KeyPressEventArgs e) {
            // Typed characters that are not allowed in a folder name are swallowed.
            string invalidChars = @"\/<>|""?*:";
            if (invalidChars.IndexOf(e.KeyChar) != -1) {
                e.Handled = true;
            }
        }

        private void SubFolder_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Replaces the text with its normalized form when the name is valid; invalid text is
            // left as typed, and focus is not held.
            string sname = LocalFileSystem.NormalizeFileName(SubFolder.Text);
            if (sname != null) {
                SubFolder.Text = sname;
            }
        }
    }
}
