/*
 * Edits and checks the server options. The form loads the stored address, user and password hash.
 * OK logs in with the entered values by running an empty system-file search, waiting on it while
 * pumping messages. Only when that succeeds are the values saved and the form closed with OK.
 * CheckServerOptions opens the form only when the transaction lacks an address or user, then
 * copies the accepted values to it.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RalroRo.Dalbevik;
using SystemEditor.Controls;

namespace SystemEditor.Dalbevik
{
    /// <summary>
    /// The server options: address, user and password. OK logs in with them first and keeps
    /// them (the password as its MD5) only when the server accepts them.
    /// </summary>
    public class OptionForm : Dialog
    {
        private TextBox ServerBox = new TextBox();
        private TextBox UserBox = new TextBox();
        private TextBox PasswordBox = new TextBox();
        /// <summary>
        /// Holds the stored hash at first; after a successful login it holds the hash the
        /// transaction used.
        /// </summary>
        private string _Md5Password;

        public OptionForm()
        {
            ISettings settings = (ISettings)Extension.GetFramework();
            Text = Properties.Resources.OptionsTitle;
            ClientSize = new Size(360, 150);
            ServerBox.Text = settings.GetSetting("Dalbevik.ServerUrl");
            UserBox.Text = settings.GetSetting("Dalbevik.UserName");
            _Md5Password = settings.GetSetting("Dalbevik.Password");
            PasswordBox.UseSystemPasswordChar = true;
            AddRow(Properties.Resources.ServerLabel, ServerBox, 12);
            AddRow(Properties.Resources.UserLabel, UserBox, 42);
            AddRow(Properties.Resources.PasswordLabel, PasswordBox, 72);
            // OK sets no DialogResult, so the form stays open unless Accept_Click sets one.
            Button ok = new Button { Text = Properties.Resources.OK, Location = new Point(192, 112), Size = new Size(75, 24) };
            Button cancel = new Button { Text = Properties.Resources.Cancel, Location = new Point(273, 112), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            ok.Click += new EventHandler(Accept_Click);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string label, TextBox box, int top)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), Size = new Size(90, 20) });
            box.Location = new Point(105, top);
            box.Size = new Size(243, 20);
            Controls.Add(box);
        }

        public string ServerUrl { get { return ServerBox.Text.Trim(); } }
        public string UserName { get { return UserBox.Text.Trim(); } }
        public string Md5Password { get { return _Md5Password; } }

        /// <summary>
        /// On a failed login the error is shown and the form stays open with nothing saved.
        /// </summary>
        private void Accept_Click(object sender, EventArgs e)
        {
            EditorTransaction server = new EditorTransaction();
            server.ServerUrl = ServerUrl;
            server.UserName = UserName;
            // An empty password box keeps the stored one.
            if (PasswordBox.Text.Length > 0)
                server.Password = PasswordBox.Text;
            else
                server.Md5Password = _Md5Password;

            Cursor = Cursors.WaitCursor;
            // The empty search serves as the login check: its success is taken as the server
            // accepting the credentials.
            InvokeHandle login = server.BeginSearch(RalroRo.Dalbevik.SearchOptions.SystemFile.Empty, null);
            // Blocks this handler but keeps the window painting and responsive. It processes
            // messages every 20 ms until the call completes.
            while (!login.Completed)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Cursor = Cursors.Default;
            if (login.Error != null)
            {
                MessageBox.Show(this, TransError.ToString(login.Error), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This is the hash of the typed password, or the stored hash when the password box was
            // empty.
            _Md5Password = server.Md5Password;
            ISettings settings = (ISettings)Extension.GetFramework();
            settings.SetSetting("Dalbevik.ServerUrl", ServerUrl);
            settings.SetSetting("Dalbevik.UserName", UserName);
            settings.SetSetting("Dalbevik.Password", _Md5Password);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// True when the server has an address and a user; otherwise asks for them, and gives
        /// the ones accepted to the transaction.
        /// </summary>
        public static bool CheckServerOptions(EditorTransaction server, IWin32Window owner)
        {
            // "/" counts as no address, as does an empty user name; the password is not checked
            // here.
            if (server.ServerUrl != "/" && !string.IsNullOrEmpty(server.UserName))
                return true;

            using (OptionForm form = new OptionForm())
            {
                if (form.ShowDialog(owner) != DialogResult.OK)
                    return false;
                server.ServerUrl = form.ServerUrl;
                server.UserName = form.UserName;
                server.Md5Password = form.Md5Password;
                return true;
            }
        }
    }
}
