/*
 * Pairs a channel with its page and row position, as plain fields.
 */
using SystemEditor.SystemFile;

namespace SystemEditor.SystemFile.Views
{
    public class ChannelInfo
    {
        public Channel Channel;
        public int     PageIndex;
        public int     RowIndex;
    }
}
