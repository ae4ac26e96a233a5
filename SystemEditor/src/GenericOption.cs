/*
 * Builds the General options page: a panel with a labelled text box holding the WorkspacePath
 * setting, plus a Browse button that fills the box from a folder picker. InitOptionPage must run
 * before SaveSettings or either handler, because it creates the box they read. Each edit raises
 * Modified, then ValidityChanged, which reports the page valid only while the trimmed text is not
 * empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor
{
    /// <summary>
    /// The general options page: the workspace folder, which the file explorer's tree shows.
    /// </summary>
    public class GenericOption : IOptionPage
    {
        TextBox WorkspaceBox;

        public event EventHandler Modified;
        public event ValidityEventHandler ValidityChanged;

        public string PageCaption
        {
            get { return "General"; }
        }

        public Control InitOptionPage(ISettings setting)
        {
            Panel page = new Panel();
            Label label = new Label();
            label.Text = "Workspace folder:";
            label.SetBounds(10, 14, 400, 18);
            WorkspaceBox = new TextBox();
            WorkspaceBox.SetBounds(10, 34, 320, 20);
            WorkspaceBox.Text = setting.GetSetting("WorkspacePath");
            WorkspaceBox.TextChanged += new EventHandler(OnTextChanged);
            Button browse = new Button();
            browse.Text = "Browse...";
            browse.SetBounds(336, 33, 75, 23);
            browse.Click += new EventHandler(OnBrowse);
            page.Controls.Add(label);
            page.Controls.Add(WorkspaceBox);
            page.Controls.Add(browse);
            return page;
        }

        public bool SaveSettings(ISettings setting)
        {
            // The text is trimmed before it is stored, so "  work  " is saved as "work".
            // SetSetting's result is passed back unchanged.
            return setting.SetSetting("WorkspacePath", WorkspaceBox.Text.Trim());
        }

        void OnTextChanged(object sender, EventArgs e)
        {
            if (Modified != null) Modified(this, e);
            // Text made only of spaces counts as invalid, because the check trims first.
            if (ValidityChanged != null) ValidityChanged(this, new ValidityEventArgs(WorkspaceBox.Text.Trim().Length > 0));
        }

        void OnBrowse(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = WorkspaceBox.Text;
            if (dialog.ShowDialog(WorkspaceBox.FindForm()) == DialogResult.OK)
                WorkspaceBox.Text = dialog.SelectedPath;
        }
    }
}
