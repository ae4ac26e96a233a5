/*
 * A context-menu entry that uploads one stored file path. On invoke it reads the server address,
 * user name and password from the editor settings into a transaction, runs the server-options
 * check, and opens the upload dialog only if that check returns true.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalroRo.Dalbevik;

namespace SystemEditor.Dalbevik
{
    class UploadMenuItem : IMenuItem
    {
        private string _FilePath = string.Empty;

        public UploadMenuItem(string path)
        {
            _FilePath = path;
        }

        #region IMenuItem Members

        public string Command
        {

            get
            {
                return SystemEditor.Dalbevik.Properties.Resources.UploadMenuText;
            }

        }

        Image IMenuItem.Icon
        {
            get
            {
                return null;
            }
        }

        bool IMenuItem.Enabled
        {
            get { return true; }
        }

        bool IMenuItem.Visible
        {
            get { return true; }
        }

        List<IMenuItem> IMenuItem.SubItems
        {
            get
            {
                return null;
            }
        }

        public MenuItemType Type
        {
            get
            {
                return MenuItemType.ContexMenuItem;
            }
        }

        public void OnInvoke(object sender, System.EventArgs e)
        {
            ISystemEditor editor = Extension.GetFramework();

            EditorTransaction transaction = new EditorTransaction();
            // The editor is cast to ISettings, and the cast throws at run time if the framework
            // object does not implement it.
            transaction.ServerUrl = ((ISettings)editor).GetSetting("Dalbevik.ServerUrl");
            transaction.UserName = ((ISettings)editor).GetSetting("Dalbevik.UserName");
            // The password setting goes into the Md5Password field as read, with no hashing in
            // this method.
            transaction.Md5Password = ((ISettings)editor).GetSetting("Dalbevik.Password");

            if (OptionForm.CheckServerOptions(transaction, editor.GetMainWnd()))
            {
                UploadDialog dlg = new UploadDialog(transaction);

                // The main window is passed as the dialog's owner.
                dlg.ShowUpload(FileTypes.SystemFiles, _FilePath, editor.GetMainWnd());
            }
        }

        #endregion
    }
}
