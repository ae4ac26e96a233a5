/*
 * Defines two menu entries, one for import and one for export, that share the same text and icon
 * and are enabled only while a device is present. Invoking either one connects the device file
 * system if needed, then shows the matching dialog modally over the main window. A failed
 * connection, or any exception raised while the dialog runs, shows an error box instead of
 * propagating.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;

using SystemEditor.ActiveSync;

namespace SystemEditor.ActiveSync
{
    class ImportMenuItem : IMenuItem
    {
        #region IMenuItem Members
        string IMenuItem.Command 
        { 
            get { return Resources.ActiveSyncMenuText; } 
        }
        Image IMenuItem.Icon 
        { 
            get { return Resources.ImageActiveSync; } 
        }
        bool IMenuItem.Visible 
        { 
            get { return true; } 
        }
        bool IMenuItem.Enabled 
        { 
            // Read from the device file system each time the property is asked for, so the menu
            // follows device arrival and removal.
            get { return Extension.CeFileSystem.DevicePresent; } 
        }
        List<IMenuItem> IMenuItem.SubItems 
        { 
            // Null means the entry has no submenu.
            get { return null; } 
        }
        MenuItemType IMenuItem.Type 
        { 
            get {
                 return MenuItemType.ImportSubMenuItem; 
                } 
        }
        void IMenuItem.OnInvoke(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The connection is checked again after Connect, because Connect can return while
                // still disconnected; throwing sends that case to the shared error box.
                if (!Extension.CeFileSystem.Connected)
                    Extension.CeFileSystem.Connect();
                if (!Extension.CeFileSystem.Connected)
                    throw (new Exception("Cannot connect to CeFileSystem"));
                
                IWin32Window wnd = Extension.Framework.GetMainWnd();
                ImportDialog dlg = new ImportDialog();
                dlg.ShowDialog(wnd);
            }
            catch (System.Exception)
            {
                // The exception detail is dropped, so every failure shows the same import message.
                MessageBox.Show(Extension.Framework.GetMainWnd(), 
                                Resources.FailedToImport, 
                                Resources.ActiveSync, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
    class ExportMenuItem : IMenuItem
    {
        #region IMenuItem Members
        string IMenuItem.Command
        {
            get { return Resources.ActiveSyncMenuText; }
        }
        Image IMenuItem.Icon
        {
            get { return Resources.ImageActiveSync; }
        }
        bool IMenuItem.Visible
        {
            get { return true; }
        }
        bool IMenuItem.Enabled
        {
            get { return Extension.CeFileSystem.DevicePresent; }
        }
        List<IMenuItem> IMenuItem.SubItems
        {
            get { return null; }
        }
        MenuItemType IMenuItem.Type
        {
            get
            {
                return MenuItemType.ExportSubMenuItem;
            }
        }
        void IMenuItem.OnInvoke(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Mirrors the import entry: connect once, recheck, and throw so the failure
                // reaches the export error box.
                if (!Extension.CeFileSystem.Connected)
                    Extension.CeFileSystem.Connect();
                if (!Extension.CeFileSystem.Connected)
                    throw (new Exception("Cannot connect to CeFileSystem"));

                IWin32Window wnd = Extension.Framework.GetMainWnd();
                ExportDialog dlg = new ExportDialog();
                dlg.ShowDialog(wnd);
            }
            catch (System.Exception)
            {
                // Like the import handler, every failure shows one fixed export message without
                // the exception detail.
                MessageBox.Show(Extension.Framework.GetMainWnd(), Resources.FailedToExport, Resources.ActiveSync, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
