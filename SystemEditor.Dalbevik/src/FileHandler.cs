/*
 * Claims .bin files in any letter case and offers them an upload context-menu entry, without
 * property pages.
 */
using System.IO;

namespace SystemEditor.Dalbevik
{
    class FileHandler : IFileHandler
    {
        #region IFileHandler Members

        public bool Handled(IFileItem item)
        {
            string ext = Path.GetExtension(item.Path).ToLower();

            return ext == ".bin";
        }

        public IMenuItem GetContexMenu(IFileItem item)
        {
            // The item keeps the path until it is invoked.
            return new UploadMenuItem(item.Path);
        }

        public PropertyPages GetPropPages(IFileItem item)
        {
            return null;
        }

        #endregion
    }
}
