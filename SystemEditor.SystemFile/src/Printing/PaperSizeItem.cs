/*
 * Wraps a printer paper size so that ToString, as used by list items, shows its paper name.
 */
using System.Drawing.Printing;

namespace SystemEditor.SystemFile.Printing
{
    public class PaperSizeItem
    {
        public PaperSize Item;

        public PaperSizeItem(PaperSize item)
        {
            Item = item;
        }

        public override string ToString()
        {
            return Item.PaperName;
        }
    }
}
