/*
 * Folder contracts built on IFileItem for creating, listing, copying and moving children; the web
 * variant adds uploading.
 */
namespace SystemEditor
{
    /// <summary>
    /// Item event handler 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="item"></param>
    public delegate void FileItemEventHandler(object sender, IFileItem item);

    public interface IFolderItem : IFileItem
    {
        bool Exists(string name);
        IFolderItem CreateFolder(string name);
        IFileItem CreateFile(string name);
        FileItems EnumItems();
        /// <summary>
        /// CopyHere and MoveHere take a whole FileItems list and report a single bool for the
        /// batch.
        /// </summary>
        bool CopyHere(FileItems items);
        bool MoveHere(FileItems items);
    }    

    public interface IWebFolderItem : IFolderItem, IFileItem
    {
        IFileItem UploadFile(string name, long size);
    }
}
