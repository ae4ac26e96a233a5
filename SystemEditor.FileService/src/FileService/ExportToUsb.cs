/*
 * Offers a context-menu command that opens a dialog listing removable drives with their total and
 * free space, then copies one file into a fixed download folder tree on the chosen drive.
 * ExtendMenu builds the dialog for a path, and OnLoad fills the list rows and RemoveDrives in
 * step, so a row's index picks its drive. OnExport resolves the source and target through the
 * shell namespace and creates the folder tree level by level when it is missing. It then hands the
 * copy to FileOperation with CopyHereImpl, which checks the trailer of each copied .bin file
 * afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using SystemEditor.Controls;

namespace SystemEditor.FileService {
    public partial class ExportToUsb : Form {

        /// <summary>
        /// Shared by every dialog instance; OnExport resolves both the source file and every target
        /// folder through its Desktop namespace.
        /// </summary>
        static IShellDispatch ShellDispatch = new ShellDispatchClass();

        public class DriverInfo {
            public string DriverID;
            public ulong FreeSpace;
            public ulong size;
            public string ProviderName;
        }

        /// <summary>
        /// Context-menu entry bound to one path; invoking it opens a new export dialog for that
        /// path and blocks until the dialog closes.
        /// </summary>
        public class ExtendMenu : IMenuItem {

            string _Path = string.Empty;

            public ExtendMenu(string path) {
                _Path = path;
            }

            string IMenuItem.Command {
                get { return "Export to &USB ..."; }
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
                ExportToUsb exporter = new ExportToUsb(_Path);
                exporter.ShowDialog();
            }
        }

        string FileName = null;

        /// <summary>
        /// The file name is kept for OnExport; the drive list is filled later in OnLoad, not here.
        /// </summary>
        public ExportToUsb(string filename) {
            FileName = filename;
            InitializeComponent();
            this.CenterToScreen();
        }

        /// <summary>
        /// Drive strings in list order: entry i belongs to DriveListView row i, and OnExport relies
        /// on this when it maps the selected index back to a drive.
        /// </summary>
        ArrayList RemoveDrives = new ArrayList();

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            InitDriveList();
        }
        public void InitDriveList() {
            IntPtr handle = SystemImages.SmallImageList.Handle;
            DriveListView.AttachImageList(handle);
            foreach (string cDisk in RemovableDrives()) {
                // Drives that are not ready throw when their size or label is read. Any exception
                // skips that drive, so it gets neither a row nor a RemoveDrives entry.
                try {
                    // A folder entry is reduced to the root of its drive, so the sizes shown are
                    // those of the whole drive that holds the folder.
                    DriveInfo driv = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(cDisk)));
                    string sTotle = LocalFileSystem.FormatFileSize(driv.TotalSize, false);
                    string sFree = LocalFileSystem.FormatFileSize(driv.TotalFreeSpace, false);

                    int image = SystemImages.GetImageIndex(driv.RootDirectory.FullName, false);

                    string name = cDisk.Length > 2 ? Path.GetFileName(cDisk) : (driv.VolumeLabel.Length > 0 ? driv.VolumeLabel : "Removable");
                    string szDiskName = String.Format("{0} ({1})", name, cDisk);

                    ListViewItem item = DriveListView.Items.Add(szDiskName, image);
                    item.SubItems.Add(sTotle);
                    item.SubItems.Add(sFree);

                    // Added only after the row exists, so a drive whose row failed never shifts
                    // the index mapping.
                    RemoveDrives.Add(cDisk);
                }
                catch (Exception) {
                }
            }

            // Selecting the first row lets Enter or the Export button work without a click.
            if (DriveListView.Items.Count > 0) {
                DriveListView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// The removable drives C: to Z:. Where the environment value SYSTEMEDITOR_REMOVABLE_DRIVES
        /// is set, the folders it lists (separated by the path separator) stand in for them.
        /// </summary>
        public static List<string> RemovableDrives() {
            List<string> drives = new List<string>();
            string standIns = Environment.GetEnvironmentVariable("SYSTEMEDITOR_REMOVABLE_DRIVES");
            if (standIns != null) {
                foreach (string dir in standIns.Split(Path.PathSeparator)) {
                    if (Directory.Exists(dir)) drives.Add(dir);
                }
                return drives;
            }
            // Starts at index 2, so A: and B: are never probed; a drive that throws while being
            // queried is left out.
            for (int i = 2; i < 26; i++) {
                string cDisk = ((char)('A' + i)).ToString() + ":";
                try {
                    if (new DriveInfo(cDisk).DriveType == DriveType.Removable) drives.Add(cDisk);
                }
                catch (Exception) {
                }
            }
            return drives;
        }

        void OnExport(object sender, EventArgs e) {
            // Needs a selected drive and a non-empty file name; otherwise the click does nothing
            // and the dialog stays open.
            if (DriveListView.SelectedIndices.Count > 0 && FileName.Length > 0) {
                IShellFolder desktop = ShellDispatch.NameSpace(SpecialFolder.Desktop);
                IShellItem shellItem = desktop.ParseName(FileName);
                // A source the shell cannot resolve ends the export silently, with the dialog
                // still open.
                if (shellItem == null) {
                    return;
                }
                LocalFileItem fileItem = new LocalFileItem(shellItem);
                string szRemovableSzDir = (string)RemoveDrives[DriveListView.SelectedIndices[0]];
                // The file always lands in this fixed folder path beneath the chosen drive or
                // folder.
                string targetFolder = szRemovableSzDir + @"\BrasaTor\CM2000\System\Download";
                IShellItem target = desktop.ParseName(targetFolder);
                // Each level is created inside the one above it and then parsed again, since each
                // LocalFolderItem wraps an already resolved shell item. The target is parsed once
                // more at the end, and the export is abandoned if it still cannot be found.
                if (target == null) {
                    // Create the download folder tree on the USB key
                    IShellItem temp = desktop.ParseName(szRemovableSzDir + @"\");
                    if (temp == null) {
                        return;
                    }
                    LocalFolderItem dest = new LocalFolderItem(temp);
                    dest.CreateFolder("BrasaTor");
                    temp = desktop.ParseName(szRemovableSzDir + @"\BrasaTor\");
                    dest = new LocalFolderItem(temp);
                    dest.CreateFolder("CM2000");
                    temp = desktop.ParseName(szRemovableSzDir + @"\BrasaTor\CM2000\");
                    dest = new LocalFolderItem(temp);
                    dest.CreateFolder("System");
                    temp = desktop.ParseName(szRemovableSzDir + @"\BrasaTor\CM2000\System\");
                    dest = new LocalFolderItem(temp);
                    dest.CreateFolder("Download");
                    temp = desktop.ParseName(szRemovableSzDir + @"\BrasaTor\CM2000\System\Download\");

                    target = desktop.ParseName(targetFolder);
                    if (target == null) {
                        return;
                    }
                }
                // CopyHereImpl is given to the operation as its copy routine; the dialog closes
                // right after Show returns.
                FileOperation operation = new FileOperation(CopyHereImpl);
                FileItems items = new FileItems();
                items.Add(fileItem);
                LocalFolderItem localtarget = new LocalFolderItem(target);
                operation.Show(Operations.Copy, items, localtarget);
                Close();
            }
        }

        /// <summary>
        /// Copies the items, then rechecks each copied file whose extension is .bin, in any letter
        /// case, at its new path in the destination folder. Each file that fails gets its own error
        /// box over the main window.
        /// </summary>
        void CopyHereImpl(FileItems items, IFolderItem destFolder, IOperationIndicator indicator) {
            FileOperation.CopyFiles(items, destFolder, indicator);

            foreach (IFileItem item in items) {
                string ext = Path.GetExtension(item.Path).ToLower();
                if (ext != ".bin") continue;
                string filename = Path.GetFileName(item.Path);
                string fullname = Path.Combine(destFolder.Path, filename);
                if (!ValidateSystemFile(fullname)) {
                    Form mainform = FileServiceExtension.Framework.GetMainWnd();
                    MessageBox.Show(mainform, Properties.Resources.FileCorrupted, Properties.Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Accepts the file only when its last eight bytes are FF FF followed by six zero bytes.
        /// The buffer's starting contents cannot pass that test, and a file shorter than eight
        /// bytes makes Seek throw, so both cases end as false, as does any read error.
        /// </summary>
        bool ValidateSystemFile(string filename) {
            try {
                byte[] bCTRFlag = new byte[] { 0, 0, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
                using (Stream stream = File.OpenRead(filename)) {
                    stream.Seek(-8, SeekOrigin.End);
                    stream.Read(bCTRFlag, 0, 8);
                }
                return (bCTRFlag[0] == 0xFF && bCTRFlag[1] == 0xFF && bCTRFlag[2] == 0x0 && bCTRFlag[3] == 0x0 &&
                    bCTRFlag[4] == 0x0 && bCTRFlag[5] == 0x0 && bCTRFlag[6] == 0x0 && bCTRFlag[7] == 0x0);
            }
            catch (System.Exception) {
                return false;
            }
        }

        /// <summary>
        /// Double-clicking a drive row exports to it just as the Export button does.
        /// </summary>
        void OnItemDoubleClick(ListViewItem item, MouseEventArgs e) {
            OnExport(this, e);
        }
    }
}
