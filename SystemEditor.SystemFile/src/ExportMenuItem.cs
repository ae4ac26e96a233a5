/*
 * Supplies a menu entry labelled from the ExportChannelTable resource string. The entry is always
 * visible and enabled, has no icon and no sub-items, and reports its type as an item of the Export
 * submenu. It holds the SystemDocument passed to its constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using SystemEditor.SystemFile.Views;
using System.Drawing.Imaging;

namespace SystemEditor.SystemFile
{
    public class ExportMenuItem : IMenuItem
    {
        private SystemDocument _Document;

        public ExportMenuItem(SystemDocument doc)
        {
            this._Document = doc;
        }

        #region IMenuItem Members

        string IMenuItem.Command
        {
            get { return Properties.Resources.ExportChannelTable; }
        }

        System.Drawing.Image IMenuItem.Icon
        {
            get { return null; }
        }

        bool IMenuItem.Visible
        {
            get { return true; }
        }

        bool IMenuItem.Enabled
        {
            get { return true; }
        }

        List<IMenuItem> IMenuItem.SubItems
        {
            get { return null; }
        }

        MenuItemType IMenuItem.Type
        {
            // An entry of the Export menu.
            get { return MenuItemType.ExportSubMenuItem; }
        }

        void IMenuItem.OnInvoke(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
