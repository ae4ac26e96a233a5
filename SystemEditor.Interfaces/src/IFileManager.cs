/*
 * Registration calls for file services and file handlers, each returning a bool, and a list type
 * for file items.
 */
using System.Collections.Generic;
namespace SystemEditor
{
    public class FileItems : List<IFileItem>
    {
        public FileItems() : base() { }
    }

    public interface IFileManager
    {
        bool RegisterFileService(IFileService service);
        bool UnregisterFileService(IFileService service);
        bool RegisterFileHandler(IFileHandler handler);
        bool UnregisterFileHandler(IFileHandler handler);
    }
}
