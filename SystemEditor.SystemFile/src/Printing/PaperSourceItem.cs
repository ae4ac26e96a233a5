/*
 * Wraps a printer paper source so that ToString, as used by list items, shows its source name.
 */
using System.Drawing.Printing;

namespace SystemEditor.SystemFile.Printing
{
    public class PaperSourceItem
    {
        public PaperSource Item;

        public PaperSourceItem(PaperSource item)
        {
            Item = item;
        }

        public override string ToString()
        {
            return Item.SourceName;
        }
    }
}
