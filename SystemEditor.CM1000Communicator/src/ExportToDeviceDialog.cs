/*
 * Wraps a standard open-file dialog titled for exporting. It starts in the workspace's System
 * Files folder when the WorkspacePath setting is set, and keeps the chosen path in FileName after
 * the dialog is gone.
 */
using System.IO;
using System.Windows.Forms;
using SystemEditor.CM1000Communicator.Properties;

namespace SystemEditor.CM1000Communicator
{
    /// <summary>
    /// Chooses the system file to send to the device, starting in the workspace's System Files.
    /// </summary>
    public class ExportToDeviceDialog
    {
        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
        }

        public DialogResult ShowDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Resources.Exporting;
                string workspace = Extension.Framework.GetSetting("WorkspacePath");
                if (!string.IsNullOrEmpty(workspace))
                {
                    dialog.InitialDirectory = Path.Combine(workspace, "System Files");
                }
                DialogResult result = dialog.ShowDialog(Extension.Framework.GetMainWnd());
                // Copied before the using block disposes the dialog. It is read even on Cancel, so
                // callers should check the result before using FileName.
                _fileName = dialog.FileName;
                return result;
            }
        }
    }
}
