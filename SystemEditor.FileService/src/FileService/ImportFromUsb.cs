using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SystemEditor.FileService.ImportFromUsb {

    /// <summary>
    /// The workspace folder an import goes to.
    /// </summary>
    public enum ImportTypes {
        None,
        SystemFiles,
        Firmware,
        TestResults
    }

    /// <summary>
    /// "Import from USB" on a workspace folder: the import twin of ExportToUsb. Files picked from
    /// a removable drive are copied into the folder, or into a new sub folder of it.
    /// </summary>
    public class ExtendMenu : IMenuItem {

        string _DestPath;

        /// <summary>
        /// importType names the workspace folder that destPath already points to.
        /// </summary>
        public ExtendMenu(string destPath, ImportTypes importType) {
            _DestPath = destPath;
        }

        string IMenuItem.Command {
            get { return "Import from &USB ..."; }
        }

        Image IMenuItem.Icon {
            get { return null; }
        }

        bool IMenuItem.Visible {
            get { return true; }
        }

        bool IMenuItem.Enabled {
            get { return true; }
        }

        List<IMenuItem> IMenuItem.SubItems {
            get { return null; }
        }

        MenuItemType IMenuItem.Type {
            get { return MenuItemType.ContexMenuItem; }
        }

        void IMenuItem.OnInvoke(object sender, EventArgs e) {
            ImportDialog dialog = new ImportDialog(_DestPath);
            dialog.Text = "Import " + Path.GetFileName(_DestPath) + " from USB";
            dialog.RootFolder = RemovableRoot();
            dialog.ShowDialog();
        }

        /// <summary>
        /// One drive is shown as it is; several are listed under one virtual folder.
        /// </summary>
        static IFolderItem RemovableRoot() {
            List<IFolderItem> drives = new List<IFolderItem>();
            foreach (string drive in ExportToUsb.RemovableDrives()) {
                IFolderItem folder = LocalFileSystem.GetFolder(drive);
                if (folder != null) drives.Add(folder);
            }
            if (drives.Count == 1) return drives[0];

            VirtualFolderItem root = new VirtualFolderItem(LocalFileSystem.GetInstance(), "Removable", string.Empty, null);
            foreach (IFolderItem drive in drives) root.Items.Add(drive);
            return root;
        }
    }

    class ImportDialog : ImportFileDialog {

        string _DestPath;
        bool _ImportToSubFolder;

        public ImportDialog(string destPath) {
            _DestPath = destPath;
        }

        protected override bool ImportToSubFolder {
            get { return _ImportToSubFolder; }
            set { _ImportToSubFolder = value; }
        }

        protected override void OnImport() {
            string dest = _DestPath;
            if (ImportToSubFolder && SubDirectory.Length > 0) dest = Path.Combine(dest, SubDirectory);
            Directory.CreateDirectory(dest);

            // The editor's file views refresh once the copy is done.
            FileOperation operation = new FileOperation(new OperationHandler(FileOperation.CopyFiles),
                delegate { FileServiceExtension.Framework.OnFileChanged(); });
            operation.Show(Operations.Copy, SelectedItems, LocalFileSystem.GetFolder(dest));
            Close();
        }
    }
}
