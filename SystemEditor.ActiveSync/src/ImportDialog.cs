/*
 * Imports test results from the device into the local workspace by setting up the base
 * ImportFileDialog with a device root folder and a local target. The root folder, subfolder name
 * and select-all flag are all assigned before base.OnLoad runs. OnImport copies the selected items
 * through FileOperation, optionally into a new subfolder, and the subfolder choice is kept as a
 * framework setting.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using SystemEditor.FileService;

namespace SystemEditor.ActiveSync
{
    public partial class ImportDialog : SystemEditor.FileService.ImportFileDialog
    {
        private System.ComponentModel.IContainer components = null;
        private string BaseFolder = string.Empty;

        #region Construct
        public ImportDialog()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            BaseFolder = Extension.Framework.GetSetting("WorkspacePath");
            // Imported files go to "Test Results" under the workspace path setting.
            BaseFolder = Path.Combine(BaseFolder, "Test Results");

            string root = Extension.CeFileSystem.GetTestResultFolder();
            // The root has no parent, so it sits at the top of the device tree; its size and time
            // are placeholders.
            RootFolder = new CeFolderItem(Extension.CeFileSystem,
                                        null, root, 0, DateTime.MinValue,
                                        (int)AttributeType.DIRECTORY);

            // A fresh folder name under BaseFolder, used only when ImportToSubFolder is on.
            SubDirectory = LocalFileSystem.GetNewFolderName(BaseFolder, Resources.NewImportFolder);
            InitSelectAll = true;
            base.OnLoad(e);
        }
        #endregion
        #region Overrides
        protected override void OnImport()
        {
            IFolderItem dest = LocalFileSystem.GetFolder(BaseFolder);
            // The subfolder is created only when the setting is on; otherwise items go straight
            // into BaseFolder.
            if (ImportToSubFolder)
                dest = dest.CreateFolder(SubDirectory);

            FileOperation fo = new FileOperation(new OperationHandler(ImportImpl));
            fo.Show(Operations.Copy, base.SelectedItems, dest);

            // Set after FileOperation.Show returns, so the dialog reports OK even when nothing was
            // copied.
            base.DialogResult = DialogResult.OK;
        }
        #endregion
        #region Properties
        protected override bool ImportToSubFolder
        {
            get
            {
                string on = Extension.Framework.GetSetting("ActiveSync.ImportToSubFolder");
                // Only the exact string "1" counts as on; a missing or different value means off.
                return (on == "1") ? true : false;
            }
            set
            {
                Extension.Framework.SetSetting("ActiveSync.ImportToSubFolder", (value) ? "1" : "0");
            }
        }
        #endregion
        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(472, 333);
            this.Name = "ImportDialog";
            this.Text = "Import Test Results From ActiveSync";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
