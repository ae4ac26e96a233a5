using System;
using System.IO;
namespace SystemEditor
{
    public interface IFileItem
    {
        /// <summary>
        /// Get reference of file service that created this item.
        /// </summary>
        IFileService Service { get; }
        /// <summary>
        /// Assosiating for IViewFile.
        /// </summary>
        string Name { get; }
        string Path { get; }
        /// <summary>
        /// A flags value; test single rights with a bitwise AND, since an item can hold several
        /// rights at once.
        /// </summary>
        AccessRight Permission { get; }
        long Size { get; }
        string Type { get; }

        DateTime ModifyDate { get; }

        int Icon { get; }
        int OpenedIcon { get; }
        int LargeIcon { get; }
        /// <summary>
        /// Gives the containing folder item.
        /// </summary>
        IFolderItem Parent { get; }
        /// <summary>
        /// IsFolder tells whether the item can be treated as an IFolderItem.
        /// </summary>
        bool IsFolder { get; }
        bool HasChild { get; }
        // Angle is a object reference.
        // Type is your own class or object.
        object Tag { get; set; }
        // open in exclusive mode
        Stream Open(AccessMode mode);
        /// <summary>
        /// The bool results report success; Update reloads the item's details.
        /// </summary>
        bool Delete();
        bool Rename(string newname);
        void Update();
    }
}
