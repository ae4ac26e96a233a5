/*
 * Holds the dialogs of the server module: a list of one result's fields, an about box, and a
 * progress window shared by the upload and download flows. TransferDialog keeps the handle of the
 * running call so its Cancel button can stop it. UploadDialog and DownloadDialog start calls on
 * the shared EditorTransaction and listen for its completion event, then unsubscribe when their
 * work ends. They then call Finished, which closes the window and reports the outcome. Downloads
 * run one at a time, with each completion starting the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RalroRo.Dalbevik;
using SystemEditor.Controls;

namespace SystemEditor.Dalbevik
{
    /// <summary>
    /// The fields of one result, as the server gave them.
    /// </summary>
    public class ItemProperty : Dialog
    {
        private Label ItemLabel = new Label();
        private ListView Fields = new ListView();

        /// <summary>
        /// Any object whose public fields become rows; each field's value is cast to string for
        /// display.
        /// </summary>
        public object Properties;

        public ItemProperty()
        {
            Text = SystemEditor.Dalbevik.Properties.Resources.PropertiesTitle;
            ClientSize = new Size(380, 330);
            ItemLabel.Bounds = new Rectangle(12, 10, 356, 20);
            ItemLabel.Font = new Font(Font, FontStyle.Bold);
            Fields.Bounds = new Rectangle(12, 34, 356, 250);
            Fields.View = View.Details;
            Fields.Columns.Add(SystemEditor.Dalbevik.Properties.Resources.Field, 130);
            Fields.Columns.Add(SystemEditor.Dalbevik.Properties.Resources.Value, 200);
            Button close = new Button { Text = SystemEditor.Dalbevik.Properties.Resources.OK, Bounds = new Rectangle(293, 294, 75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { ItemLabel, Fields, close });
            AcceptButton = CancelButton = close;
        }

        public string ItemText
        {
            get { return ItemLabel.Text; }
            set { ItemLabel.Text = value; }
        }

        /// <summary>
        /// Adds a Type row and then one row per public field of Properties before showing. Rows are
        /// appended on every call, so one instance serves one showing.
        /// </summary>
        public DialogResult ShowDialog(FileTypes type, IWin32Window owner)
        {
            Fields.Items.Add(new ListViewItem(new string[] { SystemEditor.Dalbevik.Properties.Resources.Type, TypeName(type) }));
            // A string is skipped, as its only public field is the static Empty.
            if (Properties != null && !(Properties is string))
            {
                foreach (FieldInfo field in Properties.GetType().GetFields())
                    Fields.Items.Add(new ListViewItem(new string[] { field.Name, (string)field.GetValue(Properties) }));
            }
            return ShowDialog(owner);
        }

        /// <summary>
        /// StartPage and any value not listed give the module title.
        /// </summary>
        internal static string TypeName(FileTypes type)
        {
            switch (type)
            {
                case FileTypes.SystemFiles: return SystemEditor.Dalbevik.Properties.Resources.SystemFiles;
                case FileTypes.Firmware: return SystemEditor.Dalbevik.Properties.Resources.Firmware;
                case FileTypes.TestResults: return SystemEditor.Dalbevik.Properties.Resources.TestResults;
            }
            return Extension.ModuleTitle;
        }
    }

    /// <summary>
    /// The module's name and version.
    /// </summary>
    public class AboutForm : Dialog
    {
        public AboutForm()
        {
            Text = SystemEditor.Dalbevik.Properties.Resources.AboutTitle;
            ClientSize = new Size(300, 110);
            Label label = new Label { Bounds = new Rectangle(12, 12, 276, 50) };
            // The version shown is that of this module's assembly.
            label.Text = Extension.ModuleTitle + Environment.NewLine + "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            Button ok = new Button { Text = SystemEditor.Dalbevik.Properties.Resources.OK, Bounds = new Rectangle(213, 74, 75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { label, ok });
            AcceptButton = CancelButton = ok;
        }
    }

    /// <summary>
    /// The window shown while files go to or come from the server: what is being sent and a
    /// running bar; it closes when the last one is done, and says how it went.
    /// </summary>
    public class TransferDialog : Dialog
    {
        protected EditorTransaction Server;
        protected Label Status = new Label();
        private MarqueeProgressBar Progress = new MarqueeProgressBar();
        /// <summary>
        /// Handle of the call in progress, or null when none; the Cancel button acts on it.
        /// </summary>
        private InvokeHandle _Current;

        public TransferDialog(EditorTransaction server)
        {
            Server = server;
            ClientSize = new Size(360, 90);
            Status.Bounds = new Rectangle(12, 10, 336, 34);
            Progress.Bounds = new Rectangle(12, 50, 255, 18);
            Button cancel = new Button { Text = SystemEditor.Dalbevik.Properties.Resources.Cancel, Bounds = new Rectangle(273, 47, 75, 24) };
            // Cancel sets no DialogResult, so it does not close the window: it only cancels the
            // running call. The window closes when the completion handler calls Finished.
            cancel.Click += delegate { if (_Current != null) _Current.Cancel(); };
            Controls.AddRange(new Control[] { Status, Progress, cancel });
        }

        protected void Started(string text, InvokeHandle handle)
        {
            Status.Text = text;
            _Current = handle;
        }

        /// <summary>
        /// Closes first, then shows the message over Owner (the window passed to Show) with this
        /// dialog's title.
        /// </summary>
        protected void Finished(bool success, string message)
        {
            _Current = null;
            Close();
            MessageBox.Show(Owner, message, Text, MessageBoxButtons.OK, success ? MessageBoxIcon.Information : MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Uploads a file chosen in UploadOption as a system file, firmware or test result.
    /// </summary>
    public class UploadDialog : TransferDialog
    {
        public event EventHandler NeedRefreshHandler;

        public UploadDialog(EditorTransaction server) : base(server)
        {
            Text = SystemEditor.Dalbevik.Properties.Resources.UploadTitle;
        }

        public void ShowUpload(FileTypes type, string path, IWin32Window owner)
        {
            UploadOption option = new UploadOption();
            // Mono lays an auto-sized form out no more once shown; the form sets its own height.
            option.AutoSize = false;
            // StartPage is offered as SystemFiles, so the options dialog never starts on
            // StartPage.
            if (option.ShowDialog(type == FileTypes.StartPage ? FileTypes.SystemFiles : type, path, owner) != DialogResult.OK)
                return;

            // Only an upload that starts listens for its end: a cancelled one leaves nothing behind.
            Server.UploadCompleted += new AsyncEventHandler(Server_UploadCompleted);
            string file = option.UploadFileName;
            InvokeHandle handle;
            // The type chosen in the options dialog, not the one passed in, decides which upload
            // call runs.
            switch (option.FileType)
            {
                case FileTypes.Firmware:
                    handle = Server.BeginUploadFirmware(file, option.FirmwareType, option.FirmwareVersion, null);
                    break;
                case FileTypes.TestResults:
                    handle = Server.BeginUploadTestResult(file, null, null);
                    break;
                default:
                    // A blank or whitespace-only new name is passed as null.
                    string rename = option.RenameTo.Trim();
                    handle = Server.BeginUploadSystemFile(file, rename.Length > 0 ? rename : null, option.Overwrite, null);
                    break;
            }
            Started(string.Format(SystemEditor.Dalbevik.Properties.Resources.Uploading, Path.GetFileName(file)), handle);
            // Modeless: ShowUpload returns while the upload runs.
            Show(owner);
        }

        /// <summary>
        /// Removes itself first, as a subscription is added for each upload. A new delegate to the
        /// same method on the same instance removes the earlier one.
        /// </summary>
        private void Server_UploadCompleted(object sender, AsyncEventArgs e)
        {
            Server.UploadCompleted -= new AsyncEventHandler(Server_UploadCompleted);
            if (e.InvokeHandle.Error != null)
            {
                Finished(false, TransError.ToString(e.InvokeHandle.Error));
                return;
            }
            Finished(true, SystemEditor.Dalbevik.Properties.Resources.UploadDone);
            // Listeners are told only after a successful upload, once the result message has been
            // shown.
            if (NeedRefreshHandler != null)
                NeedRefreshHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Downloads the chosen results, one after another, into a folder the user picks.
    /// </summary>
    public class DownloadDialog : TransferDialog
    {
        /// <summary>
        /// Results still to download; the head is dequeued as each one starts.
        /// </summary>
        private Queue<ResultItem> _Items;
        private FileTypes _Type;
        private string _Folder;
        /// <summary>
        /// Number of downloads that ended without error.
        /// </summary>
        private int _Count;

        public DownloadDialog(EditorTransaction server) : base(server)
        {
            Text = SystemEditor.Dalbevik.Properties.Resources.DownloadTitle;
        }

        /// <summary>
        /// Does nothing when there are no items or no folder is chosen. The emptiness check comes
        /// first, so no folder dialog appears for an empty selection.
        /// </summary>
        public void ShowDownload(ResultItem[] items, FileTypes type, IWin32Window owner)
        {
            using (FolderBrowserDialog folder = new FolderBrowserDialog())
            {
                if (items.Length == 0 || folder.ShowDialog(owner) != DialogResult.OK)
                    return;
                _Folder = folder.SelectedPath;
            }
            _Items = new Queue<ResultItem>(items);
            _Type = type;
            // Subscribes before the first download starts, so even a completion that arrives at
            // once is handled. The window is shown before DownloadNext sets its status text.
            Server.DownloadCompleted += new AsyncEventHandler(Server_DownloadCompleted);
            Show(owner);
            DownloadNext();
        }

        /// <summary>
        /// Needs a non-empty queue; it is only called when at least one item remains.
        /// </summary>
        private void DownloadNext()
        {
            ResultItem item = _Items.Dequeue();
            // Keeps only the file name part of the result's text, so every file lands directly in
            // the chosen folder.
            string path = Path.Combine(_Folder, Path.GetFileName(item.Text));
            InvokeHandle handle;
            if (_Type == FileTypes.Firmware)
                handle = Server.BeginDownloadFirmware(item.Id, path, null);
            else if (_Type == FileTypes.TestResults)
                handle = Server.BeginDownloadTestResult(item.Id, path, null);
            else
                handle = Server.BeginDownloadSystemFile(item.Id, path, null);
            Started(string.Format(SystemEditor.Dalbevik.Properties.Resources.Downloading, item.Text), handle);
        }

        /// <summary>
        /// Continues while downloads succeed and items remain; the first error ends the run and
        /// drops the remaining items. With three items where the second fails, _Count is 1 and the
        /// error text is shown instead of the count.
        /// </summary>
        private void Server_DownloadCompleted(object sender, AsyncEventArgs e)
        {
            if (e.InvokeHandle.Error == null)
                _Count++;
            if (e.InvokeHandle.Error == null && _Items.Count > 0)
            {
                DownloadNext();
                return;
            }
            Server.DownloadCompleted -= new AsyncEventHandler(Server_DownloadCompleted);
            if (e.InvokeHandle.Error != null)
                Finished(false, TransError.ToString(e.InvokeHandle.Error));
            else
                Finished(true, string.Format(SystemEditor.Dalbevik.Properties.Resources.DownloadDone, _Count, _Folder));
        }
    }
}
