/*
 * Folder that exists only in memory: its children are whatever has been added to the FileItems
 * list it owns, and nothing is read from disk. Items and EnumItems return that same list instance,
 * so a change made through either one is seen by both, and by HasChild and Exists. Creating files
 * or folders, and copying or moving into it, throw NotSupportedException.
 */
using System;
using System.Windows.Forms;

using SystemEditor.Controls;

namespace SystemEditor.FileService
{
    public class VirtualFolderItem : VirtualFileItem, IFolderItem
    {
        #region User    
        /// <summary>
        /// Created with the object and never reassigned in this class, so any list reference handed
        /// out by Items or EnumItems stays current.
        /// </summary>
        private FileItems m_items = new FileItems();
        #endregion

        #region Constructor

        public VirtualFolderItem(IFileService service, string name, string path, IFolderItem parent)
            : base(service, name, path, parent)
        {
            m_Icon = SystemImages.GetDefaultFolderImageIndex(false, false);
            m_OpenedIcon = SystemImages.GetDefaultFolderImageIndex(true, false);
            m_LargeIcon = SystemImages.GetDefaultFolderImageIndex(false, true);
        }

        #endregion

        #region IFolderItem Members    
        public FileItems Items
        {
            get { return m_items; }
        }

        public override bool IsFolder
        {
            get { return true; }
        }

        public override bool HasChild
        {
            get { return m_items.Count > 0; }
        }

        public bool Exists(string name)
        {
            // Linear scan using string ==, which is ordinal and case-sensitive: if a child is
            // named "Docs", Exists("docs") returns false, and an empty list always returns false.
            foreach (IFileItem item in m_items)
            {
                if (item.Name == name)
                    return true;
            }
            return false;
        }

        public IFolderItem CreateFolder(string name)
        {
            throw new NotSupportedException();
        }

        public IFileItem CreateFile(String name)
        {
            throw new NotSupportedException();
        }

        public FileItems EnumItems()
        {
            return m_items;
        }

        public Boolean CopyHere(FileItems items)
        {
            throw new NotSupportedException();
        }

        public Boolean MoveHere(FileItems items)
        {
            throw new NotSupportedException();
        }
        #endregion


    }
}
