/*
 * Shows either a start page of three category rows or the records of a search, twenty per page, in
 * a details list with a Previous/Next bar below it. ShowSearchResult keeps every non-null record
 * in _Records and picks the columns by the result's array type. ShowPage then fills the list with
 * just the current slice, wrapping each record through NewItem so that every data row carries a
 * ResultItem in its Tag. SelectedItems reads those tags, while SelectedProperties maps a selected
 * row back into _Records by page and row index. ViewChanged fires after the start page or a new
 * search is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalroRo.Dalbevik;

namespace SystemEditor.Dalbevik
{
    /// <summary>
    /// An entry of the result list: the server's id of the file (or of the category on the start
    /// page) and the name shown.
    /// </summary>
    public class ResultItem
    {
        public string Id;
        public string Text;

        public ResultItem(string id, string text)
        {
            Id = id;
            Text = text;
        }
    }

    /// <summary>
    /// The explorer's right pane: the start page with the three categories, or one page of a
    /// search's results with Previous/Next below.
    /// </summary>
    public class ResultPageView : UserControl
    {
        /// <summary>
        /// Rows per page. ShowSearchResult divides by it to get the page count, and ShowPage and
        /// SelectedProperties multiply by it to find a record's index in _Records.
        /// </summary>
        public const int PageSize = 20;

        private ListView List = new ListView();
        private Panel PageBar = new Panel();
        private Label PageLabel = new Label();
        private Button PreviousButton = new Button();
        private Button NextButton = new Button();
        /// <summary>
        /// Holds all records of the current search, not only the page on screen; it is empty on the
        /// start page.
        /// </summary>
        private object[] _Records = new object[0];
        private FileTypes _CurrentType = FileTypes.StartPage;
        private int _CurrentPage;
        private int _TotalPage;

        public event MouseEventHandler ListViewMouseUp;
        public event MouseEventHandler ItemDoubleClick;
        public event EventHandler SelectedItemChanged;
        public event EventHandler ViewChanged;

        public ResultPageView()
        {
            List.Dock = DockStyle.Fill;
            List.View = View.Details;
            List.FullRowSelect = true;
            List.HideSelection = false;
            // These handlers re-raise the inner list's events with this control as the sender, so
            // listeners never see the ListView itself.
            List.SelectedIndexChanged += delegate { if (SelectedItemChanged != null) SelectedItemChanged(this, EventArgs.Empty); };
            List.MouseUp += delegate(object sender, MouseEventArgs e) { if (ListViewMouseUp != null) ListViewMouseUp(this, e); };
            List.MouseDoubleClick += delegate(object sender, MouseEventArgs e) { if (ItemDoubleClick != null) ItemDoubleClick(this, e); };
            PageBar.Dock = DockStyle.Bottom;
            PageBar.Height = 28;
            PreviousButton.Text = "< " + Properties.Resources.Previous;
            NextButton.Text = Properties.Resources.Next + " >";
            PreviousButton.Bounds = new Rectangle(4, 3, 90, 22);
            NextButton.Bounds = new Rectangle(98, 3, 90, 22);
            PageLabel.Bounds = new Rectangle(196, 7, 300, 18);
            // Both buttons rely on ShowPage clamping the page number, so a click past either end
            // just redraws the first or last page.
            PreviousButton.Click += delegate { ShowPage(_CurrentPage - 1); };
            NextButton.Click += delegate { ShowPage(_CurrentPage + 1); };
            PageBar.Controls.AddRange(new Control[] { PreviousButton, NextButton, PageLabel });
            // The filling list is added before the bottom bar, so the bar takes its strip first
            // and the list fills what remains.
            Controls.Add(List);
            Controls.Add(PageBar);
        }

        public FileTypes CurrentType
        {
            get { return _CurrentType; }
        }

        public int CurrentPage
        {
            get { return _CurrentPage; }
            set { _CurrentPage = value; }
        }

        public int TotalPage
        {
            get { return _TotalPage; }
            set { _TotalPage = value; }
        }

        public ResultItem[] SelectedItems
        {
            get
            {
                List<ResultItem> items = new List<ResultItem>();
                // Rows without a Tag, such as the no-result or message row, are skipped, so this
                // can return an empty array even while a row is selected.
                foreach (ListViewItem item in List.SelectedItems)
                    if (item.Tag != null)
                        items.Add((ResultItem)item.Tag);
                return items.ToArray();
            }
        }

        /// <summary>
        /// The record of the first selected result (a SystemFileInfo, FirmwareInfo or
        /// TestResultInfo), or the category's name on the start page.
        /// </summary>
        public object SelectedProperties
        {
            get
            {
                if (List.SelectedIndices.Count == 0)
                    return null;
                if (_CurrentType == FileTypes.StartPage)
                    return List.SelectedItems[0].Text;
                // On page 2 with the fourth row selected, this reads _Records[2 * 20 + 3], which
                // is record 43.
                return _Records[_CurrentPage * PageSize + List.SelectedIndices[0]];
            }
        }

        public void ShowStartPage()
        {
            _Records = new object[0];
            SetView(FileTypes.StartPage, new string[] { Properties.Resources.Name });
            // The ids "0", "1" and "2" become the rows' ResultItem ids, in the order the
            // categories are listed.
            List.Items.Add(NewItem(new ResultItem("0", Properties.Resources.SystemFiles)));
            List.Items.Add(NewItem(new ResultItem("1", Properties.Resources.Firmware)));
            List.Items.Add(NewItem(new ResultItem("2", Properties.Resources.TestResults)));
            PageBar.Visible = false;
            OnViewChanged();
        }

        /// <summary>
        /// Empties the list and shows the message in its place.
        /// </summary>
        public void ClearItems(string message)
        {
            List.Items.Clear();
            List.Columns.Clear();
            List.Columns.Add(string.Empty, 500);
            // The message row gets no Tag, so SelectedItems leaves it out.
            List.Items.Add(message);
            PageBar.Visible = false;
        }

        /// <summary>
        /// Shows the first page of a search's records; rows the server sent with too few fields
        /// are left out.
        /// </summary>
        public void ShowSearchResult(object result)
        {
            List<object> records = new List<object>();
            // A result that is not an array leaves no records, and null entries are dropped before
            // the pages are counted.
            if (result is Array)
            {
                foreach (object record in (Array)result)
                    if (record != null)
                        records.Add(record);
            }
            _Records = records.ToArray();

            if (result is SystemFileInfo[])
                SetView(FileTypes.SystemFiles, Properties.Resources.SystemFileColumns.Split('|'));
            else if (result is FirmwareInfo[])
                SetView(FileTypes.Firmware, Properties.Resources.FirmwareColumns.Split('|'));
            else
                SetView(FileTypes.TestResults, Properties.Resources.TestResultColumns.Split('|'));
            // Ceiling division: 45 records give (45 + 19) / 20 = 3 pages, 40 give 2, and none give
            // 0.
            _TotalPage = (_Records.Length + PageSize - 1) / PageSize;
            ShowPage(0);
            OnViewChanged();
        }

        private void ShowPage(int page)
        {
            // Clamps the page into 0 to _TotalPage - 1; with 0 pages, Math.Min gives -1 and
            // Math.Max brings it back to 0.
            _CurrentPage = Math.Max(0, Math.Min(page, _TotalPage - 1));
            List.BeginUpdate();
            List.Items.Clear();
            // For page 2 of 45 records, this shows indexes 40 to 44, with the end capped by the
            // record count.
            for (int i = _CurrentPage * PageSize; i < Math.Min(_Records.Length, (_CurrentPage + 1) * PageSize); i++)
                List.Items.Add(NewItem(_Records[i]));
            List.EndUpdate();
            // The no-result row is added after EndUpdate and without a Tag, so it is shown but
            // never counted by SelectedItems.
            if (_Records.Length == 0)
                List.Items.Add(Properties.Resources.NoResult);
            // The total is shown as at least 1, so an empty search still reads as page 1 of 1.
            PageLabel.Text = string.Format(Properties.Resources.PageInfo, _CurrentPage + 1, Math.Max(1, _TotalPage), _Records.Length);
            PreviousButton.Enabled = _CurrentPage > 0;
            // With 3 pages, Next is enabled on pages 0 and 1 only; with 0 pages, 0 < -1 fails and
            // both buttons stay disabled.
            NextButton.Enabled = _CurrentPage < _TotalPage - 1;
            PageBar.Visible = true;
            // Raised because the rows, and with them any selection, have just been replaced.
            if (SelectedItemChanged != null)
                SelectedItemChanged(this, EventArgs.Empty);
        }

        private void SetView(FileTypes type, string[] columns)
        {
            _CurrentType = type;
            // Clears rows as well as columns, so each view starts from an empty list.
            List.Items.Clear();
            List.Columns.Clear();
            foreach (string column in columns)
                List.Columns.Add(column, 110);
        }

        private static ListViewItem NewItem(object record)
        {
            string[] texts;
            ResultItem result;
            if (record is ResultItem)
            {
                result = (ResultItem)record;
                texts = new string[] { result.Text };
            }
            else if (record is SystemFileInfo)
            {
                SystemFileInfo info = (SystemFileInfo)record;
                result = new ResultItem(info.FileId, info.FileName);
                texts = new string[] { info.FileName, info.UserId, info.PublishDate, info.FileSize };
            }
            else if (record is FirmwareInfo)
            {
                FirmwareInfo info = (FirmwareInfo)record;
                // The shown name joins type, version and extension. Type A, version 1.2 and
                // extension .bin give A-1.2.bin, with the leading dot trimmed so it is not
                // doubled.
                result = new ResultItem(info.FileId, info.Type + "-" + info.Version + "." + info.FileExt.TrimStart('.'));
                texts = new string[] { info.Type, info.Version, info.UserId, info.PublishDate, info.FileSize };
            }
            else
            {
                // Any record that is none of the types above is cast to TestResultInfo, which
                // matches the column set ShowSearchResult falls back to.
                TestResultInfo info = (TestResultInfo)record;
                result = new ResultItem(info.FileId, info.FileName);
                texts = new string[] { info.FileName, info.WorkOrder, info.UserName, info.DeviceType, info.SerialNumber, info.SiteName, info.TestDate, info.FileSize };
            }
            ListViewItem item = new ListViewItem(texts);
            item.Tag = result;
            return item;
        }

        private void OnViewChanged()
        {
            if (ViewChanged != null)
                ViewChanged(this, EventArgs.Empty);
        }
    }
}
