/*
 * Shows the workspace folder as a lazily loaded tree of files and folders, and lets the user open,
 * rename, delete, copy, cut, paste, drag and create items in it. The constructor builds the
 * controls, subscribes to the local file service, makes sure three fixed subfolders exist, and
 * adds a root node for the workspace path, or for the Personal folder when that path is missing.
 * Each tree node and its file item point at each other through their Tag properties; file service
 * events, saves and refreshes use that link to find the node to change. A folder gets a
 * placeholder child until it is expanded, when BuildTree replaces it with the real listing, and
 * UpdateTree later brings expanded nodes back in line with the disk. Cut, copy and paste pass a
 * data object holding the file items and a copy or move action through an internal clipboard, and
 * the context menu gets extra items for each node that are removed again when it closes.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.FileHandling;
using SystemEditor.FileService.ImportFromUsb;
#endregion


namespace SystemEditor.Sidebar
{
    /// <summary>
    /// Tree view based file browser.
    /// </summary>
    public class TreeBrowser : UserControl
    {
        /// <summary>
        /// Names of the subfolders created under the workspace path at start-up.
        /// AppendExtendMenuItems matches them, ignoring case, against the names of the root's
        /// direct children to decide which import menu to offer.
        /// </summary>
        public const string     SYSTEMFILEFOLDER = "System Files";
        public const string     FIRMWAREFOLDER   = "Firmware";
        public const string     TESTRESULTFOLDER = "Test Results";

        /// <summary>
        /// Folder shown as the root node. Import destinations are built under it, and
        /// OnOptionChanged compares a new workspace path against it to decide whether to rebuild.
        /// </summary>
        private String          CurrHomePath = String.Empty;

        /// <summary>
        /// Local file service instance. Its ItemCreated and ItemRemoved events keep the tree in
        /// step with changes made on disk.
        /// </summary>
        private IFileService    FileService = null;
        /// <summary>
        /// Native handle of the system small image list. Node ImageIndex values are indexes into
        /// this list.
        /// </summary>
        private IntPtr          SysImgList = IntPtr.Zero;

        /// <summary>
        /// True while the tree control has input focus; set by TreeCtrl_Enter and TreeCtrl_Leave
        /// and read only by GetCustomMenu.
        /// </summary>
        private bool            _ShowFileCustomMenu = false;

        #region DLL Import
        [DllImport("shell32.dll", EntryPoint = "ShellExecute")] 
        private static extern IntPtr ShellExecute(
            IntPtr hwnd, 
            string lpOperation, 
            string lpFile, 
            string lpParameters, 
            string lpDirectory, 
            int nShowCmd );
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public TreeBrowser()
        {
            // InitializeComponent must run first because InitTreeView uses TreeCtrl, which it
            // creates.
            InitializeComponent();
            InitFileService();
            InitTreeView();

            //
            // Register delegates for document events
            //
            DocumentManager.DocumentSavedAs += new DocumentEventHandler(DocumentFileSaved);
            // OnOptionChanged rebuilds the whole tree when the workspace path setting changes to a
            // different folder.
            Settings.OptionChanged += new OptionChangedEventHandler(OnOptionChanged);
        }
        /// <summary>
        /// Event handler for Document file
        /// </summary>
        /// <param name="doc"></param>
        private void DocumentFileSaved(IDocument doc)
        {
            // A document that has never been saved to a file has no place in the tree.
            if(doc.Filename == String.Empty)
            {
                return;
            }

            string folder = Path.GetDirectoryName(doc.Filename);
            // The new file gets a node only when its folder is among the nodes already built.
            // Folders under a collapsed node are not searched, and they pick up the file by
            // enumeration when they are expanded.
            TreeNode pn = FindExpandedNode(folder, this.TreeCtrl.Nodes);
            if(pn == null)
            {
                return;
            }
            TreeNode fn = FindExpandedNode(doc.Filename, this.TreeCtrl.Nodes);
            // A node for this path already exists, for example when a file is saved again under
            // the same name, so adding one would show it twice.
            if(fn != null)
            {
                return;
            }

            IFileItem item = SystemEditor.FileService.LocalFileSystem.GetFile(doc.Filename);
            TreeNode node = CreateNode(item);
            pn.Nodes.Add(node);
        }
        /// <summary>
        /// Depth-first search for the node whose item path equals path, compared case-sensitively.
        /// It descends only into expanded nodes, so it finds nodes in the visible tree plus the
        /// direct children of expanded folders. Placeholder nodes have no IFileItem tag and are
        /// skipped. Returns null when no such node is found.
        /// </summary>
        private TreeNode FindExpandedNode(string path, TreeNodeCollection Nodes)
        {
            foreach(TreeNode node in Nodes)
            {
                IFileItem item = node.Tag as IFileItem;
                if(item != null)
                {
                    if(item.Path == path)
                    {
                        return node;
                    }
                    else if(node.IsExpanded)
                    {
                        TreeNode tn = FindExpandedNode(path, node.Nodes);
                        if(tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Initialize local file service
        /// </summary>
        private void InitFileService()
        {
            // The same service instance is used for folders added by AddRootItem, so its events
            // cover the items this tree shows.
            FileService = SystemEditor.FileService.LocalFileSystem.GetInstance();

            FileService.ItemCreated += new FileItemEventHandler(OnItemCreated);
            FileService.ItemRemoved += new FileItemEventHandler(OnItemRemoved);
        }
        /// <summary>
        /// Initialize TreeView control
        /// </summary>
        private void InitTreeView()
        {
            // Clearing first lets this method run again when the workspace path changes,
            // rebuilding from scratch.
            TreeCtrl.Nodes.Clear();

            // The handle is kept so OnBrowserVisibleChanged can attach the same list again.
            SysImgList = SystemEditor.FileService.SystemImages.SmallImageList.Handle;

            TreeCtrl.AttachImageList(SysImgList);

            string path = Settings.WorkspacePath;

            // Check system dir
            SafeCreateFolder(Path.Combine(path, SYSTEMFILEFOLDER));
            // SafeCreateFolder ignores failures. If the workspace path itself cannot be created or
            // does not exist, the Directory.Exists check below falls back to the Personal folder.
            SafeCreateFolder(Path.Combine(path, FIRMWAREFOLDER));
            SafeCreateFolder(Path.Combine(path, TESTRESULTFOLDER));

            // Setup default path
            if(Directory.Exists(path))
            {
                // CurrHomePath must be set before building the root, because the import menus
                // derive their destination folders from it.
                CurrHomePath = path;
                // AddRootItem expands the root and its first-level folders, so two levels are
                // listed right away.
                AddRootItem(path);
            }
            else
            {
                // Default to MyDocuments
                CurrHomePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // CurrHomePath here is the Personal folder path, so the import destinations built
                // from it point under that folder.
                AddRootItem(SpecialFolder.MyDocuments);
            }

            // Select root item as default.
            TreeCtrl.SelectedNode = TreeCtrl.TopNode;

            // An application-wide file change refreshes the first root node and every expanded
            // folder below it.
            Program.Instance.FileChanged += new EventHandler(OnFileChanged);
        }
        private void OnFileChanged(object sender, EventArgs e)
        {
            // UpdateTree walks down from the root only through expanded folders, so collapsed
            // folders are left alone and listed afresh when next expanded.
            if(TreeCtrl.Nodes.Count > 0)
            {
                UpdateTree(TreeCtrl.Nodes[0]);
            }
        }
        /// <summary>
        /// Creates the folder when it is missing. Any exception from CreateDirectory is ignored, so
        /// a failed creation is silent and later code must check for itself whether the folder
        /// exists.
        /// </summary>
        private void SafeCreateFolder(string path)
        {
            if(!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                }
            }
        }

        private void OnOptionChanged(object sender, OptionChangedEventArg e)
        {
            // Both the key and the new path are compared case-insensitively. The tree is rebuilt
            // only when the workspace path differs from the folder currently shown, so setting the
            // same path again keeps the current expansion state.
            if(e.key.ToLower() == "workspacepath")
            {
                if(e.value.ToLower() != CurrHomePath.ToLower())
                {
                    InitTreeView();
                }
            }
        }
        #endregion

        #region Public and internal properties 
        /// <summary>
        /// Get the current selected node.
        /// </summary>
        protected TreeNode SelectedNode
        {
            get 
            {
                return TreeCtrl.SelectedNode;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Add a root item to the explorer
        /// </summary>
        /// <param name="path"></param>
        public void AddRootItem(string path)
        {
            // Wraps the path in a folder item from the local file system before adding it.
            this.AddRootItem(SystemEditor.FileService.LocalFileSystem.GetFolder(path));
        }
        /// <summary>
        /// Add a root item to the explorer
        /// </summary>
        /// <param name="folder"></param>
        public void AddRootItem(SpecialFolder folder)
        {
            this.AddRootItem(SystemEditor.FileService.LocalFileSystem.GetFolder(folder));
        }
        /// <summary>
        /// Add a root item to the explorer
        /// </summary>
        /// <param name="item"></param>
        public void AddRootItem(IFileItem item)
        {
            // Expanding the root raises BeforeExpand, which lists its children. Expanding each
            // child then lists the grandchildren, so two levels are built.
            TreeNode node = CreateNode(item);
            TreeCtrl.Nodes.Add(node);

            node.Expand();
            foreach(TreeNode n in node.Nodes)
            {
                n.Expand();
            }
        }
        #endregion

        #region Create, construct and update tree methods

        /// <summary>
        /// Create a node
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected TreeNode CreateNode(IFileItem item)
        {
            // Links node and item both ways. The item's Tag lets file service events find the
            // node, and the node's Tag gives the item back to menu and edit handlers.
            TreeNode node   = new TreeNode();
            item.Tag        = node;
            node.Text       = item.Name;
            node.ImageIndex = item.Icon;
            node.SelectedImageIndex = item.OpenedIcon;
            node.Tag        = item;

            // A folder with children gets one placeholder node so the tree shows an expand glyph
            // without listing the folder yet. The placeholder has no IFileItem tag and is replaced
            // on the first expand.
            if(item is IFolderItem && ((IFolderItem)item).HasChild)
            {
                // Append a fake node so make the folder expandable.
                node.Nodes.Add("FAKE");
            }
            return node;
        }
        /// <summary>
        /// Event handler for node before expand
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Rebuilding on every expand keeps the listing current. Child nodes are recreated, so
            // expansion state below this node is lost each time it is expanded again.
            BuildTree(e.Node);
        }
        /// <summary>
        /// Build the tree recursively
        /// </summary>
        /// <param name="node"></param>
        private void BuildTree(TreeNode node)
        {
            // Only folder items can be listed. File nodes and placeholders are left unchanged.
            if(node.Tag is IFolderItem)
            {
                this.Cursor = Cursors.WaitCursor;

                // Clear and rebuild

                IFolderItem item = (IFolderItem)node.Tag;
                // Removes the placeholder and any stale children before enumerating the folder.
                node.Nodes.Clear();
                foreach(IFileItem fi in item.EnumItems())
                {
                    TreeNode n = CreateNode(fi);
                    node.Nodes.Add(n);
                }

                // The cursor is reset only at the end. An exception from EnumItems would leave the
                // wait cursor shown.
                this.Cursor = Cursors.Arrow;
            }
        }
        /// <summary>
        /// Update tree
        /// </summary>
        /// <param name="node"></param>
        private void UpdateTree(TreeNode node)
        {
            // Collapsed nodes are skipped. Their children are rebuilt from disk by BuildTree when
            // they are next expanded.
            if(node.IsExpanded)
            {
                // Update file list
                IFolderItem item = node.Tag as IFolderItem;
                // fs is a working list: each matched entry is removed from it, so what is left
                // after the loop are items that have no node yet.
                FileItems fs = item.EnumItems();

                // Remove non exist items 
                int idx = 0;
                // idx advances only when a node is kept, because n.Remove shifts the next node
                // into the same index. Example: nodes "A.txt", "B" against a listing "a.txt", "C"
                // keeps A.txt (names match ignoring case), removes B, and then adds a node for C.
                while(idx < node.Nodes.Count)
                {
                    TreeNode n = node.Nodes[idx];
                    IFileItem ff = null;
                    for(int i=0; i<fs.Count; i++)
                    {
                        IFileItem f = fs[i];
                        string fname = Path.GetFileName(f.Path).ToLower();
                        // Nodes are matched by displayed text against the file name, ignoring
                        // case, not by full path. After a folder rename the children still match,
                        // and they are linked to the new items below.
                        if(String.Compare(fname, n.Text, true) == 0)
                        {
                            // Match
                            ff = f;
                            fs.Remove(f);
                            break;
                        }
                    }
                    if(ff == null)
                    {
                        // Current item does not exist, remove this node.
                        n.Remove();
                    }
                    else
                    {
                        // Item already exists, update and link it
                        n.Tag   = ff;
                        // The fresh item replaces the old one in the node's Tag and is linked back
                        // to the node, so later events raised for the new item objects still find
                        // this node.
                        ff.Tag  = n;
                        // Only nodes with children can be expanded, so the recursion stops at
                        // files and at empty folders. A folder that was empty and now has
                        // children is treated as OnItemCreated treats it: listed if expanded,
                        // else given the placeholder.
                        if(n.FirstNode != null)
                        {
                            // The child already has nodes, either real ones or the placeholder.
                            // UpdateTree returns at once unless that child is expanded.
                            UpdateTree(n);
                        }
                        else if(ff is IFolderItem && ((IFolderItem)ff).HasChild)
                        {
                            if(n.IsExpanded)
                                UpdateTree(n);
                            else
                                n.Nodes.Add("FAKE");
                        }
                        // Only kept nodes advance the index. Removed nodes are skipped by the
                        // index staying put.
                        idx ++;
                    }
                }
                // Add new items
                foreach(IFileItem f in fs)
                {
                    // Whatever is still in fs exists on disk but had no node with a matching name.
                    TreeNode n = CreateNode(f);
                    node.Nodes.Add(n);
                }
            }
        }
        #endregion

        #region Explorer actions
        /// <summary>
        /// Raise action on current select node
        /// </summary>
        private void OpenSelectedItem()
        {
            // Folders are never opened as documents. Only files with a registered document handler
            // are opened, and any other file produces an information message.
            IFileItem item = SelectedNode.Tag as IFileItem;
            if(item is IFolderItem)
            {
                // Do not open a folder
                return;
            }
            if(item != null)
            {
                // A non-null handler means DocumentManager knows how to open this file type.
                object o = DocumentManager.GetDocumentHandler(item.Path);
                if(o != null)
                {
                    // Open known document only
                    DocumentManager.OpenDocument(item.Path);
                }
                else
                {
                    // Do NOT open unknown document
                    MessageBox.Show(this, 
                        Properties.Resources.UnsupportedFile,
                        Properties.Resources.SystemEditorText, 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Rename an tree node item
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private bool RenameItem(TreeNode node, string name)
        {
            // CheckFileName may change name through ref, so the rest of the method, including the
            // text put on the node, uses the checked value.
            if(FileOperation.CheckFileName(node.Text, ref name) == false)
            {
                // Illegal name
                return false;
            }
            // An unchanged name counts as success, so AfterItemLabelEdit does not reopen the
            // editor.
            if(name == node.Text)
            {
                // No update
                return true;
            }
            IFileItem item = node.Tag as IFileItem;
            if(item != null)
            {
                Cursor = Cursors.WaitCursor;

                bool bRet = item.Rename(name);
                if(bRet)
                {
                    // The icon is read again because a changed extension can change the file type.
                    // SelectedImageIndex is set to the same index, not to OpenedIcon.
                    node.Text = name;
                    node.ImageIndex = item.Icon;
                    node.SelectedImageIndex = node.ImageIndex;
                    if(item is IFolderItem)
                    {
                        // Children are reconciled by name, which stays the same after a folder
                        // rename, so their nodes get items carrying the new paths.
                        UpdateTree(node);
                    }
                }
                else
                {
                    // The message is built from the old and new names; the node keeps its old text
                    // because it is only changed on success.
                    FileOperation.ShowMsgBox(FileMsgs.CannotRenameFileTo, new string[] { node.Text, name });
                }

                Cursor = Cursors.Default;

                return bRet;
            }
            return false;
        }

        /// <summary>
        /// Remove selected item.
        /// </summary>
        private void RemoveSelectedItem()
        {
            // Root-level nodes are kept from reaching this through the disabled Delete menu item
            // and the Level check in OnTreeCtrlKeyDown.
            if(SelectedNode == null)
            {
                // Nothing selected
                return ;
            }

            IFileItem item = SelectedNode.Tag as IFileItem;
            if(item == null)
            {
                return;
            }

            // Nothing is deleted unless the user answers Yes.
            MsgBoxResult result = FileOperation.ShowMsgBox(FileMsgs.DeletingConfirm, new string[] { item.Name });
            if(result != MsgBoxResult.Yes)
            {
                return;
            }

            // On success nothing here changes the tree. The node is removed only if the file
            // service raises ItemRemoved, which OnItemRemoved handles. On failure the selected
            // node is reconciled with the disk, in case part of a folder was deleted.
            if(!item.Delete())
            {
                FileOperation.ShowMsgBox(FileMsgs.CannotDeleteFile, new string[] { item.Name });

                // Update tree node.
                UpdateTree(SelectedNode);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Raised when removal of folder and/or file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="item"></param>
        private void OnItemRemoved(object sender, IFileItem item)
        {
            // File service events may arrive on another thread. The call is posted to the UI
            // thread with BeginInvoke, and items with no linked node are dropped before posting
            // because there is nothing to remove.
            if(this.InvokeRequired)
            {
                if(item.Tag == null)
                {
                    return;
                }
                FileItemEventHandler fi = new FileItemEventHandler(this.OnItemRemoved);
                this.BeginInvoke(fi, new object[] { sender, item });
                return;
            }

            // The item's Tag holds its node when CreateNode or UpdateTree linked them; any other
            // value makes this a no-op.
            TreeNode node = item.Tag as TreeNode;
            if(node != null)
            {
                node.Remove();
            }
        }
        /// <summary>
        /// Raised when creation of folder and/or file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="item"></param>
        private void OnItemCreated(object sender, IFileItem item)
        {
            // The sender is treated as the folder that now contains the new item. A sender that is
            // not a folder item is ignored.
            IFolderItem folder = sender as IFolderItem;

            if(this.InvokeRequired)
            {
                // As in OnItemRemoved, events for folders with no node are dropped before the call
                // is posted to the UI thread.
                if(folder == null || folder.Tag == null)
                {
                    return;
                }

                FileItemEventHandler fi = new FileItemEventHandler(this.OnItemCreated);
                this.BeginInvoke(fi, new object[] { sender, item });
                return;
            }

            if(folder == null)
            {
                return;
            }

            TreeNode node = folder.Tag as TreeNode;
            if(node == null)
            {
                return;
            }

            // An expanded folder shows its children, so the new node is added unless a node with
            // the same path is already there, for example one added by DocumentFileSaved or
            // BuildTree. A collapsed folder only needs to be expandable; repeated events can add
            // several placeholders, but BuildTree clears them all on expand.
            if(node.IsExpanded)
            {
                foreach(TreeNode n in node.Nodes)
                {
                    IFileItem ff = n.Tag as IFileItem;
                    if(ff != null && ff.Path == item.Path)
                    {
                        // Already exists
                        return;
                    }
                }
                // Insert new node
                TreeNode nn = CreateNode(item);
                node.Nodes.Add(nn);
            }
            else
            {
                // Append temp node to make it expandable
                node.Nodes.Add("FAKE");
            }
        }

        /// <summary>
        /// Show property sheet for currenet file
        /// </summary>
        private void ShowProperty()
        {
            if(SelectedNode != null)
            {
                IFileItem item = SelectedNode.Tag as IFileItem;

                // Opens the property sheet modally for the selected item.
                FileHandling.PropertySheet ps = new FileHandling.PropertySheet(item);
                ps.ShowDialog();
            }
        }

        private void OnDragNode(object sender, ItemDragEventArgs e)
        {
            // Dragging with the right mouse button does not start a drag.
            if(e.Button == MouseButtons.Right)
            {
                return ;
            }
            // Set the node being dragged
            DataObject doj = MakeDataObject(e.Item as TreeNode, FileActions.Copy);
            // The data object is marked Copy here, but OnDragDrop replaces that action according
            // to the Shift key at drop time.
            TreeCtrl.DoDragDrop(doj, DragDropEffects.All);
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Dropping is refused when there is no target node or the target is the dragged node
            // itself.
            if(TreeCtrl.DropTarget == null || TreeCtrl.DropTarget == TreeCtrl.DragSource)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // Bit 4 of KeyState is the Shift key. Shift shows a move cursor, anything else shows
            // copy.
            if((e.KeyState & 4) == 4)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
        }
        private void OnDragDrop(object sender, DragEventArgs e)
        {
            TreeNode destNode = TreeCtrl.DropTarget;
            if(destNode == null)
            {
                return ;        // Unexpected
            }

            // The Shift state at drop time decides the action, overwriting the FileContext stored
            // when the drag started.
            if((e.KeyState & 4) == 4)
            {
                // Press Shift key: Move
                FileContext context = new FileContext(FileActions.Move);
                e.Data.SetData(typeof(FileContext), context);
            }
            else
            {
                FileContext context = new FileContext(FileActions.Copy);
                e.Data.SetData(typeof(FileContext), context);
            }

            PasteFiles(e.Data, destNode);
        }

        /// <summary>
        /// Depends only on the internal clipboard holding at least one file item; dest is not
        /// consulted.
        /// </summary>
        private bool CanPasteTo(TreeNode dest)
        {
            FileItems fs = InternalClipboard.GetData(typeof(FileItems)) as FileItems;
            if(fs != null && fs.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Build an file data object
        /// </summary>
        /// <param name="node"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        private DataObject MakeDataObject(TreeNode node, FileActions action)
        {
            if(node == null)
            {
                return null;
            }

            // The data carries three formats: a FileDrop path array for shell drop targets, the
            // FileItems list read by PasteFiles, and the FileContext that tells PasteFiles whether
            // to copy or move.
            IFileItem item = node.Tag as IFileItem;
            string[] files = new string[] { item.Path };
            FileItems ff = new FileItems();
            ff.Add(item);

            DataObject dataObj = new DataObject();

            dataObj.SetData(DataFormats.FileDrop, files);
            dataObj.SetData(typeof(FileItems), ff );
            FileContext context = new FileContext(action);
            dataObj.SetData(typeof(FileContext), context);

            return dataObj;
        }

        /// <summary>
        /// Paste to destination 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="destNode"></param>
        private void PasteFiles(IDataObject data, TreeNode destNode)
        {
            if(data == null || destNode == null)
            {
                return ;
            }
            
            IFileItem itemDest = destNode.Tag as IFileItem;
            if(itemDest == null)
            {
                return;
            }
            // Dropping or pasting onto a file targets the folder that contains it.
            if(!itemDest.IsFolder)
            {
                // Paste into the parent folder of a file
                destNode = destNode.Parent;
            }

            IFolderItem folder = destNode.Tag as IFolderItem;
            if(folder == null)
            {
                return ;
            }

            FileItems items = data.GetData(typeof(FileItems)) as FileItems;
            FileContext context = data.GetData(typeof(FileContext)) as FileContext;
            
            if(items != null && items.Count > 0)
            {
                // The context is read here without a null check, so every data object passed in
                // must carry a FileContext, as MakeDataObject and OnDragDrop make sure.
                if(context.Action == FileActions.Copy)
                {
                    folder.CopyHere(items);
                }
                else if(context.Action == FileActions.Move)
                {
                    folder.MoveHere(items);
                    // After a move the clipboard is cleared so the same cut cannot be pasted
                    // twice. After a copy it is kept for repeated pastes.
                    InternalClipboard.Clear();
                }
            }
        }

        /// <summary>
        /// Event handler for item context
        /// </summary>
        /// <param name="node"></param>
        /// <param name="e"></param>
        private void OnItemContext(TreeNode node, MouseEventArgs e)
        {
            IFileItem item = node.Tag as IFileItem;
            // Folders get Expand or Collapse as the default action and the Paste and New Folder
            // items. Files get Open and lose those items.
            if(item.IsFolder)
            {
                ActionMenuItem.Text = node.IsExpanded ? Properties.Resources.Collapse : Properties.Resources.Expand;


                // A folder without children has nothing to expand, so the action is disabled.
                ActionMenuItem.Enabled = item.HasChild;

                IDataObject dataObj = InternalClipboard.GetDataObject();

                PasteMenuItem.Visible = CanPasteTo(SelectedNode);
                NewFolderMenuItem.Visible = true;
                NewFolderSeparator.Visible = true;
            }
            else
            {
                ActionMenuItem.Enabled = true;
                ActionMenuItem.Text = Properties.Resources.Open;

                PasteMenuItem.Visible = false;
                NewFolderMenuItem.Visible = false;
                NewFolderSeparator.Visible = false;
            }

            // The root node (level 0) cannot be cut, renamed or deleted; Copy stays enabled for
            // every node.
            CutMenuItem.Enabled = !(node.Level == 0);
            RenameMenuItem.Enabled = CutMenuItem.Enabled;
            DeleteMenuItem.Enabled = CutMenuItem.Enabled;

            // Items added here are inserted before ContextMenuSeparator and removed again by
            // OnContextMenuClosed, so each opening starts with the fixed items only.
            AppendExtendMenuItems(node);

            NodeContext.Show(TreeCtrl, e.Location);
        }

        private void OnContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Remove all extended items
            int index = 0;
            // Only CustomMenuItem entries are removed. The index is not advanced after a removal
            // because the next item moves into that slot.
            while(index < NodeContext.Items.Count)
            {
                CustomMenuItem menu = NodeContext.Items[index] as CustomMenuItem;
                if(menu != null)
                {
                    NodeContext.Items.Remove(menu);
                    continue;
                }
                ++index;
            }
        }

        /// <summary>
        /// Event handler for node action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeAction(object sender, System.EventArgs e)
        {
            // A node with any child, including the placeholder, is a folder that can be toggled.
            // Otherwise the item is opened, and OpenSelectedItem ignores empty folders.
            if(SelectedNode.FirstNode != null)
            {
                SelectedNode.Toggle();
            }
            else
            {
                OpenSelectedItem();
            }
        }
        /// <summary>
        /// Event handler for explore node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeExplore(object sender, System.EventArgs e)
        {
            IFileItem item = SelectedNode.Tag as IFileItem;
            // The /e and /select switches open Explorer with the item selected in its folder.
            System.Diagnostics.Process.Start("explorer.exe", String.Format("/e, /select, \"{0}\"", item.Path)); 
        }
        /// <summary>
        /// Event handler for node cut
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeCut(object sender, System.EventArgs e)
        {
            DataObject doj = MakeDataObject(SelectedNode, FileActions.Move);
            // A cut only records a Move action on the internal clipboard; nothing changes on disk
            // until PasteFiles moves the items.
            InternalClipboard.SetDataObject(doj);
        }
        /// <summary>
        /// Event handler for node copy
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeCopy(object sender, System.EventArgs e)
        {
            DataObject doj = MakeDataObject(SelectedNode, FileActions.Copy);
            InternalClipboard.SetDataObject(doj);
        }

        /// <summary>
        /// Event handler for paste file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodePaste(object sender, System.EventArgs e)
        {
            IDataObject data = InternalClipboard.GetDataObject();
            PasteFiles(data, SelectedNode);
        }
        /// <summary>
        /// Event handler for node rename
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeRename(object sender, System.EventArgs e)
        {
            // Starts label editing; BeforeItemLabelEdit refuses it for the root and
            // AfterItemLabelEdit applies the rename.
            SelectedNode.BeginEdit();
        }
        /// <summary>
        /// Event handler for node delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeDelete(object sender, System.EventArgs e)
        {
            RemoveSelectedItem();
        }
        /// <summary>
        /// Event handler for node new folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeNewFolder(object sender, System.EventArgs e)
        {
            IFolderItem folder = SelectedNode.Tag as IFolderItem;
            if(folder == null)
            {
                return;
            }

            string name = Properties.Resources.Newfolder;
            int idx = 2;
            // Picks the first free name: if the base name exists, the base name with " (2)" is
            // tried, then " (3)", and so on.
            while(folder.Exists(name))
            {
                name = String.Format("{0} ({1})", Properties.Resources.Newfolder, idx++);
            }

            IFolderItem f = folder.CreateFolder(name);
            if(f != null)
            {
                // When the folder was collapsed, Expand raises BeforeExpand and BuildTree lists
                // the new folder. When it was already expanded, Expand raises no such event, and
                // the loop finds the node only if it was added by then, for example through
                // OnItemCreated.
                SelectedNode.Expand();
                // New item created, Rename after creation
                foreach(TreeNode node in SelectedNode.Nodes)
                {
                    if(node.Text == name)
                    {
                        // Selecting the node and starting the editor lets the user rename the new
                        // folder at once.
                        TreeCtrl.SelectedNode = node;
                        node.BeginEdit();
                    }
                }

            }
        }
        private void TreeCtrl_Enter(object sender, EventArgs e)
        {
            _ShowFileCustomMenu = true;
        }
        private void TreeCtrl_Leave(object sender, EventArgs e)
        {
            _ShowFileCustomMenu = false;
        }
        private IMenuItem GetCustomMenu()
        {
            // Returns null when the tree does not have focus.
            if(!_ShowFileCustomMenu)
            {
                return null;
            }

            return null;
        }
        /// <summary>
        /// Event handler for node property
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNodeProperty(object sender, System.EventArgs e)
        {
            ShowProperty();
        }

        /// <summary>
        /// Event handler for explorer tab visibility
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBrowserVisibleChanged(object sender, System.EventArgs e)
        {
            if(this.Visible)
            {
                // Attaches the system image list again each time the control becomes visible.
                TreeCtrl.AttachImageList(SysImgList);
            }
        }
        /// <summary>
        /// Event handler for item before label edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeforeItemLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Level 0 is the root folder, which cannot be renamed, matching the disabled Rename
            // menu item.
            if(e.Node.Level == 0)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Event handler for item after edit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AfterItemLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // A null label means the edit was cancelled or the text was not changed.
            if(e.Label == null)
            {
                return;
            }
            string newName = e.Label.Trim();

            // The edit is always cancelled because RenameItem sets node.Text itself, to the name
            // as adjusted by CheckFileName. On failure the editor is opened again so the user can
            // correct the name.
            if(RenameItem(e.Node, newName))
            {
                e.CancelEdit = true;
            }
            else
            {
                e.CancelEdit = true;
                e.Node.BeginEdit();
            }
        }
        /// <summary>
        /// Item double-click event handler
        /// </summary>
        /// <param name="node"></param>
        /// <param name="e"></param>
        private void OnItemDoubleClick(TreeNode node, MouseEventArgs e)
        {
            OpenSelectedItem();
        }
        /// <summary>
        /// Tree control key down event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTreeCtrlKeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard shortcuts mirror the context menu, with the same limits: paste only when
            // the clipboard has items, and delete never on the root node.
            if(e.KeyCode == Keys.F2)
            {
                // Key shortcuts for F2
                SelectedNode.BeginEdit();
            }
            else if(e.KeyCode == Keys.Return)
            {
                OpenSelectedItem();
            }
            else if(e.Control && e.KeyCode == Keys.C)
            {
                OnNodeCopy(this, e);
            }
            else if(e.Control && e.KeyCode == Keys.X)
            {
                OnNodeCut(this, e);
            }
            else if(e.Control && e.KeyCode == Keys.V && CanPasteTo(SelectedNode))
            {
                OnNodePaste(this, e);
            }
            else if(e.KeyCode == Keys.Delete && TreeCtrl.SelectedNode.Level > 0)
            {
                OnNodeDelete(this, e);
            }
        }
        #endregion

        #region Extended menu
        private void AppendExtendMenuItems(TreeNode node)
        {
            IFileItem item = node.Tag as IFileItem;
            if(item == null)
            {
                return;
            }
            if(item.IsFolder)
            {
                // Import from device
                ImportTypes importType = ImportTypes.None;
                string destPath = string.Empty;

                // Only direct children of the root (level 1) whose names match one of the fixed
                // folder constants, ignoring case, get an import menu; the destination is always
                // that folder under CurrHomePath.
                if(node.Level == 1 && String.Compare(node.Text, SYSTEMFILEFOLDER, true) == 0)
                {
                    importType = ImportTypes.SystemFiles;
                    destPath = Path.Combine(CurrHomePath, SYSTEMFILEFOLDER); // "System Files";
                }
                else if(node.Level == 1 && String.Compare(node.Text, FIRMWAREFOLDER, true) == 0)
                {
                    importType = ImportTypes.Firmware;
                    destPath = Path.Combine(CurrHomePath, FIRMWAREFOLDER); // "Firmware";
                }
                else if(node.Level == 1 && String.Compare(node.Text, TESTRESULTFOLDER, true) == 0)
                {
                    importType = ImportTypes.TestResults;
                    destPath = Path.Combine(CurrHomePath, TESTRESULTFOLDER); // "Test Results";
                }

                // ImportTypes.None means the folder is not one of the fixed folders, so no import
                // item is added.
                if(importType != ImportTypes.None)
                {
                    IMenuItem menu = new SystemEditor.FileService.ImportFromUsb.ExtendMenu(destPath, importType);
                    AddToContextMenu(menu);
                }
            }
            else
            {
                // Append file menus
                foreach(IFileHandler handler in FileHandling.PropertySheet.FileHandlers)
                {
                    if(handler.Handled(item))
                    {
                        AddToContextMenu(handler.GetContexMenu(item));
                    }
                }

                // Export to device
                if(Path.GetExtension(item.Path).ToLower() == ".bin")
                {
                    AddToContextMenu( new SystemEditor.FileService.ExportToUsb.ExtendMenu(item.Path) );
                }
            }
        }
        /// <summary>
        /// A null menu is ignored. Each item is inserted at the current index of
        /// ContextMenuSeparator, which pushes the separator down, so added items appear just above
        /// it in the order they were added.
        /// </summary>
        private void AddToContextMenu(IMenuItem menu)
        {
            if(menu != null)
            {
                CustomMenuItem item = new CustomMenuItem(menu);
                int insertIdx = NodeContext.Items.IndexOf(ContextMenuSeparator);
                NodeContext.Items.Insert(insertIdx, item);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NodeContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ActionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExploreMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.CutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewFolderSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.NewFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.propertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeCtrl = new SystemEditor.Controls.TreeViewEx();
            this.NodeContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // NodeContext
            // 
            this.NodeContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ActionMenuItem,
            this.ExploreMenuItem,
            this.ContextMenuSeparator,
            this.CutMenuItem,
            this.copyToolStripMenuItem,
            this.PasteMenuItem,
            this.toolStripMenuItem2,
            this.DeleteMenuItem,
            this.RenameMenuItem,
            this.NewFolderSeparator,
            this.NewFolderMenuItem,
            this.toolStripMenuItem5,
            this.propertyToolStripMenuItem});
            this.NodeContext.Name = "ItemContext";
            this.NodeContext.Size = new System.Drawing.Size(129, 226);
            this.NodeContext.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.OnContextMenuClosed);
            // 
            // ActionMenuItem
            // 
            this.ActionMenuItem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ActionMenuItem.Name = "ActionMenuItem";
            this.ActionMenuItem.Size = new System.Drawing.Size(128, 22);
            this.ActionMenuItem.Text = "&Action";
            this.ActionMenuItem.Click += new System.EventHandler(this.OnNodeAction);
            // 
            // ExploreMenuItem
            // 
            this.ExploreMenuItem.Name = "ExploreMenuItem";
            this.ExploreMenuItem.Size = new System.Drawing.Size(128, 22);
            this.ExploreMenuItem.Text = "E&xplore";
            this.ExploreMenuItem.Click += new System.EventHandler(this.OnNodeExplore);
            // 
            // ContextMenuSeparator
            // 
            this.ContextMenuSeparator.Name = "ContextMenuSeparator";
            this.ContextMenuSeparator.Size = new System.Drawing.Size(125, 6);
            // 
            // CutMenuItem
            // 
            this.CutMenuItem.Name = "CutMenuItem";
            this.CutMenuItem.Size = new System.Drawing.Size(128, 22);
            this.CutMenuItem.Text = "Cu&t";
            this.CutMenuItem.Click += new System.EventHandler(this.OnNodeCut);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.OnNodeCopy);
            // 
            // PasteMenuItem
            // 
            this.PasteMenuItem.Name = "PasteMenuItem";
            this.PasteMenuItem.Size = new System.Drawing.Size(128, 22);
            this.PasteMenuItem.Text = "&Paste";
            this.PasteMenuItem.Click += new System.EventHandler(this.OnNodePaste);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(125, 6);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(128, 22);
            this.DeleteMenuItem.Text = "&Delete";
            this.DeleteMenuItem.Click += new System.EventHandler(this.OnNodeDelete);
            // 
            // RenameMenuItem
            // 
            this.RenameMenuItem.Name = "RenameMenuItem";
            this.RenameMenuItem.Size = new System.Drawing.Size(128, 22);
            this.RenameMenuItem.Text = "&Rename";
            this.RenameMenuItem.Click += new System.EventHandler(this.OnNodeRename);
            // 
            // NewFolderSeparator
            // 
            this.NewFolderSeparator.Name = "NewFolderSeparator";
            this.NewFolderSeparator.Size = new System.Drawing.Size(125, 6);
            // 
            // NewFolderMenuItem
            // 
            this.NewFolderMenuItem.Name = "NewFolderMenuItem";
            this.NewFolderMenuItem.Size = new System.Drawing.Size(128, 22);
            this.NewFolderMenuItem.Text = "&New Folder";
            this.NewFolderMenuItem.Click += new System.EventHandler(this.OnNodeNewFolder);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(125, 6);
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            this.propertyToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.propertyToolStripMenuItem.Text = "&Property";
            this.propertyToolStripMenuItem.Click += new System.EventHandler(this.OnNodeProperty);
            // 
            // TreeCtrl
            // 
            this.TreeCtrl.AllowDrop = true;
            this.TreeCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeCtrl.DropTarget = null;
            this.TreeCtrl.LabelEdit = true;
            this.TreeCtrl.Location = new System.Drawing.Point(0, 0);
            this.TreeCtrl.Name = "TreeCtrl";
            this.TreeCtrl.ShowRootLines = false;
            this.TreeCtrl.Size = new System.Drawing.Size(150, 150);
            this.TreeCtrl.TabIndex = 9;
            this.TreeCtrl.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.AfterItemLabelEdit);
            this.TreeCtrl.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnNodeBeforeExpand);
            this.TreeCtrl.ItemContext += new SystemEditor.Controls.NodeEventHandler(this.OnItemContext);
            this.TreeCtrl.Enter += new System.EventHandler(this.TreeCtrl_Enter);
            this.TreeCtrl.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.TreeCtrl.Leave += new System.EventHandler(this.TreeCtrl_Leave);
            this.TreeCtrl.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.BeforeItemLabelEdit);
            this.TreeCtrl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTreeCtrlKeyDown);
            this.TreeCtrl.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnDragNode);
            this.TreeCtrl.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.TreeCtrl.ItemMouseDoubleClick += new SystemEditor.Controls.NodeEventHandler(this.OnItemDoubleClick);
            // 
            // TreeBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TreeCtrl);
            this.Name = "TreeBrowser";
            this.VisibleChanged += new System.EventHandler(this.OnBrowserVisibleChanged);
            this.NodeContext.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tree control with label editing and drag and drop enabled; it raises the ItemContext and
        /// ItemMouseDoubleClick events handled here and reports drop targets through DropTarget and
        /// DragSource.
        /// </summary>
        private SystemEditor.Controls.TreeViewEx TreeCtrl;
        private System.Windows.Forms.ContextMenuStrip NodeContext;
        private System.Windows.Forms.ToolStripMenuItem ActionMenuItem;
        /// <summary>
        /// Anchor for items added per node: AddToContextMenu inserts them just before this
        /// separator.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator ContextMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem CutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem RenameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DeleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem NewFolderMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExploreMenuItem;
        private System.Windows.Forms.ToolStripSeparator NewFolderSeparator;

        private class GuiNewFolder
        {
            public GuiNewFolder()
            {
            }
        }

        #endregion
    }
}
