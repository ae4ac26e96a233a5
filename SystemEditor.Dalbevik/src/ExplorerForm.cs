/*
 * Builds the explorer window around one EditorTransaction connection and routes every search
 * through it. Credentials and the server address come from the framework settings at startup, and
 * later settings changes update them in place. Searches start in two ways: from the search pane
 * with its own options, or as an empty default search for one section. Either way the result comes
 * back through the SearchStarted and SearchCompleted events, which keep the current handle and
 * fill the result pane. Each change of view or selection re-enables the toolbar, menu bar and
 * context menu commands together.
 */
namespace SystemEditor.Dalbevik
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Windows.Forms;
    using RalroRo.Dalbevik;
    using SearchOptions = RalroRo.Dalbevik.SearchOptions;

    public partial class ExplorerForm : Form
    {
        #region ContextDescription
        /// <summary>
        /// Section keys. OpenDefaultSearch compares a start page item's Id with these, and
        /// RefreshResult and the Switch To handlers pass them to it.
        /// </summary>
        private const string SYSTEMFILE = "0";
        private const string FIRMWARE = "1";
        private const string TESTRESULT = "2";
        #endregion

        #region Member Variable
        /// <summary>
        /// One connection shared by searches, uploads, downloads and the search pane. Its
        /// credentials are kept in step with the settings by OnSettingsChanged.
        /// </summary>
        private EditorTransaction Server = new EditorTransaction();
        /// <summary>
        /// Handle of the search in progress, or null when none is running. Server_SearchStarted
        /// sets it and Server_SearchCompleted or SearchPane_Stopping clears it.
        /// </summary>
        private InvokeHandle _SearchHandle;
        private string _LastCondition = string.Empty;
        #endregion

        #region Constructor
        public ExplorerForm()
        {
            // Controls must exist before InitializeDalbevik touches SearchPane and ResultPane.
            // UpdateCommandStatus runs last so the commands match the start page shown by then.
            InitializeComponent();
            InitializeDalbevik();
            UpdateCommandStatus();
        }

        public void InitializeDalbevik()
        {
            // The framework object is used as the settings store, both here and in OnClosing.
            ISettings settings = (ISettings)Extension.GetFramework();

            this.Server.UserName = settings.GetSetting("Dalbevik.UserName");
            this.Server.Md5Password = settings.GetSetting("Dalbevik.Password");
            this.Server.ServerUrl = settings.GetSetting("Dalbevik.ServerUrl");

            this.Server.SearchStarted += new AsyncEventHandler(Server_SearchStarted);
            this.Server.SearchCompleted += new AsyncEventHandler(Server_SearchCompleted);

            // Subscribed after the initial read so later edits to user name, password or URL reach
            // the live connection.
            settings.SettingsChanged += new SettingEventHandler(this.OnSettingsChanged);

            string setting = settings.GetSetting("Dalbevik.SearchPane");
            // Only the stored value "0" hides the pane; any other value, including a missing one,
            // shows it.
            this.SearchPane.Visible = (setting == "0") ? false : true;
            this.SearchPane.Server = this.Server;

            this.ResultPane.ShowStartPage();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Saved on close so InitializeDalbevik can restore the pane's visibility on the next
            // start.
            ISettings settings = (ISettings)Extension.GetFramework();
            // Written as "1" or "0" so the test in InitializeDalbevik reads it back on the next
            // start.
            settings.SetSetting("Dalbevik.SearchPane", (this.SearchPane.Visible) ? "1" : "0");

            base.OnClosing(e);
        }

        private void OnSettingsChanged(string key, string value)
        {
            // Keys are compared ignoring case; any key other than these three is ignored.
            if (0 == string.Compare(key, "Dalbevik.UserName", true))
            {
                this.Server.UserName = value;
            }
            else if (0 == string.Compare(key, "Dalbevik.Password", true))
            {
                this.Server.Md5Password = value;
            }
            else if (0 == string.Compare(key, "Dalbevik.ServerUrl", true))
            {
                this.Server.ServerUrl = value;
            }
        }

        private InvokeHandle SearchHandle
        {
            get { return this._SearchHandle; }
            set { this._SearchHandle = value; }
        }

        #endregion

        #region Searching
        private void SearchPane_Starting(object sender, EventArgs e)
        {
            // A running search is cancelled first, so a new search never runs beside an older one.
            if (this.SearchHandle != null)
            {
                this.SearchHandle.Cancel();
            }

            // When the server options fail the check, the pane is told to stop so it leaves its
            // searching state without a request being sent.
            if (!OptionForm.CheckServerOptions(this.Server, this))
            {
                // If invalidate options found, do not search
                this.SearchPane.StopSearch();
                return;
            }

            // The pane's options object picks the overload. An object of none of the three types
            // starts no search and leaves the pane in its searching state.
            object options = this.SearchPane.Options;
            if (options is SearchOptions.SystemFile)
            {
                this.SearchHandle = 
                    this.Server.BeginSearch(options as SearchOptions.SystemFile, null);
            }
            else if (options is SearchOptions.Firmware)
            {
                this.SearchHandle = 
                    this.Server.BeginSearch(options as SearchOptions.Firmware, null);
            }
            else if (options is SearchOptions.TestResult)
            {
                this.SearchHandle = 
                    this.Server.BeginSearch(options as SearchOptions.TestResult, null);
            }
        }

        private void SearchPane_Stopping(object sender, EventArgs e)
        {
            if (this.SearchHandle != null)
            {
                // Cancels the request and drops the handle, so Server_SearchCompleted and the next
                // Starting do not see it.
                this.SearchHandle.Cancel();
                this.SearchHandle = null;
            }
        }

        private void Server_SearchStarted(object sender, AsyncEventArgs e)
        {
            // The list is emptied and shows the searching text while the request runs. The handle
            // is stored here too, which also covers searches started by OpenDefaultSearch, where
            // the return value is discarded.
            this.ResultPane.ClearItems(Properties.Resources.Searching);
            this.SearchHandle = e.InvokeHandle;
        }

        private void Server_SearchCompleted(object sender, AsyncEventArgs e)
        {
            // The handle is cleared and the pane stopped before the error check, so both happen on
            // success and on failure.
            this.SearchHandle = null;
            this.SearchPane.StopSearch();
            if (e.InvokeHandle.Error != null)
            {
                // On failure the error text takes the place of the result list, and EndSearch is
                // not called.
                string message = TransError.ToString(e.InvokeHandle.Error);
                this.ResultPane.ClearItems(message);
                return;
            }

            // Show results
            object result = this.Server.EndSearch(e.InvokeHandle);
            this.ResultPane.ShowSearchResult(result);
        }
        #endregion

        #region UI Event Handler
        #region SearchStrip
        private void SearchPane_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the splitter, the toolbar button and the View menu check in step with the
            // pane, whichever control changed its visibility.
            this.PaneSplitter.Visible = this.SearchPane.Visible;
            this.SearchButton.Checked = this.MenubarSearchMenuItem.Checked = this.SearchPane.Visible;
        }
        
        private void SearchButton_Click(object sender, EventArgs e)
        {
            // Toggle visiability
            this.SearchPane.Visible = !this.SearchPane.Visible;
        }
        #endregion

        #region Command Bar
        private void UploadButton_Click(object sender, EventArgs e)
        {
            // No upload dialog is opened until the server options pass the check.
            if (!OptionForm.CheckServerOptions(this.Server, this))
            {
                return;
            }

            UploadDialog upload = new UploadDialog(this.Server);
            // The dialog gets the type of the section on show. Its refresh event reruns the
            // default search for that section through RefreshResult.
            upload.ShowUpload(this.ResultPane.CurrentType, null, this);
            upload.NeedRefreshHandler += new EventHandler(this.RefreshResult);
        }

        private void RefreshResult(object sender, EventArgs e)
        {
            // Reruns the empty default search for the section on show. On the start page no case
            // matches and nothing happens.
            FileTypes type = this.ResultPane.CurrentType;

            switch (type)
            {
                case FileTypes.SystemFiles:
                    this.OpenDefaultSearch(SYSTEMFILE);
                    break;
                case FileTypes.Firmware:
                    this.OpenDefaultSearch(FIRMWARE);
                    break;
                case FileTypes.TestResults:
                    this.OpenDefaultSearch(TESTRESULT);
                    break;
            }
        }

        private void DownloadButton_Click(object sender, EventArgs e)
        {
            // The current selection and section type go to the dialog. The download commands are
            // enabled only outside the start page and only with a selection.
            DownloadDialog download = new DownloadDialog(this.Server);
            ResultItem[] items = this.ResultPane.SelectedItems;
            download.ShowDownload(items, this.ResultPane.CurrentType, this);
        }

        private void PropertyButton_Click(object sender, EventArgs e)
        {
            this.ShowFileProperties();
        }

        private void RefreshButton_Click(object sender, EventArgs e)
        {
            this.RefreshResult(sender, e);
        }
       #endregion

        #region Popup Menu
        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            // Reads the first selected item without a length check. UpdateCommandStatus enables
            // Open only on the start page with a selection.
            string id = this.ResultPane.SelectedItems[0].Id;
            this.OpenDefaultSearch(id);
        }

        private void SwitchTo_StartPage(object sender, EventArgs e)
        {
            this.ResultPane.ShowStartPage();
        }

        private void SwitchTo_SystemFile(object sender, EventArgs e)
        {
            this.OpenDefaultSearch(SYSTEMFILE);
        }

        private void SwitchTo_Firmware(object sender, EventArgs e)
        {
            this.OpenDefaultSearch(FIRMWARE);
        }

        private void SwitchTo_TestResult(object sender, EventArgs e)
        {
            this.OpenDefaultSearch(TESTRESULT);
        }
        #endregion

        #region ResultPane
        /// <summary>
        /// On the start page a double-click opens the chosen section. In a result list it shows
        /// that item's properties.
        /// </summary>
        private void ResultPane_ItemDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ResultPane.SelectedItems.Length > 0)
            {
                if (this.ResultPane.CurrentType == FileTypes.StartPage)
                {
                    string id = this.ResultPane.SelectedItems[0].Id;

                    this.OpenDefaultSearch(id);
                }
                else
                {
                    this.ShowFileProperties();
                }
            }
        }

        private void ResultPan_ListViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Right-click only. The point is relative to ResultPane because e.Location is used
                // unchanged.
                this.ResultContext.Show(this.ResultPane, e.Location);
            }
        }

        private void ResultPane_ViewChanged(object sender, EventArgs e)
        {
            this.UpdateCommandStatus();

            // The title is the module title alone on the start page, or the module title, " - ",
            // and the section's resource name, as in "{title} - {SystemFiles}".
            switch (this.ResultPane.CurrentType)
            {
                case FileTypes.StartPage:
                    this.Text = Extension.ModuleTitle;
                    break;

                case FileTypes.SystemFiles:
                    this.Text = string.Format("{0} - {1}", Extension.ModuleTitle,
                                              Properties.Resources.SystemFiles);
                    break;

                case FileTypes.Firmware:
                    this.Text = string.Format("{0} - {1}", Extension.ModuleTitle,
                                              Properties.Resources.Firmware);
                    break;

                case FileTypes.TestResults:
                    this.Text = string.Format("{0} - {1}", Extension.ModuleTitle,
                                              Properties.Resources.TestResults);
                    break;
            }
        }

        private void ResultPane_SelectedChanged(object sender, EventArgs e)
        {
            this.UpdateCommandStatus();
        }
        #endregion

        #region Private Methods
        private void OpenDefaultSearch(string id)
        {
            // Empty options mean an unfiltered list of the section. An id that matches none of the
            // constants starts no search.
            if (!OptionForm.CheckServerOptions(this.Server, this))
            {
                return;
            }

            if (id == SYSTEMFILE)
            {
                this.Server.BeginSearch(SearchOptions.SystemFile.Empty, null);
            }
            else if (id == FIRMWARE)
            {
                this.Server.BeginSearch(SearchOptions.Firmware.Empty, null);
            }
            else if (id == TESTRESULT)
            {
                this.Server.BeginSearch(SearchOptions.TestResult.Empty, null);
            }
        }

        private void UpdateCommandStatus()
        {
            // Each command exists up to three times: toolbar, context menu and menu bar. Every
            // copy is set in the same statement so they never disagree.
            bool selected = this.ResultPane.SelectedItems.Length > 0;
            if (this.ResultPane.CurrentType == FileTypes.StartPage)
            {
                this.OpenMenuItem.Enabled = selected;

                // The start page lists sections rather than files, so download is always off there
                // and Open with its separators is shown instead of Switch To.
                this.DownloadButton.Enabled = this.DownLoadMenuItem.Enabled = this.MenubarDownloadItem.Enabled = false;
                this.PropertyButton.Enabled = this.PropertyMenuItem.Enabled = this.MenubarPropertyItem.Enabled = selected;

                this.OpenMenuItem.Enabled = this.MenubarOpenItem.Enabled = selected;
                this.OpenMenuItem.Visible = this.MenubarOpenItem.Visible = true;
                this.OpenMenuSeparator.Visible = this.MenubarOpenSeparator.Visible = true;
                this.SwitchToMenuGroup.Visible = false;

                // The bold item marks what a double-click does: Open on the start page, Property
                // in a result list. The font is replaced only when the style differs, so repeated
                // calls build no new Font.
                if (this.PropertyMenuItem.Font.Bold)
                {
                    this.PropertyMenuItem.Font = new Font(this.Font, FontStyle.Regular);
                }
            }
            else
            {
                this.OpenMenuItem.Enabled = false;

                this.DownloadButton.Enabled = this.DownLoadMenuItem.Enabled = this.MenubarDownloadItem.Enabled = selected;
                this.PropertyButton.Enabled = this.PropertyMenuItem.Enabled = this.MenubarPropertyItem.Enabled = selected;

                this.OpenMenuItem.Visible = this.MenubarOpenItem.Visible = false;
                this.OpenMenuSeparator.Visible = this.MenubarOpenSeparator.Visible = false;
                this.SwitchToMenuGroup.Visible = true;

                if (!this.PropertyMenuItem.Font.Bold)
                {
                    this.PropertyMenuItem.Font = new Font(this.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Callers must ensure a selection exists: the property commands are enabled only with one,
        /// and the double-click handler checks the length.
        /// </summary>
        private void ShowFileProperties()
        {
            ItemProperty itemProperty = new ItemProperty();
            // The dialog's own caption is used as a format string, and its {0} becomes the first
            // selected item's text.
            itemProperty.Text = string.Format(itemProperty.Text, this.ResultPane.SelectedItems[0].Text);
            itemProperty.ItemText = this.ResultPane.SelectedItems[0].Text;
            itemProperty.Properties = this.ResultPane.SelectedProperties;
            itemProperty.ShowDialog(this.ResultPane.CurrentType, this);
        }
        #endregion

        #region MenuBar
        private void OptionsMenuItem_Click(object sender, EventArgs e)
        {
            OptionForm options = new OptionForm();
            options.ShowDialog(this);
        }

        private void MenubarToolbarMenuItem_Click(object sender, EventArgs e)
        {
            // With CheckOnClick the item has already flipped Checked when Click fires, so Checked
            // holds the new state. The Statusbar handler below relies on the same behaviour.
            this.Toolbar.Visible = this.MenubarToolbarMenuItem.Checked;
        }

        private void MenubarStatusbarMenuItem_Click(object sender, EventArgs e)
        {
            this.Statusbar.Visible = this.MenubarStatusbarMenuItem.Checked;
        }

        private void MenubarExitMenuItem_Click(object sender, EventArgs e)
        {
            // Close goes through OnClosing, which saves the search pane state.
            this.Close();
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            about.ShowDialog(this);
        }

        #endregion
        #endregion
    }
}
