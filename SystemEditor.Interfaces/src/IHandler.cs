/*
 * Contract for an object that claims file items and supplies their context menu and property
 * pages.
 */
using System.Collections.Generic;
namespace SystemEditor
{
    public class FileHandlers : List<IFileHandler>
    {
        public FileHandlers() : base() { }
    }

    public interface IFileHandler
    {
        bool Handled(IFileItem item);
        IMenuItem GetContexMenu(IFileItem item);
        PropertyPages GetPropPages(IFileItem item);
    }
}
