/*
 * Shows a channel table in an editable grid, one row per channel; each row's Tag holds a
 * ChannelInfo that links the row to its ChannelBlock and records the row's current index.
 * Initialize takes the table from Tag and fills the grid through ChannelPlanList_InsertChannel and
 * UpdateRow, which turn the channel's Hz values into MHz text. User edits flow back through
 * CellBeginEdit, CellEndEdit and UpdateChannel, which parse that text into Hz and may move the
 * channel between its analog, digital and other blocks through ChangeModulation. The
 * _IsProgramEditing, _BeiginEdit and _Initing flags stop the code's own grid rewrites from being
 * parsed back into the channel. Grid edits refresh the ChannelDetail panel, and panel edits redraw
 * the selected rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using SystemEditor.MidaNor.GUI_Views.Diglog;
using SystemEditor.MidaNor.Serialize;

using SystemEditor.MidaNor.Properties;

namespace SystemEditor.MidaNor.GUI_Views
{
    public partial class ChannelPlan : RightPage
    {
        /// <summary>
        /// Table being shown, taken from Tag in Initialize; InsertChannel and DeleteChannel keep
        /// its channels list and ChannelsCount in step with the grid rows.
        /// </summary>
        private ChannelTableBlock _channelTable;

        /// <summary>
        /// Names of ModulationType, filled in Initialize and copied into each new row's modulation
        /// drop-down, so it must be filled before any row is created.
        /// </summary>
        private List<string> _modulations = new List<string>();

        /// <summary>
        /// Highest channel number that parses as an int among the channels seen, raised on each
        /// insert and recomputed from the remaining channels after a delete.
        /// </summary>
        private int _MaxChannelID;

        private ChannelDetail channelDetail;

        /// <summary>
        /// True while the code itself rewrites cells or changes the selection, so CellValueChanged
        /// and RowStateChanged ignore those changes.
        /// </summary>
        private bool _IsProgramEditing;

        /// <summary>
        /// True from CellBeginEdit until CellEndEdit, so that CellValueChanged leaves a user's edit
        /// to CellEndEdit.
        /// </summary>
        private bool _BeiginEdit;
        /// <summary>
        /// Cell value when the current edit began; CellEndEdit compares against it to skip edits
        /// that changed nothing.
        /// </summary>
        private object _EditStartValue;
        
        /// <summary>
        /// True while Initialize fills the grid; UpdateChannel then returns at once, so loading the
        /// rows never writes back into the channels.
        /// </summary>
        private bool _Initing = false;

		/// <summary>
		/// Hz per MHz: the channels store Hz and the grid shows MHz, so 64000300 Hz is divided by
		/// this to show 64.0003.
		/// </summary>
		public static double MHZ_U = Math.Pow(10, 6);

		/// <summary>
		/// Four-decimal format used for frequencies and widths, so 6.1 MHz shows as "6.1000".
		/// </summary>
		public static string MHZ_F = "0.0000";

		/// <summary>
		/// Format used for symbol rates, currently the same four decimals as frequencies.
		/// </summary>
		public static string MHZ_S = "0.0000";

        public int RowCount
        {
            get
            {
                return ChannelPlanList.RowCount;
            }
        }

        /// <summary>
        /// A modulation of 0 keeps the channel's current family, so 0 counts as analog only for an
        /// analog channel; any value of 200 or more counts as analog.
        /// </summary>
        public bool IsAnalog(ChannelBlock channel, int modulation)
        {
            if (modulation == 0 && channel.channelType == ChannelType.Analog)
            {
                return true;
            }
            if (modulation >= 200)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A modulation of 0 counts as digital only for a digital channel; values 1 to 5 are
        /// digital whatever the channel is. For example, 3 is digital, while 150 is neither analog
        /// nor digital.
        /// </summary>
        public bool IsDigital(ChannelBlock channel, int modulation)
        {
            if (modulation == 0 && channel.channelType == ChannelType.Digital)
            {
                return true;
            }
            if (modulation >= 1 && modulation <= 5)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Everything that is neither analog nor digital, for example 150, or 0 on a channel of the
        /// third family.
        /// </summary>
        public bool IsOther(ChannelBlock channel, int modulation)
        {
            return !IsAnalog(channel, modulation) && !IsDigital(channel, modulation);
        }

        /// <summary>
        /// Follows the current display order, so after a sort it lists channels in sorted order;
        /// rows whose Tag is no ChannelInfo are skipped.
        /// </summary>
        public List<ChannelInfo> AllChannelInfos
        {
            get
            {
                List<ChannelInfo> channels = new List<ChannelInfo>();
                ChannelInfo info;
                foreach (DataGridViewRow row in ChannelPlanList.Rows)
                {
                    info = row.Tag as ChannelInfo;
                    if (info != null)
                    {
                        channels.Add(info);
                    }
                }
                return channels;
            }
        }

        /// <summary>
        /// Lists only selected rows that carry a ChannelInfo, in the order of the grid's
        /// SelectedRows collection.
        /// </summary>
        public List<ChannelInfo> SelectChannelInfos
        {
            get
            {
                List<ChannelInfo> channels = new List<ChannelInfo>();
                ChannelInfo info;
                foreach (DataGridViewRow row in ChannelPlanList.SelectedRows)
                {
                    info = row.Tag as ChannelInfo;
                    if (info != null)
                    {
                        channels.Add(info);
                    }
                }
                return channels;
            }
        }

        public ChannelTableBlock channelTable
        {
            get { return _channelTable; }
        }

        /// <summary>
        /// for modulations combox
        /// 分析、数字、未知
        /// </summary>
        public List<string> modulationsList
        {
            // Returns the live list, so callers see the clearing and refilling done in Initialize.
            get
            {
                return _modulations;
            }
        }

        public int MaxChannelID
        {
            get { return _MaxChannelID; }
        }
        /// <summary>
        /// The detail panel gets a reference to this page and fills the lower pane; its
        /// TableValueChanged event redraws the selected rows when the panel edits a channel.
        /// </summary>
        public ChannelPlan()
        {
            InitializeComponent();
            channelDetail = new ChannelDetail(this);
            channelDetail.Parent = detailsContainer;
            channelDetail.Dock = DockStyle.Fill;
            channelDetail.TableValueChanged += new EventHandler(OnTableValueChanged);
            MergeToolItems(this.toolStrip1);
        }

        /// <summary>
        /// Tag must already hold a ChannelTableBlock, or the cast below throws. The grid and
        /// modulation names are rebuilt from scratch on each call.
        /// </summary>
        public override void Initialize()
        {
            _modulations.Clear();
            ChannelPlanList.Rows.Clear();
            _channelTable = (ChannelTableBlock)Tag;
            // With no channels there is nothing to show, so the detail panel starts disabled.
            if (_channelTable.channels.Count == 0)
            {
                detailsContainer.Enabled = false;
            }
            // Enum.GetNames returns names in order of their values, so drop-down item positions
            // follow the numeric order of ModulationType.
            string[] allModulations = Enum.GetNames(typeof(ModulationType));
            foreach (string one in allModulations)
            {
                _modulations.Add(one);
            }

            // Set before the rows are inserted, so UpdateChannel ignores any cell changes the
            // loading triggers.
            _Initing = true;
			foreach (ChannelBlock channel in _channelTable.channels)
			{
				ChannelPlanList_InsertChannel(channel, ChannelPlanList.RowCount);
			}
			// Column 3 is the centre frequency, so the grid opens sorted by frequency; the Sorted
			// handler then rewrites every ChannelInfo.RowIndex.
			DataGridViewColumn column = ChannelPlanList.Columns[3];
			ChannelPlanList.Sort(column, ListSortDirection.Ascending);

            _Initing = false;
        }

        public override void PreOpen()
        {
        }

        /// <summary>
        /// Check boxes are toggled here by hand: CheckBoxClick flips the value and ends the edit,
        /// so the change is committed through CellEndEdit.
        /// </summary>
        private void ChannelPlanList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridViewCheckBoxCell checkBoxCell = ChannelPlanList.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                if (checkBoxCell != null)
                {
                    CheckBoxClick(checkBoxCell);
                }
            }
        }

        /// <summary>
        /// A second click that arrives as a double click toggles the check box as well, so fast
        /// clicks are not lost.
        /// </summary>
        private void ChannelPlanList_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                DataGridViewCheckBoxCell checkBoxCell = ChannelPlanList.Rows[e.RowIndex].Cells[e.ColumnIndex] as DataGridViewCheckBoxCell;
                if (checkBoxCell != null)
                {
                    CheckBoxClick(checkBoxCell);
                }
            }
        }

        /// <summary>
        /// Reaches the channel only for changes made outside an edit, such as MouseDoubleClick
        /// setting a modulation; changes made during an edit are handled in CellEndEdit.
        /// </summary>
        private void ChannelPlanList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            // 程序自动触发，返回;
            // 程序编辑时，也会触发CelLValueChanged 事件;
            if (_IsProgramEditing || _BeiginEdit)
            {
                return;
            }

            DataGridViewCell cell = ChannelPlanList.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value == null)
            {
                return;
            }

            ChannelInfo info = cell.OwningRow.Tag as ChannelInfo;
            if (info == null || info.Channel == null)
            {
                return;
            }

            // The channel is updated first, then the detail panel is redrawn from it.
            UpdateChannel(info.Channel, cell.ColumnIndex, cell);
            ChannelTable_FieldValueChanged(this, info);
        }

        /// <summary>
        /// Only changes to the Selected state matter; each one refreshes the row's stored index and
        /// may pass the new selection to the detail panel.
        /// </summary>
        private void ChannelPlanList_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged == DataGridViewElementStates.Selected)
            {
                if (_IsProgramEditing)
                {
                    return;
                }
                DataGridViewRow row = e.Row;
                ChannelInfo info = row.Tag as ChannelInfo;
                if (info != null)
                {
                    info.RowIndex = row.Index;
                    // Passes the selection on when a row becomes selected or one row stays
                    // selected; a Ctrl-click that leaves no row selected also passes the empty
                    // list, which disables the detail panel.
                    if (row.Selected || ChannelPlanList.SelectedRows.Count == 1)
                    {
                        ChannelSelectionChanged(this, SelectChannelInfos);
                    }
                    else if (Control.ModifierKeys == Keys.Control && !row.Selected && ChannelPlanList.SelectedRows.Count == 0)
                    {
                        ChannelSelectionChanged(this, SelectChannelInfos);
                    }
                }
            }
        }

        /// <summary>
        /// A click outside any cell commits a pending edit.
        /// </summary>
        private void ChannelPlanList_MouseClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = ChannelPlanList.HitTest(e.X, e.Y);

            if (hit.Type == DataGridViewHitTestType.None)
            {
                ChannelPlanList.EndEdit();
            }

            if (e.Button == MouseButtons.Right)
            {
                Point pt = new Point(e.X, e.Y);
                pt = ChannelPlanList.PointToScreen(pt);
            }
        }

        /// <summary>
        /// Ctrl+A selects every row, Space starts editing the current cell with its text selected,
        /// and Delete removes the selected channels.
        /// </summary>
        private void ChannelPlanList_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                SelectAll();
                return;
            }
            if (e.KeyCode == Keys.Space)
            {
                ChannelPlanList.BeginEdit(true);
                return;
            }
            if (e.KeyCode == Keys.Delete)
            {
                DeleteChannel();
            }
        }

        /// <summary>
        /// 后结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChannelPlanList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Cleared first, so that value changes after this point reach CellValueChanged again,
            // even when an early return follows.
            _BeiginEdit = false;
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            DataGridViewCell cell = ChannelPlanList.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value == null)
            {
                return;
            }
            ChannelInfo info = cell.OwningRow.Tag as ChannelInfo;
            if (info == null || info.Channel == null)
            {
                return;
            }
            // Under Mono the first drop-down edit in a window ends at once with an empty value:
            // the row is drawn again and the edit begins anew with the list open, as later ones.
            if (e.ColumnIndex == (int)ColumnIndexes.Modulation && string.Empty.Equals(cell.Value))
            {
                UpdateRow(info.Channel, info.RowIndex);
                ChannelPlanList.BeginInvoke((MethodInvoker)delegate
                {
                    ChannelPlanList.CurrentCell = cell;
                    ChannelPlanList.BeginEdit(false);
                    ComboBox box = ChannelPlanList.EditingControl as ComboBox;
                    if (box != null) box.DroppedDown = true;
                });
                return;
            }

            // A cell left without a change leaves the channel and the document as they were.
            if (Equals(cell.Value, _EditStartValue))
            {
                return;
            }
            // A rejected value is undone by redrawing the row from the unchanged channel.
            if (!CheckCellValue(cell))
            {
                UpdateRow(info.Channel, info.RowIndex);
                return;
            }
            // A channel number already used by another channel is refused; finding the same
            // channel means its own number was kept.
            if (e.ColumnIndex == 0)
            {
                string id = cell.Value as string;
                ChannelBlock channel = _channelTable.GetChannel(id);
                if (channel != null && !Object.ReferenceEquals(channel, info.Channel))
                {
                    string msg = string.Format(Resources.ChannelHasExisted, id);
                    MessageBox.Show(msg, Resources.Warning);
                    UpdateRow(info.Channel, info.RowIndex);
                    return;
                }
            }
            // The whole row is redrawn after the update because a new modulation can switch the
            // channel's family, which changes which cells read N/A and which are read-only.
            UpdateChannel(info.Channel, cell.ColumnIndex, cell);
            UpdateRow(info.Channel, info.RowIndex);
            ChannelTable_FieldValueChanged(this, info);
        }

        private void ChannelPlanList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Marks an edit as running and keeps the starting value for the no-change test in
            // CellEndEdit.
            _BeiginEdit = true;
            _EditStartValue = ChannelPlanList.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        private void ChannelPlanList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Compares cell text: equal text falls back to the channel number in column 0, two numbers
        /// compare by value, and other text compares as strings. For example, "9.0000" sorts before
        /// "10.0000", which plain string order would reverse.
        /// </summary>
        private void ChannelPlanList_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // When either value is null, Handled stays false and the grid's own comparison is
            // used.
            if (e.CellValue1 == null || e.CellValue2 == null)
            {
                return;
            }
            string s1 = e.CellValue1.ToString();
            string s2 = e.CellValue2.ToString();

			if (s1 == s2)
			{
				e.SortResult = String.Compare(ChannelPlanList.Rows[e.RowIndex1].Cells[0].Value.ToString(),
						ChannelPlanList.Rows[e.RowIndex2].Cells[0].Value.ToString());
			}
			else
			{
				double f1, f2;

				if (double.TryParse(s1, out f1) && double.TryParse(s2, out f2))
				{
					if (f1 > f2)
					{
						e.SortResult = 1;
					}
					else
					{
						e.SortResult = -1;
					}
				}
				else
				{
					e.SortResult = String.Compare(s1, s2);
                    // The channel number tie-break is skipped on column 0 itself, where it would
                    // compare the same values again.
                    if (e.SortResult == 0 && e.Column.Index != 0)
                    {
                        e.SortResult = String.Compare(ChannelPlanList.Rows[e.RowIndex1].Cells[0].Value.ToString(),
						ChannelPlanList.Rows[e.RowIndex2].Cells[0].Value.ToString());
                    }
				}
			}
            // Marks the comparison as done so the grid uses SortResult instead of its own order.
            e.Handled = true;
        }

        /// <summary>
        /// Sorting moves rows, so each ChannelInfo.RowIndex is rewritten here; UpdateRow and
        /// UpdateSelectedRows find rows by that index.
        /// </summary>
        private void ChannelPlanList_Sorted(object sender, EventArgs e)
        {
            ChannelInfo info;
            foreach (DataGridViewRow row in ChannelPlanList.Rows)
            {
                info = row.Tag as ChannelInfo;
                if (info != null)
                {
                    info.RowIndex = row.Index;
                }
            }
        }

        /// <summary>
        /// Double-clicking a modulation cell sets it to the second drop-down item, which is not an
        /// edit and so reaches the channel through CellValueChanged.
        /// </summary>
        private void ChannelPlanList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = ChannelPlanList.HitTest(e.X, e.Y);

            if (hit.RowIndex >= 0 && hit.ColumnIndex == (int)ColumnIndexes.Modulation)
            {
                DataGridViewComboBoxCell combox = ChannelPlanList.Rows[hit.RowIndex].Cells[hit.ColumnIndex] as DataGridViewComboBoxCell;
                // Needs at least two items, since Items[1] is read.
                if (combox == null || combox.Items == null || combox.Items.Count <= 1)
                {
                    return;
                }
                combox.Value = combox.Items[1];
            }
        }

        /// <summary>
        /// Builds a row bound to the channel, inserts it at the given index, fills its cells and
        /// raises the maximum channel number. Returns the index it was given.
        /// </summary>
        public int ChannelPlanList_InsertChannel(ChannelBlock channel, int index)
        {
            DataGridViewRow row = CreateNewChannel(channel);
            ChannelPlanList.Rows.Insert(index, row);
            ChannelInfo info = row.Tag as ChannelInfo;
            if (info != null)
            {
                info.RowIndex = index;
            }
            UpdateRow(channel, index);
            SetMaxChannelID(channel.ChannelHeader.ChannelNumber);
            return index;
        }

        /// <summary>
        /// Returns false and leaves the maximum alone when the text is not an int, so "12A" is
        /// ignored.
        /// </summary>
        private bool SetMaxChannelID(string str)
        {
            int value;
            if (int.TryParse(str, out value))
            {
                _MaxChannelID = Math.Max(_MaxChannelID, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建新频道，会初始化Modulation 数据源，并与channel通过tag绑定。
        /// </summary>
        /// <returns></returns>
        private DataGridViewRow CreateNewChannel(ChannelBlock channel)
        {
            // CreateCells uses the grid's columns as a template, so the new row has a cell for
            // each column in designer order.
            DataGridViewRow row = new DataGridViewRow();
            row.CreateCells(ChannelPlanList);
            // 初始化默认调制
            DataGridViewComboBoxCell combox = row.Cells[(int)ColumnIndexes.Modulation] as DataGridViewComboBoxCell;
            if (combox != null)
            {
                // With DisplayStyle set to Nothing the cell shows its value as plain text, without
                // a drop-down button, until it is edited.
                combox.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                foreach (string one in _modulations)
                {
                    combox.Items.Add(one);
                }
            }
            
            ChannelInfo info = new ChannelInfo();
            info.PageIndex = 0;
            info.Channel = channel;
            row.Tag = info;
            return row;
        }

        /// <summary>
        /// Rewrites every cell of one row from the channel, turning Hz into MHz text; a null
        /// channel throws, and an index outside the grid does nothing.
        /// </summary>
        public void UpdateRow(ChannelBlock channel, int index)
        {
            if (channel == null)
            {
                throw new Exception("Channel is null.");                
            }
            if (index < 0 || index >= ChannelPlanList.RowCount)
            {
                return;
            }
            // The rewrite is no user edit: CellValueChanged must not parse the shown values back.
            bool wasProgramEditing = _IsProgramEditing;
            _IsProgramEditing = true;
            DataGridViewCellCollection cells = ChannelPlanList.Rows[index].Cells;

            cells[0].Value = channel.ChannelHeader.ChannelNumber;
            cells[1].Value = channel.ChannelHeader.ChannelName;
            cells[2].Value = channel.Test;

            //忽略FullScan与MiniScan，默认为false
            cells[4].Value = false;
            cells[5].Value = false;

            // Analog rows show audio frequencies and read N/A for symbol rate; the other two
            // families show a symbol rate and read N/A for both audio cells.
            if (channel.IsAnalog)
            {
                cells[7].ReadOnly = true; // symbolrate
                cells[7].Value = Resources.NA;

                cells[9].ReadOnly = false; //val
                double A1 = channel.Analog.Audio1Frequency/MHZ_U;
                
                cells[9].Value = A1.ToString(MHZ_F);

                cells[10].ReadOnly = false; //va2
                double A2 = channel.Analog.Audio2Frequency/MHZ_U;
                
                cells[10].Value = A2.ToString(MHZ_F);

                cells[3].Value = (channel.Analog.VideoFrequency / MHZ_U).ToString(MHZ_F);

                cells[8].ReadOnly = true; //band width
                double BAND = channel.Analog.BandWith/MHZ_U;
				cells[8].Value = BAND.ToString(MHZ_F);

                // The analog block stores modulation counting from 1, and ModulationType puts
                // analog names from 200 up, so a stored 1 shows the name of value 200; a stored 0
                // shows UNKNOWN.
                string moduleTypestr = ((ModulationType)(channel.Analog.Modulation + 200 - 1)).ToString();
                if (channel.Analog.Modulation == 0)
                {
                    moduleTypestr = ModulationType.UNKNOWN.ToString();
                }
                if (moduleTypestr != string.Empty)
                {
                    cells[6].Value = moduleTypestr;
                }
                
                
            }
            else if (channel.IsDigital)
            {
                cells[7].ReadOnly = false; // symbolrate
                double SR = channel.Digital.SymbolRate / MHZ_U;
                cells[7].Value = SR.ToString(MHZ_S);

                cells[9].ReadOnly = true; //val
                cells[9].Value = Resources.NA;

                cells[10].ReadOnly = true; //va2
                cells[10].Value = Resources.NA;

                double F = (channel.Digital.CenterFrequency / MHZ_U);
                
                cells[3].Value = F.ToString(MHZ_F);

                double Width = channel.Digital.ChannelWidth/MHZ_U;
				cells[8].Value = Width.ToString(MHZ_F);

                // The digital block stores the ModulationType value itself, with no offset.
                string moduleTypestr = ((ModulationType)channel.Digital.Modulation).ToString();
                if (moduleTypestr != string.Empty)
                {
                    cells[6].Value = moduleTypestr;
                }
            }
            else
            {
                cells[7].ReadOnly = false; // symbolrate
				double SR = channel.Other.SymbolRate / MHZ_U;
                cells[7].Value = SR.ToString(MHZ_S);

                cells[9].ReadOnly = true; //val
                cells[9].Value = Resources.NA;

                cells[10].ReadOnly = true; //va2
                cells[10].Value = Resources.NA;

				double F = (channel.Other.CenterFrequency / MHZ_U);
                
                cells[3].Value = F.ToString(MHZ_F);

				double Width = channel.Other.ChannelWidth / MHZ_U;
				cells[8].Value = Width.ToString(MHZ_F);

                // The third family counts from 1 against names from 100 up, so a stored 1 shows
                // the name of value 100; 0 shows UNKNOWN.
                string moduleTypestr = ((ModulationType)(channel.Other.Modulation + 100 - 1)).ToString();
                if (channel.Other.Modulation == 0)
                {
                    moduleTypestr = ModulationType.UNKNOWN.ToString();
                }
                if (moduleTypestr != string.Empty)
                {
                    cells[6].Value = moduleTypestr;
                }
            }
            _IsProgramEditing = wasProgramEditing;
        }

        /// <summary>
        /// The value is flipped by comparing its text with "True", so a bool true or the string
        /// "True" both become "False"; EndEdit then commits the change.
        /// </summary>
        private void CheckBoxClick(DataGridViewCheckBoxCell cell)
        {
            cell.Value = cell.Value.ToString() == bool.TrueString ? bool.FalseString : bool.TrueString;
            ChannelPlanList.EndEdit();
        }

        /// <summary>
        /// Positions must match the order in which the designer adds the columns to the grid.
        /// </summary>
        private enum ColumnIndexes: int
        {
            ChannelID = 0,
            ChannelName = 1,
            Test = 2,
            CenterFrequency = 3,
            FullScan = 4,
            MiniScan = 5,
            Modulation = 6,
            SymbolRate = 7,
            BandWidth = 8,
            Audio1Frequency = 9,
            Audio2Frequency = 10
        }

        // 该方法默认所有输入为合法输入
        private void UpdateChannel(ChannelBlock channel, int column, DataGridViewCell cell)
        {
            // Skipped while Initialize loads rows, so displaying a channel never writes it back.
            if (_Initing)
                return;

            // Any failure, such as text that double.Parse rejects, is thrown again with a prefix
            // added to the message.
            try
            {
                // 赋予Channel新值
                switch ((ColumnIndexes)column)
                {
                    case ColumnIndexes.ChannelID:
                        string id = cell.Value.ToString();
                        channel.ChannelNumber = id;
                        break;
                    case ColumnIndexes.ChannelName:
                        channel.ChannelName = cell.Value as string;
                        break;
                    case ColumnIndexes.Test:
                        string test = cell.Value.ToString();
                        // Any text other than "True" stores false.
                        channel.Test = test == Boolean.TrueString ? true : false;
                        break;
                    case ColumnIndexes.CenterFrequency:
                        double centerF = double.Parse(cell.Value.ToString());
                        // The cell holds MHz and the channel holds Hz, rounded to whole Hz, so
                        // 64.0003 becomes 64000300 Hz, and the cell is rewritten from that stored
                        // value so the display matches it.
                        uint cnF = (uint)Math.Round(centerF * MHZ_U);
                        channel.Frequency = cnF;
                        cell.Value = ((double)cnF / MHZ_U).ToString(MHZ_F);
                        break;
                    case ColumnIndexes.FullScan:
                        string fullscan = cell.Value.ToString();
                        break;
                    case ColumnIndexes.MiniScan:
                        string miniscan = cell.Value.ToString();
                        break;
                    case ColumnIndexes.Modulation:
                        DataGridViewComboBoxCell comboBox = cell as DataGridViewComboBoxCell;
                        if (comboBox != null)
                        {
                            // The name is turned into its ModulationType number, whose range picks
                            // the family in ChangeModulation; for example, a name with value 200
                            // or more makes the channel analog.
                            ModulationType type = (ModulationType)(Enum.Parse(typeof(ModulationType), cell.Value.ToString()));
                            ChangeModulation(channel, (ushort)type);
                        }
                        break;
                    case ColumnIndexes.SymbolRate:
                        double sr;
                        // If the text does not parse, symbolrate stays 0 and 0 is what gets
                        // stored. For example, "6.875" becomes 6875000 and the cell shows
                        // "6.8750".
                        double symbolrate = 0.0;
                        if (double.TryParse(cell.Value.ToString(), out sr))
                        {
                            symbolrate = Math.Round(sr * MHZ_U);
							cell.Value = (symbolrate / MHZ_U).ToString(MHZ_F);
                        }

                        // Analog channels have no symbol rate to store, so nothing is written for
                        // them.
                        if (channel.IsDigital)
                        {
                            channel.Digital.SymbolRate = (uint)symbolrate;
                        }
                        else if (channel.IsOther)
                        {
                            channel.Other.SymbolRate = (uint)symbolrate;
                        }
                        break;
                    case ColumnIndexes.BandWidth:
                        double bw;
                        // Unparsable text leaves the channel unchanged; analog channels are left
                        // alone, since their width cell is read-only.
                        if (double.TryParse(cell.Value.ToString(), out bw))
                        {
                            double bandwidth = Math.Round(bw * MHZ_U);
                            if (channel.IsDigital)
                            {
                                channel.Digital.ChannelWidth = (uint)bandwidth;
                            }
                            else if (channel.IsOther)
                            {
                                channel.Other.ChannelWidth = (uint)bandwidth;
                            }
                            cell.Value = (bandwidth / MHZ_U).ToString(MHZ_F);
                        }
                        break;
                    case ColumnIndexes.Audio1Frequency:
                        double f1;
                        // Audio frequencies belong to analog channels only; for the other families
                        // the typed text is ignored.
                        if (channel.IsAnalog && double.TryParse(cell.Value.ToString(), out f1))
                        {
                            double f11 = Math.Round(f1 * MHZ_U);
                            channel.Analog.Audio1Frequency = (uint)f11;
                            cell.Value = (f11 / MHZ_U).ToString(MHZ_F);
                            
                        }
                        break;
                    case ColumnIndexes.Audio2Frequency:
                        double f2;
                        if (channel.IsAnalog && double.TryParse(cell.Value.ToString(), out f2))
                        {
                            double f22 = Math.Round(f2 * MHZ_U);
                            channel.Analog.Audio2Frequency = (uint)f22;
                            cell.Value = (f22 / MHZ_U).ToString(MHZ_F);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error on updating channel.\n" + ex.Message);
            }
        }

        /// <summary>
        /// Chooses the family from the modulation number, writes the type and that family's own
        /// modulation code, then restores the frequency, and for digital and other channels the
        /// width, and the symbol rate when it was not 0.
        /// </summary>
        public void ChangeModulation(ChannelBlock channel, ushort modulation)
        {
            // A change to another family carries the frequency, width and symbol rate over into
            // that family's block, which otherwise holds its own defaults (an analog width follows
            // from its edges and stays).
            uint frequency = channel.Frequency, width = channel.BandWith;
            // Analog channels have no symbol rate, so a change from analog carries over 0, which
            // the checks below skip.
            uint symbolRate = channel.IsDigital ? channel.Digital.SymbolRate : channel.IsOther ? channel.Other.SymbolRate : 0;
            if (IsAnalog(channel, modulation))
            {
                channel.ChannelHeader.ChannelType = 6;
				// Turns the ModulationType value back into the analog block's code counting from
				// 1, for example 201 to 2; 0 stays 0.
				channel.Analog.Modulation = (ushort)(modulation == 0 ? 0 : modulation - 200 + 1);
            }
            else
            {
                if (IsDigital(channel, modulation))
                {
                    channel.ChannelHeader.ChannelType = 5;
                    channel.Digital.Modulation = modulation;
                }
                else
                {
                    channel.ChannelHeader.ChannelType = 4;
					// Same mapping from 100 up, for example 100 to 1.
					channel.Other.Modulation = (ushort)(modulation == 0 ? 0 : modulation - 100 + 1);
                }
            }
            // Restored after the family changes, so the channel keeps the frequency it showed
            // before.
            channel.Frequency = frequency;
            if (channel.IsDigital)
            {
                channel.Digital.ChannelWidth = width;
                if (symbolRate != 0) channel.Digital.SymbolRate = symbolRate;
            }
            else if (channel.IsOther)
            {
                channel.Other.ChannelWidth = width;
                if (symbolRate != 0) channel.Other.SymbolRate = symbolRate;
            }
        }

        /// <summary>
        /// The grid's SelectAll runs with the flag set, so its many row changes are not sent one by
        /// one; the resulting selection is sent once afterwards.
        /// </summary>
        public void SelectAll()
        {
            _IsProgramEditing = true;
            if (ChannelPlanList != null)
            {
                ChannelPlanList.SelectAll();
            }
            _IsProgramEditing = false;
            if (ChannelPlanList.SelectedRows.Count != 0)
            {
                DataGridViewRow row = ChannelPlanList.SelectedRows[0];
                ChannelInfo info = row.Tag as ChannelInfo;
                if (info != null)
                {
                    ChannelSelectionChanged(this, SelectChannelInfos);
                }
            }
        }
        //取消选中效果
        private void UnSelectAll()
        {
            // Clears selection cell by cell; with full-row selection this also unselects the rows.
            foreach (DataGridViewCell cell in ChannelPlanList.SelectedCells)
            {
                cell.Selected = false;
            }
        }

        /// <summary>
        /// Makes the row the only selection and scrolls only when it is not already visible.
        /// </summary>
        private void DisplayChannel(int index)
        {
            UnSelectAll();
            ChannelPlanList.Rows[index].Selected = true;
            if (!ChannelPlanList.Rows[index].Displayed)
            {
                ChannelPlanList.FirstDisplayedScrollingRowIndex = index;
            }
        }

        public void InsertChannel()
        {
            // Caps the table at 65535 channels.
            if (_channelTable.channels.Count >= 65535)
            {
                MessageBox.Show(Resources.TooManyChannels, Resources.MidaNor);
                return;
            }
            EditChannelDialog frmNew = new EditChannelDialog(this);               // get new channel form
            DialogResult result = frmNew.ShowDialog();
            if (result == DialogResult.OK)
            {
                ChannelBlock newChannel = frmNew.CreatedChannel;
                // The row is added under the flag, so the grid's changes while it is filled are
                // ignored; the selection made in DisplayChannel afterwards is sent to the detail
                // panel.
                _IsProgramEditing = true;
                int index = RowCount;
                ChannelPlanList_InsertChannel(newChannel, index);
                _IsProgramEditing = false;
                
                DisplayChannel(index);
                // The channel is added to the table only after the dialog returns OK, so a
                // cancelled dialog changes nothing.
                _channelTable.channels.Add(newChannel);
                _channelTable.ChannelsCount++;
                Document.Modified = true;
            }
        }

        public void EditChannel()
        {
            // Nothing happens without a ChannelInfo in the selection; the dialog edits all the
            // selected channels together.
            List<ChannelInfo> infos = SelectChannelInfos;
            if (infos.Count == 0)
            {
                return;
            }
            EditChannelDialog paramForm = new EditChannelDialog(this, infos);
            DialogResult result = paramForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                UpdateSelectedRows();
                Document.Modified = true;
            }
        }

        /// <summary>
        /// Redraws each selected row by its stored index and then refreshes the detail panel. The
        /// panel's TableValueChanged also calls this, so edits made there show up in the grid.
        /// </summary>
        public void UpdateSelectedRows()
        {
            foreach (ChannelInfo info in SelectChannelInfos)
            {
                if (info != null)
                {
                    UpdateRow(info.Channel, info.RowIndex);
                }
            }
            ChannelSelectionChanged(this, SelectChannelInfos);
        }

        /// <summary>
        /// Each row's Tag is cleared and its channel taken out of the table before the row is
        /// removed; rows without a ChannelInfo are only removed from the grid.
        /// </summary>
        public void DeleteChannel()
        {
            ChannelInfo info;
            foreach (DataGridViewRow item in ChannelPlanList.SelectedRows)
            {
                info = item.Tag as ChannelInfo;
                if (info != null)
                {
                    item.Tag = null;
                    _channelTable.channels.Remove(info.Channel);
                    _channelTable.ChannelsCount--;
                }
                ChannelPlanList.Rows.Remove(item);
            }
            // Recomputed from scratch because a deleted channel may have held the maximum; for
            // numbers 3 and 7, deleting 7 leaves 3.
            _MaxChannelID = 0;
            if (_channelTable.channels.Count == 0)
            {
                detailsContainer.Enabled = false;
            }
            else
            {
                foreach (ChannelBlock channel in _channelTable.channels)
                {
                    SetMaxChannelID(channel.ChannelNumber);
                }
            }
            Document.Modified = true;
        }

        private bool CheckCellValue(DataGridViewCell cell)
        {
            int column = cell.OwningColumn.Index;
            return true;
        }

        /// <summary>
        /// The detail panel is enabled and filled only for exactly one channel; an empty selection
        /// or a selection of several disables it.
        /// </summary>
        private void ChannelSelectionChanged(object sender, List<ChannelInfo> channelInfos)
        {
            if (channelInfos.Count == 0)
            {
                this.detailsContainer.Enabled = false;
                return;
            }
            if (channelInfos.Count == 1)
            {
                if (!detailsContainer.Enabled)
                {
                    detailsContainer.Enabled = true;
                }
                channelDetail.ChannelInfoDetail = channelInfos[0];
            }
            else
            {
                if (detailsContainer.Enabled)
                {
                    detailsContainer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Redraws the detail panel from the channel after a grid edit.
        /// </summary>
        private void ChannelTable_FieldValueChanged(object sender, ChannelInfo info)
        {
            channelDetail.UpdateChannelDetail();
        }

        /// <summary>
        /// Runs when the detail panel changes a channel, so the grid rows show the new values.
        /// </summary>
        private void OnTableValueChanged(object sender, EventArgs e)
        {
            UpdateSelectedRows();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            DeleteChannel();
        }

        private void insertButton_Click(object sender, EventArgs e)
        {
            InsertChannel();
        }

        private void editButton_Click(object sender, EventArgs e)
        {
            EditChannel();
        }
        
        private void ExportCSVButton_Click(object sender, EventArgs e)
        {
            // The suggested name is the document's file name without its extension, plus "_" and
            // the table name.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = Path.GetFileNameWithoutExtension(this.Document.Filename) + "_" + this.channelTable.TableName;
            sfd.AddExtension = true;
            sfd.Filter = "CSV|*.csv";
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // Channels follow the grid's current row order, so the file matches the sort
                // shown.
                List<ChannelInfo> infos = this.AllChannelInfos;
                VesionDataTable dataTable = new VesionDataTable(sfd.FileName, infos.Count);

                for (int i = 0; i < infos.Count; ++i)
                {
                    // Each family below sets its own FEC prefix; AnnexB is the default.
                    string FEC_TYPE = "AnnexB";
                    ChannelBlock channel = infos[i].Channel;
                    VesionRow row = new VesionRow();
                    row.isActive = channel.Test;
                    row.channelNumber = channel.ChannelNumber;
                    row.channelName = channel.ChannelName;
                    string symbolRate = "5.056941";
                    // 获取数据源
                    if (channel.IsAnalog == true)
                    {
                        row.modulation = ((ModulationType)(channel.Analog.Modulation + 200 - 1)).ToString();
                        double video = (double)channel.Analog.VideoFrequency / MHZ_U;
                        row.videoFreq = video.ToString(MHZ_F);
                        // Analog audio frequencies are written as video frequency plus the stored
                        // audio value, so 100000000 Hz and 5000000 Hz give "105.0000".
                        double audio1 = (double)(channel.Analog.VideoFrequency + channel.Analog.Audio1Frequency) / MHZ_U;
                        row.auido1Freq = audio1.ToString(MHZ_F);
                        double audio2 = (double)(channel.Analog.VideoFrequency + channel.Analog.Audio2Frequency) / MHZ_U;
                        row.audio2Freq = audio2.ToString(MHZ_F);
                        // A stored second audio value of 0 is written as N/A.
                        if (channel.Analog.Audio2Frequency == 0)
                        {
                            row.audio2Freq = "N/A";
                        }
                        FEC_TYPE = "AnnexB";
                        row.symbolRate = symbolRate;
                        row.isInvertedSpectrum = false;
                    }
                    else
                    {
                        double video = ((double)channel.GetVideoFrequency()) / MHZ_U;
                        row.videoFreq = video.ToString(MHZ_F);
                        // For non-analog channels the first audio frequency is the video frequency
                        // in MHz plus 4.5.
                        double audio1 = ((double)channel.GetVideoFrequency()) / MHZ_U + 4.5;
                        row.auido1Freq = audio1.ToString(MHZ_F);
                        row.audio2Freq = "N/A";
                        if (channel.IsDigital == true)
                        {
                            row.modulation = ((ModulationType)channel.Digital.Modulation).ToString();
                            // The digital FEC prefix takes the Annex letter from J83AnnexText; the
                            // spectrum counts as inverted only when Polarity is 2.
                            FEC_TYPE = string.Format("Annex{0}", channel.Digital.J83AnnexText);
                            row.isInvertedSpectrum = channel.Digital.Polarity == 2 ? true : false;
                            double srate = (double)channel.Digital.SymbolRate / MHZ_U;
                            row.symbolRate = srate.ToString(MHZ_S);
                        }
                        else
                        {
                            row.modulation = ((ModulationType)(channel.Other.Modulation + 100 - 1)).ToString();
                            FEC_TYPE = "AnnexB";
                            row.isInvertedSpectrum = false;
                            double srate = (double)channel.Other.SymbolRate / MHZ_U;
                            row.symbolRate = srate.ToString(MHZ_S);
                        }
                    }
                    row.isScramble = channel.IsAnalog; //该值为analog频点时为True，其他频点全为False            
                    row.centerFreq = (channel.GetCenterFrequency() / MHZ_U).ToString(MHZ_F);
                    // Width at or above 8000000 Hz gives "-8M", anything less gives "-6M", so
                    // 7999999 Hz becomes "AnnexB-6M".
                    row.FEC_Mode = string.Format("{0}-{1}M", FEC_TYPE, channel.BandWith >= 8000000 ? "8" : "6");
                    row.isTilt = false;  //系列选项，全为False
                    row.isInstChk = false;
                    row.isAdvancedDigital = false;
                    row.isExpert = false;
                    row.user = "";
                    // A row that cannot be stored shows its message and the export goes on with
                    // the next row.
                    try
                    {
                        dataTable.SetRow(row, i);
                    }
                    catch (Exception exc)
                    {
                        MessageBox.Show(exc.Message);
                    }
                }
                try
                {
                    // A failure while saving the file is shown as an error and ends the export.
                    dataTable.SaveTable();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }
    }
}
