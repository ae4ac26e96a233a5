/*
 * Acts as an in-memory folder that groups named folder items into one browsable root. Items are
 * added with RegisterItem, either as given or as a new CeFolderItem built for a device path under
 * a display name. EnumItems returns the registered items. Name, Path, Parent, size and icons are
 * fixed placeholders, and create, copy, move, open, delete and rename do nothing, returning null
 * or false.
 */
using System;
using System.Collections.Generic;

using SystemEditor.FileService;
using SystemEditor.ActiveSync;

namespace SystemEditor.ActiveSync
{
    class CeVirtualFolderItem : IFolderItem, IFileItem
    {
        #region members
        protected CeVirtualFolderItem _Parent;
        protected CeFileService _Service;
        
        private object _Tag;
        private string _Name = String.Empty;
        private string _Path = String.Empty;

        /// <summary>
        /// Keys are the display names used at registration; Dictionary.Add throws an
        /// ArgumentException for a name that is already present.
        /// </summary>
        protected Dictionary<string, IFolderItem> _FolderMap = new Dictionary<string, IFolderItem>();
        #endregion

        #region methods
        internal CeVirtualFolderItem(CeFileService serv, string name)
        {
            _Service = serv;
            _Name = name;
        }
        internal CeVirtualFolderItem(CeFileService serv, string name, CeVirtualFolderItem parent)
        {
            _Service = serv;
            _Name = name;
            _Parent = parent;
        }
        public void RegisterItem(string name, IFolderItem item)
        {
            _FolderMap.Add(name, item);
        }
        public void RegisterItem(string name, string itemPath)
        {
            // Each path becomes a directory item with read, write and list rights, zero size and a
            // MinValue time, with this virtual folder as its parent.
            AccessRight access = AccessRight.Read | AccessRight.Write | AccessRight.List;
            CeFolderItem item = new CeFolderItem(_Service, this, itemPath, 0, System.DateTime.MinValue, 
                (int)AttributeType.DIRECTORY, access);
            // The registration name is shown in place of the path's last segment and also serves
            // as the map key.
            item.SetDisplayName(name);
            _FolderMap.Add(name, item);
        }
        public void UnregisterItem(string name)
        {
            // Unknown names are ignored rather than raising an error.
            if (_FolderMap.ContainsKey(name))
                _FolderMap.Remove(name);
        }
        public bool Exists(string name)
        {
            return _FolderMap.ContainsKey(name);
        }
        public IFolderItem CreateFolder(string name)
        {
            return null;
        }
        public IFileItem CreateFile(string name)
        {
            return null;
        }
        public FileItems EnumItems()
        {
            FileItems items = new FileItems();
            // The foreach casts every stored value to CeFolderItem, so the map is expected to hold
            // only that type.
            foreach (CeFolderItem item in _FolderMap.Values)
                items.Add(item);
            return items;
        }
        public bool CopyHere(FileItems items)
        {
            return false;
        }
        public bool MoveHere(FileItems items)
        {
            return false;
        }
        #endregion

        #region properties
        public IFileService Service
        {
            get { return _Service; }
        }
        public string Name
        {
            get { return String.Empty; }
        }
        public string Path
        {
            get { return String.Empty; }
        }
        public AccessRight Permission
        {
            get { return AccessRight.Read | AccessRight.Write; }
        }
        public long Size
        {
            get { return 0; }
        }
        public string Type
        {
            get { return "Virtual Folder";  }
        }
        public DateTime ModifyDate
        {
            get { return DateTime.MinValue; }
        }
        public int Icon
        {
            get { return 0;  } // cann't be accessed
        }
        public int OpenedIcon
        {
            get {  return 0; } // cann't be accessed
        }
        public int LargeIcon
        {
            get { return 0; } // cann't be accessed
        }
        public IFolderItem Parent
        {
            get { return null; }
        }
        public bool IsFolder
        {
            get { return true; } // always true for virtual folder item
        }
        public bool HasChild
        {
            // Becomes true once at least one item is registered.
            get { return (_FolderMap.Count > 0)?true:false; }
        }
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        #endregion

        #region silly
        public System.IO.Stream Open(AccessMode mode)
        {
            return null;
        }
        public bool Delete()
        {
            return false;
        }
        public bool Rename(string newname)
        {
            return false;
        }
        public void Update()
        {

        }
        #endregion
    }
}
