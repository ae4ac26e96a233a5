/*
 * Registers a device file service and File menu items for import and export with the editor, and
 * supplies the dialogs that move files between the workspace and the device. Init must run first:
 * it stores the editor and the file service in static fields that ExportDialog and ImportDialog
 * read later, and Term disconnects that same service. Export copies the chosen workspace files to
 * the device's root through a file operation. Import copies the chosen results into the given
 * folder and then tells the editor that its files changed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SystemEditor.FileService;

namespace SystemEditor.ActiveSync
{
    /// <summary>
    /// The plug-in: the device's file service and File > Import / Export > ActiveSync.
    /// </summary>
    public class Extension : IExtension
    {
        /// <summary>
        /// Set by Init. ExportDialog reads the workspace setting through it, and ImportImpl
        /// notifies it after copying.
        /// </summary>
        internal static ISystemEditor Framework;
        /// <summary>
        /// Created and registered in Init. ExportDialog uses its SystemRoot as the export target,
        /// and Term disconnects it.
        /// </summary>
        internal static CeFileService CeFileSystem;

        public string Name { get { return Application.ProductName; } }
        public string Description { get { return Resources.ActiveSync; } }
        public string Company { get { return Application.CompanyName; } }
        public string Version { get { return Application.ProductVersion; } }

        public bool Init(ISystemEditor framework)
        {
            Framework = framework;
            CeFileSystem = new CeFileService();
            framework.RegisterFileService(CeFileSystem);
            framework.RegisterMenuItem(new ImportMenuItem());
            framework.RegisterMenuItem(new ExportMenuItem());
            return true;
        }

        public bool Term()
        {
            CeFileSystem.Disconnect();
            return true;
        }
    }

    /// <summary>
    /// Sends files of the workspace to the device.
    /// </summary>
    public class ExportDialog : ImportFileDialog
    {
        public ExportDialog()
        {
            Text = Resources.ExportTitle;
            ActionText = Resources.ExportAction;
            DescriptionText = Resources.ExportDescription;
            InitSelectAll = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            // The folder is read from the editor's WorkspacePath setting each time the dialog
            // loads.
            RootFolder = LocalFileSystem.GetFolder(Extension.Framework.GetSetting("WorkspacePath"));
            base.OnLoad(e);
            // The export always goes to the device's root: the import's sub-folder option is not shown.
            foreach (string name in new string[] { "SubFolderOption", "SubFolder" })
                foreach (Control control in Controls.Find(name, true))
                    control.Visible = false;
        }

        protected override void OnImport()
        {
            IFolderItem dest = Extension.CeFileSystem.SystemRoot;
            // With no device root there is nowhere to copy to, so the error is shown and
            // DialogResult is left unset.
            if (dest == null)
            {
                MessageBox.Show(this, Resources.FailedToExport, Resources.ActiveSync, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            new FileOperation(FileOperation.CopyFiles).Show(Operations.Copy, SelectedItems, dest);
            DialogResult = DialogResult.OK;
        }
    }

    public partial class ImportDialog
    {
        /// <summary>
        /// Copies the chosen results; the editor's file views refresh once they are in.
        /// </summary>
        private void ImportImpl(FileItems items, IFolderItem folder, IOperationIndicator indicator)
        {
            FileOperation.CopyFiles(items, folder, indicator);
            // Raised only after the copy call returns, so the refresh sees the copied files.
            Extension.Framework.OnFileChanged();
        }
    }
}
