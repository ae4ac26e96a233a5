/*
 * Tells the host which file items are system files. A non-folder whose extension is .bin, compared
 * without regard to case, is opened for reading, and it is accepted only if SystemDocument returns
 * a header from it. The handler offers no context menu and builds one property page per item.
 */
using System.IO;

namespace SystemEditor.SystemFile
{
    public class SystemFileHandler : IFileHandler
    {
        #region IFileHandler Members

        bool IFileHandler.Handled(IFileItem item)
        {
            if (!item.IsFolder)
            {
                string ext = Path.GetExtension(item.Name);
                if (string.Compare(ext, ".bin", true) == 0)
                {
                    Stream stream = null;
                    ChannelPlanHeader header = null;

                    try
                    {
                        stream = item.Open(AccessMode.Read);
                        header = SystemDocument.GetSystemFileHeader(stream);
                    }
                    finally
                    {
                        // Closing in finally releases the stream even when reading the header
                        // throws; the exception still reaches the caller.
                        if (stream != null) stream.Close();
                    }

                    return header != null;
                }
            }

            return false;
        }

        public IMenuItem GetContexMenu(IFileItem item)
        {
            return null;
        }

        PropertyPages IFileHandler.GetPropPages(IFileItem item)
        {
            PropertyPages pgs = new PropertyPages();
            pgs.Add(new PropertyPage(item));

            return pgs;
        }

        #endregion
    }
}
