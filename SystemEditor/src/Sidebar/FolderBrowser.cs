/*
 * Shows the contents of one folder item as a details list with a toolbar and two context menus,
 * and keeps a back/forward history of visited folders. Navigate unsubscribes from the old folder's
 * service, subscribes to the new one's create/remove/change events and calls Refresh, which builds
 * rows through CreateListItem. Each IFileItem and its ListViewItem point at each other through
 * their Tag properties, and the shown folder's Tag holds this browser. Cut, copy and drag-and-drop
 * carry a FileItems list plus a FileContext naming Copy or Move, which PasteFiles reads. Service
 * events raised on another thread are re-posted to the UI thread with BeginInvoke.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;
using SystemEditor.FileService;
using SystemEditor.Properties;

namespace SystemEditor.Sidebar
{
	
	public partial class FolderBrowser : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Win32 beep, sounded with type 0 when F2 is pressed on a row that cannot be renamed.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		static extern int MessageBeep(uint type);

		const string ITEMCTX_RENAME = "ITEMCTX_RENAME";
		
		/// <summary>
		/// Navigate, Backward and Forward set this and keep the folder's Tag in step with it.
		/// </summary>
		public IFolderItem CurrentFolder { get; set; }
		/// <summary>
		/// Visited folders in order, with HistoryIndex at the one shown. Visiting A, B, C gives
		/// index 2, and two Backward calls bring it to 0.
		/// </summary>
		FileItems History;
		int HistoryIndex;
		/// <summary>
		/// Handle of the system small image list. Row ImageIndex values taken from item.Icon index
		/// into it.
		/// </summary>
		System.IntPtr SysImgList;

		/// <summary>
		/// Kept as fields so the same delegate instances added in Navigate can be removed there
		/// when the folder changes.
		/// </summary>
		FileItemEventHandler RemoveFileItemHandler;
		FileItemEventHandler CreateFileItemHandler;
		FileItemEventHandler FileItemChangedHandler;

		/// <summary>
		/// True while the list has focus, set by ListCtrl_Enter and cleared by ListCtrl_Leave.
		/// </summary>
		bool _ShowFileCustomMenu;

		public FolderBrowser()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Relays every list selection change to SelectedItemsChanged listeners, with this
			// control as sender.
			ListCtrl.SelectedIndexChanged += delegate { if (SelectedItemsChanged != null) SelectedItemsChanged(this, EventArgs.Empty); };

			// Assign system image to the file browser
			SysImgList = SystemEditor.FileService.SystemImages.SmallImageList.Handle;
			ListCtrl.AttachImageList(SysImgList);


			History = new FileItems();
			// -1 means an empty history, so CanBackward and CanForward are both false.
			HistoryIndex = -1;


			CreateFileItemHandler = new FileItemEventHandler(OnFileItemCreated);
			RemoveFileItemHandler = new FileItemEventHandler(OnFileItemRemoved);
			FileItemChangedHandler = new FileItemEventHandler(OnFileItemChanged);

			// Any program-wide file change reloads the whole list.
			Program.Instance.FileChanged += new EventHandler(Instance_FileChanged);
		}

		void Instance_FileChanged(object sender, EventArgs e)
		{
			Refresh();
		}

		void Connect()
		{
		}

		void Disconnect()
		{
		}

		#region APIs

		public bool CanBackward
		{
			get
			{
				// With 3 entries, index 1 or 2 can go back. Index 0 has no earlier entry.
				return HistoryIndex>0 && HistoryIndex<History.Count;
			}
		}

		public bool CanForward
		{
			get
			{
				// With 3 entries, index 0 or 1 can go forward. The last index (2) and the empty
				// state (-1) cannot.
				return HistoryIndex>-1 && HistoryIndex<(History.Count-1);
			}
		}		

		public bool CanUpward
		{
			get
			{
				// A root folder has no Parent, so Up is refused there.
				return CurrentFolder!=null && CurrentFolder.Parent!=null;
			}
		}

		/// <summary>
		/// Raised when the browser shows another folder.
		/// </summary>
		public event EventHandler FolderChangedHandler;

		/// <summary>
		/// Raised when the selection of the list changes.
		/// </summary>
		public event EventHandler SelectedItemsChanged;

		void OnFolderChanged()
		{
			if (FolderChangedHandler != null)
				FolderChangedHandler(this, EventArgs.Empty);
		}

		/// <summary>
		/// The items of the selected rows.
		/// </summary>
		public FileItems SelectedItems
		{
			get { return ItemsOf(ListCtrl.SelectedItems); }
		}

		/// <summary>
		/// The items of all rows.
		/// </summary>
		public FileItems AllFileItems
		{
			get { return ItemsOf(ListCtrl.Items); }
		}

		/// <summary>
		/// Returns the IFileItem tags of the given rows in list order. Rows whose Tag is not an
		/// IFileItem are skipped, and no rows give an empty list.
		/// </summary>
		static FileItems ItemsOf(System.Collections.IEnumerable rows)
		{
			FileItems items = new FileItems();
			foreach (ListViewItem li in rows)
				if (li.Tag is IFileItem)
					items.Add((IFileItem)li.Tag);
			return items;
		}

		/// <summary>
		/// Adds entries to the menu of the list's items.
		/// </summary>
		public void AddMenuItem(ToolStripMenuItem[] items)
		{
			// Appended after the built-in entries. ListCtrl_ItemContext changes only the built-in
			// entries' visibility.
			ItemContext.Items.AddRange(items);
		}

		public void ClearHistory()
		{
			History.Clear();
			// CurrentFolder and the list are left as they are.
			HistoryIndex = -1;
		}
		/// <summary>
		/// Returns false for a null folder, leaving an empty list, no current folder and an
		/// unchanged history.
		/// </summary>
		public bool Navigate(IFolderItem folder)
		{
			ListCtrl.Items.Clear();
			if (CurrentFolder!=null)
			{
				// Clearing the marker makes OnFileItemCreated ignore later events that name the
				// old folder.
				CurrentFolder.Tag = null;
				CurrentFolder.Service.ItemCreated -= CreateFileItemHandler;
				CurrentFolder.Service.ItemRemoved -= RemoveFileItemHandler;
				CurrentFolder.Service.ItemChanged -= FileItemChangedHandler;
			}

			// set up new current folder
			CurrentFolder = folder;
			if (folder == null)
				return false;
			
			// OnFileItemCreated accepts an event only when its sender folder carries this marker.
			CurrentFolder.Tag = this;
			folder.Service.ItemCreated += CreateFileItemHandler;
			folder.Service.ItemRemoved += RemoveFileItemHandler;
			folder.Service.ItemChanged += FileItemChangedHandler;
			// update the file list
			Refresh();
			OnFolderChanged();

			// append to history
			if (HistoryIndex != History.Count-1)
			{
				// Drops the forward entries first. With history A, B, C at index 0, navigating to
				// D leaves A, D at index 1.
				History.RemoveRange(HistoryIndex+1, History.Count-HistoryIndex-1);
			}

			History.Add(folder);
			HistoryIndex = History.Count-1;
			return true;
		}

		public void Backward()
		{
			if (CanBackward)
			{
				if (CurrentFolder != null)
					CurrentFolder.Tag = null;
				// Only the index moves and the list stays intact, so Forward can return. The
				// pre-decrement picks the previous entry.
				CurrentFolder = History[--HistoryIndex] as IFolderItem;
				CurrentFolder.Tag = this;
				Refresh();
				OnFolderChanged();
			}
		}	

		public void Forward()
		{
			if (CanForward)
			{
				if (CurrentFolder != null)
					CurrentFolder.Tag = null;
				CurrentFolder = History[++HistoryIndex] as IFolderItem;
				CurrentFolder.Tag = this;
				Refresh();
				OnFolderChanged();
			}
		}	

		public void Upward()
		{
			if (CanUpward)
				Navigate(CurrentFolder.Parent);
		}	

		// Mono's OnEnabledChanged calls Refresh, as when a modal dialog closes: that repaints only,
		// so the selection the dialog works on stays.
		bool _EnabledChanging;

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The flag is true only during the base call, so a Refresh triggered from inside it
			// only repaints.
			_EnabledChanging = true;
			try { base.OnEnabledChanged(e); }
			finally { _EnabledChanging = false; }
		}

		public override void Refresh()
		{
			if (_EnabledChanging)
			{
				base.Refresh();
				return;
			}
			// The list is cleared even when no folder is set, so a null folder shows an empty
			// list.
			ListCtrl.Items.Clear();

			if (CurrentFolder==null)
				return;

			// The toolbar is disabled and the wait cursor shown while the folder is enumerated.
			Toolbar.Enabled = false;
			this.Cursor = Cursors.WaitCursor;
				
			try
			{
				// Exceptions during enumeration are swallowed. Rows added before the failure stay,
				// and the cursor and toolbar are still restored below.
				foreach (IFileItem item in CurrentFolder.EnumItems())
				{
					ListViewItem li = CreateListItem(item);
					ListCtrl.Items.Add(li);
				}
			}
			catch(Exception)
			{
			}
			
			this.Cursor = Cursors.Default;
			Toolbar.Enabled = true;
		}
		#endregion

		#region private methods

		/// <summary>
		/// Links both ways: item.Tag gets the row and row.Tag gets the item. Service events reach
		/// the row through item.Tag. The name also becomes the row key that NewFolder checks.
		/// </summary>
		ListViewItem CreateListItem(IFileItem item)
		{
			ListViewItem li = new ListViewItem();
			item.Tag = li;

			// Folders show the folder-type text in the Size column. Files show their formatted
			// size.
			string itemSize = SystemEditor.Properties.Resources.FolderType; 
			if (!item.IsFolder)
				itemSize = SystemEditor.FileService.LocalFileSystem.FormatFileSize(item.Size, false);
			
			li.Name = item.Name;
			li.Text = item.Name;
			li.SubItems.Add(itemSize);
			li.SubItems.Add(item.Type);

			li.Tag = item;
			li.ImageIndex = item.Icon;
			
			return li;
		}

		/// <summary>
		/// Does nothing for an item with no row. It rewrites sub-items 1 and 2, so the row must
		/// have the two sub-items that CreateListItem adds.
		/// </summary>
		void UpdateListItem(IFileItem item)
		{
			ListViewItem li = item.Tag as ListViewItem;
			if (li == null)
				return;

			string itemSize = SystemEditor.Properties.Resources.FolderType; 
			if (!item.IsFolder)
				itemSize = SystemEditor.FileService.LocalFileSystem.FormatFileSize(item.Size, false);
			
			li.Text = item.Name;
			li.SubItems[1].Text = itemSize;
			li.SubItems[2].Text = item.Type.ToString();
			li.Tag = item;
			li.ImageIndex = item.Icon;
		}
		
		/// <summary>
		/// Stores the selected rows' items under the FileItems type key and the action under the
		/// FileContext type key. PasteFiles reads the same two keys.
		/// </summary>
		DataObject MakeDataObject(FileActions action)
		{
			FileItems files = new FileItems();
	
			for (int i=0; i<ListCtrl.SelectedItems.Count; i++)
			{
				IFileItem fileItem = ListCtrl.SelectedItems[i].Tag as IFileItem;
				files.Add(fileItem as IFileItem);
			}
			
			DataObject data = new DataObject();
			data.SetData(typeof(FileItems), files);
			
			FileContext fileCtx = new FileContext(action);
			data.SetData(typeof(FileContext), fileCtx);
			
			return data;
		}
		
		/// <summary>
		/// True whenever the internal clipboard holds a FileItems entry. The destination is not
		/// inspected.
		/// </summary>
		bool CanPasteTo(IFileItem dest)
		{
			return (InternalClipboard.GetDataPresent(typeof(FileItems)) == true);
		}
		
		bool CanPasteHere()
		{
			return CanPasteTo(CurrentFolder);
		}		
		
		/// <summary>
		/// Null data or a null destination does nothing. A copy leaves the clipboard filled so it
		/// can be pasted again. A move clears it once the items are moved.
		/// </summary>
		void PasteFiles(IDataObject data, IFolderItem destFolder)
		{
			if (data==null || destFolder==null)
				return;

			FileItems items = data.GetData(typeof(FileItems)) as FileItems;
			FileContext ctx = data.GetData(typeof(FileContext)) as FileContext;
			if (items!=null)
			{
				if (ctx.Action==FileActions.Copy)
				{
					destFolder.CopyHere(items);
				}
				else if (ctx.Action==FileActions.Move)
				{
					destFolder.MoveHere(items);
					InternalClipboard.Clear();
				}
			}			
		}
		
		void OnDragItem(object sender, ItemDragEventArgs e)
		{
			// Right-button drags start nothing. A left drag starts with a Copy context, which
			// ListCtrl_DragDrop replaces at drop time.
			if (e.Button==MouseButtons.Right)
				return;

				IDataObject data = MakeDataObject(FileActions.Copy);
				ListCtrl.DoDragDrop(data, DragDropEffects.All);
		}

		void ListCtrl_DragEnter(object sender, DragEventArgs e)
		{
			// Allows Copy on entry. ListCtrl_DragOver refines the effect on every move.
			e.Effect = DragDropEffects.Copy;
		}
		
		void ListCtrl_DragOver(object sender, DragEventArgs e)
		{
			// If the folder is null, deny drag/drop
			if (CurrentFolder == null)
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			
			// Drag coordinates arrive in screen space and are converted to list client space for
			// hit testing.
			Point pt = ListCtrl.PointToClient(new Point(e.X, e.Y));

			// Get the targe item
			ListViewItem dropTarget = ListCtrl.HitTestItem(pt);
			IFolderItem folder = null;
			// Only folder rows become drop targets. Anywhere else, the drop goes to the current
			// folder.
			if (dropTarget != null && dropTarget.Tag is IFolderItem)
			{
				ListCtrl.DropTarget = dropTarget;
				folder = dropTarget.Tag as IFolderItem;
			}
			else
				ListCtrl.DropTarget = null;

			// Refused when the dragged rows include the target, when there is no target and the
			// current folder lacks Write, or when the target folder lacks Write.
			if ((ListCtrl.DragSource != null && ListCtrl.DragSource.Contains(ListCtrl.DropTarget)) ||
				(ListCtrl.DropTarget == null && !HasFlag(CurrentFolder.Permission, AccessRight.Write)) ||
				(folder != null && !HasFlag(folder.Permission, AccessRight.Write))				
				)
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				// Bit 4 of KeyState is the Shift key, so a Shift-drag moves and a plain drag
				// copies.
				e.Effect = (e.KeyState & 4) == 4 ? DragDropEffects.Move : DragDropEffects.Copy;
			}
		}
		
		void ListCtrl_DragDrop(object sender, DragEventArgs e)
		{
			IFolderItem folder = null;
			if (ListCtrl.DropTarget != null)
				folder = ListCtrl.DropTarget.Tag as IFolderItem;

			if (folder == null)
				folder = CurrentFolder;
			
			// Uses the same Shift rule and overwrites the FileContext stored when the drag began.
			if ((e.KeyState & 4) == 4)
			{
				FileContext ctx = new FileContext(FileActions.Move);
				e.Data.SetData(typeof(FileContext), ctx);
			}
			else
			{
				FileContext ctx = new FileContext(FileActions.Copy);
				e.Data.SetData(typeof(FileContext), ctx);
			}
			
			PasteFiles(e.Data, folder);
		}

		void OnFileItemCreated(object sender, IFileItem item)
		{
			// Calls from another thread are re-posted to the UI thread with the same arguments.
			if (InvokeRequired)
			{
				FileItemEventHandler fileHandler = new FileItemEventHandler(OnFileItemCreated);
				this.BeginInvoke(fileHandler, new Object[]{sender, item});
			}
			else
			{
				IFileItem folder = sender as IFileItem;
				if (folder == null)
					return;
				
				// Events for a folder this browser is not showing are ignored.
				if (folder.Tag != this)
					return;
				
				foreach (ListViewItem li in ListCtrl.Items)
				{
					IFileItem itm = li.Tag as IFileItem;
					if (itm == null)
						continue; 
					
					// A row with the same Path is reused and refreshed instead of being added a
					// second time.
					if (itm.Path == item.Path)
					{ //--- found
						item.Tag = li;
						UpdateListItem(item);
						return;
					}
				}

				//--- not found
				ListViewItem cli = CreateListItem(item);
				ListCtrl.Items.Add(cli);
			}
		}

		void OnFileItemRemoved(object sender, IFileItem item)
		{
			if (this.InvokeRequired)
			{
				// Items without a row are dropped before marshalling, because there is nothing to
				// remove.
				if (item.Tag == null)
					return;
				
				FileItemEventHandler fileHandler = new FileItemEventHandler(OnFileItemRemoved);
				this.BeginInvoke(fileHandler, new Object[]{sender, item});
			}
			else
			{
				ListViewItem li = item.Tag as ListViewItem;
				if (li != null)
				{
					li.Remove();
				}
			}
		}

		void OnFileItemChanged(object sender, IFileItem item)
		{
			if (this.InvokeRequired)
			{
				if (item.Tag == null)
					return;
				
				FileItemEventHandler fileHandler = new FileItemEventHandler(OnFileItemChanged);
				this.BeginInvoke(fileHandler, new Object[]{sender, item});
			}
			else
			{
				UpdateListItem(item);
			}
		}

		/// <summary>
		/// Picks the first free name among the current row keys. If the base name and "base (2)"
		/// exist, "base (3)" is used. Needs a current folder.
		/// </summary>
		public void NewFolder()
		{
			string newFolder = SystemEditor.Properties.Resources.Newfolder;
			
			string folderName = newFolder;
			int suffix = 2;
			while (ListCtrl.Items.ContainsKey(folderName))
			{
				folderName = string.Format("{0} ({1})", newFolder, suffix++);
			}
			
			IFolderItem folder = CurrentFolder.CreateFolder(folderName);
			if (folder == null)
			{
				FileMsgs msg = FileMsgs.CannotCreateTarget;
				string param = folderName;
				FileOperation.ShowMsgBox(msg, param);
			}
			else
			{
				// A row exists only if the service's created event has already added one through
				// OnFileItemCreated. If so, the label edit starts at once.
				ListViewItem li = folder.Tag as ListViewItem;
				if (li != null)
				{
					li.BeginEdit();
				}
			}
		}

		bool CanRename(ListViewItem item)
		{
			// Renaming needs the Modify right. A null row or a row without an IFileItem returns
			// false.
			if (item!=null && item.Tag is IFileItem)
			{	
				AccessRight perm=((IFileItem)item.Tag).Permission;
				bool canRename = (HasFlag(perm, AccessRight.Modify));
				return canRename;
			}
			return false;
		}

		bool RenameItem(ListViewItem item, string name)
		{
			// CheckFileName may rewrite the name through ref, and a rejected name returns false.
			bool goodName = FileOperation.CheckFileName(item.Text, ref name);

			if (!goodName)
				return false;

			// An unchanged name counts as success without calling the service.
			if (name == item.Text)
				return true;

			IFileItem fileItem = item.Tag as IFileItem;
			if (fileItem!=null)
			{
				this.Cursor = Cursors.WaitCursor;
				bool ok = fileItem.Rename(name);
				if (!ok)
				{
					FileMsgs msg = FileMsgs.CannotRenameFileTo;
					string[] param = new string[2];
					param[0] = item.Text;
					param[1] = name;
					// The failure message gets the old name and the new name, in that order.
					FileOperation.ShowMsgBox(msg, param);
				}
				this.Cursor = Cursors.Default;

				return ok;
			}
			return false;
		}

		private void OnItemBeforeRename(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			ListViewItem li = ListCtrl.Items[e.Item];
			IFileItem fileItem = li.Tag as IFileItem;

			// Rows without an IFileItem may be edited freely. Items lacking Modify have the edit
			// cancelled.
			if (fileItem == null)
				return;

			if (!HasFlag(fileItem.Permission, AccessRight.Modify))
			{ // no permission
				e.CancelEdit = true;
				return;
			}
		}

		private void OnItemAfterRename(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// A null label means the user cancelled the edit.
			if (e.Label == null)
				return;

			ListViewItem li = ListCtrl.Items[e.Item];

			// The control's own label change is cancelled in both cases. On failure, editing
			// restarts so the user can fix the name.
			if (RenameItem(li, e.Label))
			{
				e.CancelEdit = true;
			}
			else
			{
				e.CancelEdit = true;
				li.BeginEdit();
			}
		}
		
		/// <summary>
		/// Asks once for the whole selection. Returns false only when declined, and true even if
		/// some deletions fail. Each failure is reported with that row's text.
		/// </summary>
		public bool DeleteSelectedItems()
		{		
			FileMsgs msg = FileMsgs.DeletingConfirm;
			MsgBoxResult result = FileOperation.ShowMsgBox(msg);

			if (result != MsgBoxResult.Yes)
				return false;
			
			this.Cursor = Cursors.WaitCursor;
			
			foreach (ListViewItem li in ListCtrl.SelectedItems)
			{
				IFileItem item = li.Tag as IFileItem;
				if (item == null || !item.Delete())
				{
					FileMsgs msg2 = FileMsgs.CannotDeleteFile;
					string param = li.Text;
					FileOperation.ShowMsgBox(msg2, param);
				}
			}
			
			this.Cursor = Cursors.Default;	

			return true;
		}

		private void Toolbar_Connect(object sender, System.EventArgs e)
		{
			Connect();
		}

		private void Toolbar_Disconnect(object sender, System.EventArgs e)
		{
			Disconnect();
		}

		private void Toolbar_Refresh(object sender, System.EventArgs e)
		{
			Refresh();
		}

		private void Toolbar_Backward(object sender, System.EventArgs e)
		{
			Backward();
		}

		private void Toolbar_Forward(object sender, System.EventArgs e)
		{
			Forward();
		}

		private void Toolbar_Upward(object sender, System.EventArgs e)
		{
			Upward();
		}

		/// <summary>
		/// The about action belongs to the current folder's service. Nothing happens without a
		/// folder.
		/// </summary>
		private void Toolbar_About(object sender, System.EventArgs e)
		{
			if (this.CurrentFolder != null)
				this.CurrentFolder.Service.About();
		}

		public void ItemContext_Open(object sender, System.EventArgs e)
		{
			OpenSelectedItem();
		}

		public void ItemContext_Cut(object sender, System.EventArgs e)
		{
			IDataObject data = MakeDataObject(FileActions.Move);
			InternalClipboard.SetDataObject(data);
		}

		public void ItemContext_Copy(object sender, System.EventArgs e)
		{
			IDataObject data = MakeDataObject(FileActions.Copy);
			InternalClipboard.SetDataObject(data);
		}

		private void ItemContext_Paste(object sender, System.EventArgs e)
		{
			// Pastes into the focused row's folder. If that row is not a folder, folder is null
			// and PasteFiles does nothing.
			ListViewItem li = ListCtrl.FocusedItem;
			IFolderItem folder = li.Tag as IFolderItem;
			
			IDataObject data = InternalClipboard.GetDataObject();
			if (data != null)
			{
				PasteFiles(data, folder);
			}
		}

		private void ItemContext_Rename(object sender, System.EventArgs e)
		{
			ListCtrl.FocusedItem.BeginEdit();
		}

		private void ItemContext_Delete(object sender, System.EventArgs e)
		{
			DeleteSelectedItems();
		}

		private void ItemContext_Property(object sender, System.EventArgs e)
		{
			// Properties are shown for the first selected row only.
			if (ListCtrl.SelectedItems.Count > 0)
			{
				IFileItem fileItem = ListCtrl.SelectedItems[0].Tag as IFileItem;
				SystemEditor.FileHandling.PropertySheet sheet = new SystemEditor.FileHandling.PropertySheet(fileItem);
				sheet.ShowDialog();
			}
		}

		public void FolderContext_Paste(object sender, System.EventArgs e)
		{
			IDataObject data = InternalClipboard.GetDataObject();
			if (data != null)
			{
				PasteFiles(data, CurrentFolder);
			}		
		}

		private void FolderContext_NewFolder(object sender, System.EventArgs e)
		{
			NewFolder();		
		}

		private void FolderContext_Property(object sender, System.EventArgs e)
		{
			if (CurrentFolder != null)
			{
				SystemEditor.FileHandling.PropertySheet sheet = new SystemEditor.FileHandling.PropertySheet(CurrentFolder);
				sheet.ShowDialog();
			}
		}

		private void OpenSelectedItem()
		{
			// Only the first selected row is opened. Folders are navigated into, and files open
			// only on the service named "LocalSystem".
			if (ListCtrl.SelectedItems.Count <= 0)
				return;

			ListViewItem li=ListCtrl.SelectedItems[0];
			IFileItem item = li.Tag as IFileItem;
			
			if (item.IsFolder)
			{ //--- goto selected folder
				Navigate(item as IFolderItem);
				return;
			}

			if (item.Service.Name == "LocalSystem")
			{
				if (item != null)
				{
					// Files with a document handler open through DocumentManager. Others get an
					// information box.
					object handler = DocumentManager.GetDocumentHandler(item.Path);
					if (handler!=null)
					{ //--- call document handler to open the file
						DocumentManager.OpenDocument(item.Path);
					}
					else
					{
						string unSupported = Resources.UnsupportedFile;
						string appName = Resources.SystemEditorText;
						MessageBox.Show(this, unSupported, appName, MessageBoxButtons.OK, MessageBoxIcon.Information);						
					}
				}
			}
		}

		private void ListCtrl_ItemDoubleClick(ListViewItem item, MouseEventArgs e)
		{
			// Right-button double-clicks are ignored.
			if (e.Button == MouseButtons.Right)
				return;

			OpenSelectedItem();
		}

		private void OnBrowserVisibleChanged(object sender, EventArgs e)
		{
			// The system image list is attached again each time the control becomes visible.
			if (this.Visible)
				ListCtrl.AttachImageList(SysImgList);
		}

		public void FolderContext_SelectAll(object sender, EventArgs e)
		{
			ListCtrl.SelectAll();
		}

		private void ListCtrl_ItemContext(ListViewItem listitem, MouseEventArgs e)
		{
			//--- file item menu
			IFileItem item = listitem.Tag as IFileItem;
			if (item == null)
				return ;
					
			//--- open menu item

			if (item is IFolderItem)
			{
				OpenMenuItem.Enabled = true;
			}
			else
			{
				// The extension is lower-cased, so ".XML" matches ".xml".
				string ext = System.IO.Path.GetExtension(item.Path).ToLower();

				// Files can be opened only on the "LocalSystem" service and only with one of the
				// listed extensions. Folders are always openable.
				bool canOpen = (item.Service.Name == "LocalSystem" && (ext == ".bin" || ext == ".pc7" || ext == ".xml" ||
					ext == ".t64" || ext == ".t59" || ext == ".t60" || ext == ".t66" || ext == ".t62" ||
					ext == ".t63" || ext == ".t41" || ext == ".t65" || ext == ".t44" || ext == ".tornevan"));
				OpenMenuItem.Enabled = canOpen;
			}

			
			bool multiSel = ListCtrl.SelectedItems.Count>1;
			// Menu visibility follows the clicked item's rights only, even when several rows are
			// selected.
			AccessRight permit = item.Permission;
			
			bool permList = HasFlag(permit, AccessRight.List);
			bool permRead = HasFlag(permit, AccessRight.Read);
			bool permWrite = HasFlag(permit, AccessRight.Write);
			bool permAdmin = HasFlag(permit, AccessRight.Remove);
			bool permList2 = HasFlag(permit, AccessRight.Modify);
			
			// Pasting onto a row needs a single selection, a folder with Write, and file items on
			// the internal clipboard.
			bool canPaste = (!multiSel && item.IsFolder && permWrite && CanPasteTo(item as IFolderItem));
			
			// Copy needs List, and Cut needs both List and Read. Delete needs Remove, and Rename
			// needs Modify.
			CopyMenuItem.Visible = permList;
			CutMenuItem.Visible = (permList && permRead);
			ItemPaseMenuItem.Visible = canPaste;
			DeleteMenuItem.Visible = permAdmin;
			RenameMenuItem.Visible = permList2;

			// Each separator is hidden when every entry in its group is hidden.
			ItemCopyGroupSeperator.Visible = permList || canPaste;
			RenameGroupSeperator.Visible = permAdmin || permList2;
			
			ItemContext.Show(ListCtrl, e.Location);
		}

		/// <summary>
		/// Right-button release over the list shows the folder menu. Without a current folder, the
		/// menu is shown disabled.
		/// </summary>
		private void ListCtrl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			if (CurrentFolder == null)
			{
				FolderContext.Enabled = false;
			}
			else
			{
				FolderContext.Enabled = true;

				bool permWrite = HasFlag(CurrentFolder.Permission, AccessRight.Write);
				bool canPaste  = (permWrite && CanPasteHere());

				// New Folder and its separator need Write. Paste also needs file items on the
				// internal clipboard.
				NewFolderMenuItem.Visible = permWrite;
				FolderPasteMenuItem.Visible = canPaste;
				FolderPasteSeperator.Visible = permWrite;
			}

			FolderContext.Show(ListCtrl, e.Location);
		}

		/// <summary>
		/// Every bit of value must be set in permit. A value combining two rights needs both, and a
		/// zero value always passes.
		/// </summary>
		bool HasFlag(AccessRight permit, AccessRight value)
		{
			return ((permit & value) == value);
		}

		private void ListCtrl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F2 renames the focused row if it has Modify, otherwise it beeps.
			if (e.KeyCode == Keys.F2)
			{			
				// Rename
				if (CanRename(ListCtrl.FocusedItem))
					ListCtrl.FocusedItem.BeginEdit();
				else
					MessageBeep(0);
			}
			else if (e.KeyCode == Keys.F5)
			{
				// F5 reloads the list from the current folder.
				Refresh();				
			}
			else if (e.KeyCode == Keys.Enter)
			{
				OpenSelectedItem();
			}
			else if (e.KeyCode == Keys.Back)
			{
				// Backspace steps back in history, not up to the parent.
				Backward();
			}
			else if (e.Control && e.KeyCode == Keys.X)
			{ //--- Ctrl+X
				ItemContext_Cut(this, e);
			}
			else if (e.Control && e.KeyCode == Keys.C)
			{ //--- Ctrl+C
				ItemContext_Copy(this, e);
			}
			else if (e.Control && e.KeyCode == Keys.V)
			{ //--- Ctrl+V
				// Ctrl+V pastes into the current folder only when the internal clipboard holds
				// file items.
				if (CanPasteHere())
					FolderContext_Paste(this, e);
			}
			else if (e.KeyCode == Keys.Delete)
			{
				// Delete asks for confirmation before removing the selected rows.
				ItemContext_Delete(this, e);
			}
			else if (e.Control && e.KeyCode == Keys.A)
			{ //-- Ctrl+A
				ListCtrl.SelectAll();
			}
		}

		private void ListCtrl_Enter(object sender, System.EventArgs e)
		{
			_ShowFileCustomMenu = true;
		}

		private void ListCtrl_Leave(object sender, System.EventArgs e)
		{
			_ShowFileCustomMenu = false;
		}

		private IMenuItem GetCustomMenu()
		{
			if (!_ShowFileCustomMenu)
				return null;

			return null;
		}

#endregion private methods

	}
}
