/*
 * Shows which tests are enabled per radio channel as three grids of check-style cells: analog
 * channels, digital channels, and one combined table. Initialize builds a test column for each
 * field of the section's two groups, PreOpen loads the saved view choice and fills the rows
 * through UpdateGrid, and each edited cell writes an Enable flag into the location's ChannelTests
 * map. Every grid reads and writes that one map through keys of the form "channel,testId", so a
 * change made in either view shows up in the other after the next rebuild. OnFilterChange makes
 * cells read-only for tests the current type filter excludes, and UpdateGrid reapplies it after
 * every rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SystemEditor.Controls;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
    internal class ChannelSelect : SectionPage
    {
        #region Fields

        /// <summary>
        /// Test blocks of the current location keyed "channelNumber,testId"; shared by all three
        /// grids and filled lazily as cells are edited.
        /// </summary>
        private ChannelTests ChannelTests;
        private List<EnumItem> _Modulations;
        /// <summary>
        /// Last filter received, kept so UpdateGrid can reapply read-only states to freshly created
        /// rows.
        /// </summary>
        private TypeFilter _filter;
        /// <summary>
        /// True when the combined table is shown instead of the separate analog and digital tabs;
        /// persisted under SettingString.
        /// </summary>
        private bool isCombined;

        private ToolStrip MultiEditToolbar;
        private ToolStripButton MultiEditButton;
        private ToolStripSeparator toolStripSeparator1;
        private TabControl tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        /// <summary>
        /// Column layout is 3 text columns (channel, frequency, modulation) followed by one select
        /// column per field of group 0, so group 0 field k sits at index 3 + k.
        /// </summary>
        private ChannelSelectGrid AnalogGrid;
        private DataGridViewTextBoxColumn Channel;
        private DataGridViewTextBoxColumn Freq;
        private DataGridViewTextBoxColumn Modulatior;
        private DataGridViewTextBoxColumn AnalogChannelColumn;
        private DataGridViewTextBoxColumn AnalogFreqColumn;
        private DataGridViewTextBoxColumn AnalogModulationColumn;
        private ChannelSelectGrid DigitalGrid;
        private DataGridViewTextBoxColumn DigitalChannelColumn;
        private DataGridViewTextBoxColumn DigitalFreqColumn;
        private DataGridViewTextBoxColumn DigitalModulationColumn;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private ToolStripSeparator toolStripSeparator2;
        private TabPage tabPage3;
        /// <summary>
        /// Columns are 3 text columns, then group 1 fields 0..2, then group 0 fields from 3 on,
        /// then group 1 fields from 3 on; analog and digital tests share indexes 3..5.
        /// </summary>
        private ChannelSelectGrid CombinedGrid;
        private DataGridViewTextBoxColumn CombinedChannel;
        private DataGridViewTextBoxColumn CombinedFre;
        private DataGridViewTextBoxColumn CombinedMod;
        private ToolStripDropDownButton View;
        private ToolStripMenuItem separatedChannelTableItem;
        private ToolStripMenuItem combinedChannelTableItem;
        private string SettingString = "IsCombined";

        #endregion


        #region Constructors

        public ChannelSelect()
        {
            // Must run before MergeToolItems, since MultiEditToolbar is created here.
            InitializeComponent();
            MergeToolItems(MultiEditToolbar);
        }

        #endregion


        #region Initialization

        /// <summary>
        /// Requires the section node's parent to be a LocationNode and, for any test columns to
        /// appear, exactly two groups in SectionInfo, with group 1 holding at least three fields.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            this._Modulations = GetModulationItems(this.SectionInfo);

            var n = this.SectionNode.Parent as LocationNode;
            this.ChannelTests = Document.Locations[n.LocatoinId].ChannelTests;            

            // Group 0 feeds the analog grid and group 1 the digital grid; the combined grid
            // interleaves both.
            if (this.SectionInfo.Groups.Count == 2)
            {
                Group g = SectionInfo.Groups[0];
                foreach (Field f in g)
                {
                    var c = new DataGridViewSelectColumn();
                    c.HeaderText = f.Label;
                    c.Width = 50;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    // The field Id in Tag becomes the testId half of every ChannelTests key and is
                    // later parsed as a UInt16.
                    c.Tag = f.Id;
                    this.AnalogGrid.Columns.Add(c);
                }
                Group gp = SectionInfo.Groups[1];
                foreach (Field f in gp)
                {
                    var c = new DataGridViewSelectColumn();
                    c.HeaderText = f.Label;
                    c.Width = 50;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    c.Tag = f.Id;
                    this.DigitalGrid.Columns.Add(c);
                }

                // The first three combined test columns take group 1 labels and Ids; analog rows
                // resolve those positions through AnalogGrid's tags instead.
                for (int i = 0; i < 3; i++)
                {
                    Field f = gp[i];
                    var c = new DataGridViewSelectColumn();
                    c.HeaderText = f.Label;
                    c.Width = 50;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    c.Tag = f.Id;
                    this.CombinedGrid.Columns.Add(c);
                }
                // Starting at 3 keeps each analog-only field at the same index it has in
                // AnalogGrid: group 0 field i lands at 3 + 3 + (i - 3) = 3 + i.
                for (int i = 3; i < g.Count; i++)
                {
                    Field f = g[i];
                    var c = new DataGridViewSelectColumn();
                    c.HeaderText = f.Label;
                    c.Width = 50;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    c.Tag = f.Id;
                    this.CombinedGrid.Columns.Add(c);
                }
                for (int i = 3; i < gp.Count; i++)
                {
                    Field f = gp[i];
                    var c = new DataGridViewSelectColumn();
                    c.HeaderText = f.Label;
                    c.Width = 50;
                    c.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    c.Tag = f.Id;
                    this.CombinedGrid.Columns.Add(c);
                }
            }
        }

        /// <summary>
        /// Turns the "Modulations" property values into label/number pairs; a Tag that does not
        /// parse as an int becomes 0.
        /// </summary>
        private List<EnumItem> GetModulationItems(Section sectionInfo)
        {
            var list = new List<EnumItem>();
            foreach (PropertyItem item in sectionInfo.Properties["Modulations"].Values)
            {
                EnumItem enumItem = new EnumItem();
                enumItem.Text = item.Label;
                int value;
                if (!int.TryParse(item.Tag, out value))
                    value = 0;
                enumItem.Value = value;

                list.Add(enumItem);
            }

            return list;
        }

        /// <summary>
        /// Linear search returning the first matching label, or an empty string when the modulation
        /// number is unknown.
        /// </summary>
        public string GetModulationText(int value)
        {
            foreach (EnumItem item in _Modulations)
            {
                if (item.Value == value)
                    return item.Text;
            }

            return string.Empty;
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Resets per-cell states in the combined grid first, then either reopens every analog and
        /// digital column (null filter) or locks each column whose field fails CheckFilter and
        /// copies that lock into the combined grid's matching cells.
        /// </summary>
        public override void OnFilterChange(object sender, TypeFilter filter)
        {
            this._filter = filter;
            SetetingCombinedCellsStatus();
            if (filter == null)
            {
                foreach (DataGridViewColumn col in this.AnalogGrid.Columns)
                {
                    col.ReadOnly = false;
                    col.HeaderCell.ToolTipText = null;
                    this.AnalogGrid.InvalidateColumn(col.Index);
                }

                foreach (DataGridViewColumn col in this.DigitalGrid.Columns)
                {
                    col.ReadOnly = false;
                    col.HeaderCell.ToolTipText = null;
                    this.DigitalGrid.InvalidateColumn(col.Index);
                }
            }
            else
            {
                #region Analog
                
                // Number of analog-only columns, used to shift digital columns past them in the
                // combined grid; e.g. 5 group 0 fields give 8 analog columns and angapCount 2.
                var angapCount = this.AnalogGrid.ColumnCount - 6;
                var g = SectionInfo.Groups[0];
                foreach (Field item in g)
                {
                    var enable = this.CheckFilter(item.Tag, filter);
                    foreach (DataGridViewColumn col in this.AnalogGrid.Columns)
                    {
                        var tag = col.Tag as string;
                        if (tag != null && tag == item.Id)
                        {
                            col.ReadOnly = !enable;
                            col.HeaderCell.ToolTipText = enable ? null : Resources.FilterIgnoreInfo;
                            this.AnalogGrid.InvalidateColumn(col.Index);

                            // num counts rows that are analog or digital; UpdateGrid adds only
                            // such rows, so it moves in step with j.
                            var num = 0;
                            for (int j = 0; j < this.CombinedGrid.RowCount; j++)
                            {
                                var ch = this.CombinedGrid.Rows[j].Tag as string;
                                var channel = this.Document.Channels.GetChannel(ch);
                                if (channel.IsAnalog)
                                {
                                    // Analog columns map to the same index in the combined grid,
                                    // but only analog rows receive the lock.
                                    this.CombinedGrid[col.Index, num].ReadOnly = col.ReadOnly;
                                    num++;
                                }
                                else if (channel.IsDigital)
                                {                                    
                                    num++;
                                }
                            }

                            break;
                        }
                    }
                }
                
                #endregion

                #region Digital

                var gp = SectionInfo.Groups[1];
                foreach (Field item in gp)
                {
                    var enable = this.CheckFilter(item.Tag, filter);
                    foreach (DataGridViewColumn col in this.DigitalGrid.Columns)
                    {
                        var tag = col.Tag as string;
                        if (tag != null && tag == item.Id)
                        {
                            col.ReadOnly = !enable;
                            col.HeaderCell.ToolTipText = enable ? null : Resources.FilterIgnoreInfo;
                            this.DigitalGrid.InvalidateColumn(col.Index);

                            var num = 0;
                            for (int j = 0; j < this.CombinedGrid.RowCount; j++)
                            {
                                var ch = this.CombinedGrid.Rows[j].Tag as string;
                                var channel = this.Document.Channels.GetChannel(ch);
                                if (channel.IsDigital)
                                {
                                    // Digital columns 3..5 share indexes with the combined grid;
                                    // later ones move right by angapCount, e.g. digital index 6
                                    // with angapCount 2 becomes combined index 8.
                                    if (col.Index < 6)
                                    {
                                        this.CombinedGrid[col.Index, num].ReadOnly = col.ReadOnly;
                                    }
                                    else
                                    {
                                        this.CombinedGrid[col.Index + angapCount, num].ReadOnly = col.ReadOnly;
                                    }

                                    num++;
                                }
                                else if (channel.IsAnalog)
                                {

                                    num++;
                                }
                            }

                            break;
                        }
                    }
                }

                #endregion
            }

            // Combined columns get no header tooltip because read-only state there varies per row;
            // each column is repainted to show the new cell states.
            foreach (DataGridViewColumn col in this.CombinedGrid.Columns)
            {
                col.HeaderCell.ToolTipText = null;
                this.CombinedGrid.InvalidateColumn(col.Index);
            }
        }

        /// <summary>
        /// Sets the base editability of combined-grid test cells from each row's channel kind,
        /// before any filter lock is applied on top.
        /// </summary>
        private void SetetingCombinedCellsStatus()
        {
            for (int r = 0; r < this.CombinedGrid.RowCount; r++)
            {
                var tag = this.CombinedGrid.Rows[r].Tag as string;
                var channel = this.Document.Channels.GetChannel(tag);

                if (channel.IsDigital)
                {
                    for (int i = 3; i < this.CombinedGrid.ColumnCount; i++)
                    {
                        // Indexes 6 up to AnalogGrid.ColumnCount - 1 are analog-only tests; with 8
                        // analog and 9 combined columns, digital rows lock 6 and 7 and keep 3..5
                        // and 8 editable.
                        if (6 <= i && i < this.AnalogGrid.ColumnCount)
                        {
                            this.CombinedGrid[i, r].ReadOnly = true;
                        }
                        else
                        {
                            this.CombinedGrid[i, r].ReadOnly = false;
                        }
                    }
                }
                else if (channel.IsAnalog)
                {
                    for (int i = 3; i < this.CombinedGrid.ColumnCount; i++)
                    {
                        // Analog rows may edit every index that exists in AnalogGrid and are
                        // locked out of the trailing digital-only columns.
                        if (i < this.AnalogGrid.ColumnCount)
                        {
                            this.CombinedGrid[i, r].ReadOnly = false;
                        }
                        else
                        {
                            this.CombinedGrid[i, r].ReadOnly = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits as soon as the cell turns dirty, so CellValueChanged fires at once and the flag
        /// reaches ChannelTests without the cell having to lose focus.
        /// </summary>
        private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var grid = sender as ChannelSelectGrid;
            grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void Grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            var grid = sender as ChannelSelectGrid;
            // Header-row notifications carry RowIndex -1 and have no channel to update.
            if (e.RowIndex < 0)
                return;

            DataGridViewColumn col = grid.Columns[e.ColumnIndex];
            if (col is DataGridViewSelectColumn)
            {
                var row = grid.Rows[e.RowIndex];
                var channel = row.Tag as string;
                var test = col.Tag as string;
                // In the combined grid, indexes 3..5 carry group 1 Ids; for an analog row the test
                // Id is taken from the AnalogGrid column at the same index, e.g. index 4 gives
                // group 0 field 1.
                if (ReferenceEquals(grid, this.CombinedGrid) && this.Document.Channels.GetChannel(channel).IsAnalog && e.ColumnIndex < this.AnalogGrid.Columns.Count)
                {
                    test = this.AnalogGrid.Columns[e.ColumnIndex].Tag as string;
                }

                string key = string.Format("{0},{1}", channel, test);
                // The test block is created the first time a cell for this channel and test is
                // changed; the test Id must parse as a UInt16 or Convert throws.
                if (!ChannelTests.ContainsKey(key))
                {
                    var t = new ChannelTestBlock(this.Document);
                    t.Channel = channel;
                    t.TestType = Convert.ToUInt16(test);
                    ChannelTests.Add(key, t);
                }

                string value = row.Cells[e.ColumnIndex].Value.ToString();
                // Cell values are the strings "True" and "False"; only an exact "True" enables the
                // test.
                ChannelTests[key].Enable = (value == bool.TrueString) ? (Byte)1 : (Byte)0;
            }
        }

        /// <summary>
        /// Rebuilds all three grids from Document.Channels and ChannelTests, keeping each grid's
        /// sort column and direction and reapplying the stored filter afterwards.
        /// </summary>
        private void UpdateGrid()
        {
            DataGridViewColumn sortAnalogCol = this.AnalogGrid.SortedColumn;
            ListSortDirection direction1 = GetListSortDirection(this.AnalogGrid.SortOrder);

            DataGridViewColumn sortDigitalCol = this.DigitalGrid.SortedColumn;
            ListSortDirection direction2 = GetListSortDirection(this.DigitalGrid.SortOrder);

            DataGridViewColumn sortCombinedCol = this.CombinedGrid.SortedColumn;
            ListSortDirection direction3 = GetListSortDirection(this.CombinedGrid.SortOrder);

            this.AnalogGrid.Rows.Clear();
            this.DigitalGrid.Rows.Clear();
            this.CombinedGrid.Rows.Clear();

            foreach (Channel item in this.Document.Channels)
            {
                var ar = new DataGridViewRow();
                var dr = new DataGridViewRow();
                // Offset from a digital grid index to its combined-grid index for columns from 6
                // on; stays 0 for analog channels, whose indexes match.
                var diff = 0;
                ChannelSelectGrid g = null;
                if (item.IsAnalog)
                {
                    g = this.AnalogGrid;
                }
                else if (item.IsDigital)
                {
                    g = this.DigitalGrid;
                    diff = this.AnalogGrid.ColumnCount - 6;
                }
                else
                {
                    // Channels that are neither analog nor digital appear in no grid.
                    continue;
                }

                ar.CreateCells(g);

                ar.Tag = item.Number;
                ar.Cells[0].Value = item.Number;
                // Frequency is shown in MHz with four decimals, e.g. 471250000 becomes "471.2500".
                ar.Cells[1].Value = string.Format("{0:f4}", (Convert.ToUInt32(item.Frequency) / 1e6));
                ar.Cells[2].Value = GetModulationText(item.Modulation);

                dr.CreateCells(this.CombinedGrid);
                dr.Tag = item.Number;
                dr.Cells[0].Value = item.Number;
                dr.Cells[1].Value = string.Format("{0:f4}", (Convert.ToUInt32(item.Frequency) / 1e6));
                dr.Cells[2].Value = GetModulationText(item.Modulation);
                // Every combined test cell starts as "False" so cells that do not apply to this
                // channel kind still hold a value.
                for (int i = 3; i < this.CombinedGrid.ColumnCount; i++)
                {
                    dr.Cells[i].Value = bool.FalseString;
                }

                for (int i = 3; i < g.ColumnCount; i++)
                {
                    var cell = ar.Cells[i] as DataGridViewSelectCell;
                    DataGridViewSelectCell dcell = null;
                    if (i < 6)
                    {
                        dcell = dr.Cells[i] as DataGridViewSelectCell;
                    }
                    else
                    {
                        // e.g. with 8 analog columns diff is 2, so digital index 6 fills combined
                        // index 8.
                        dcell = dr.Cells[diff + i] as DataGridViewSelectCell;
                    }
                    var column = g.Columns[i].Tag as string;
                    var tag = string.Format("{0},{1}", item.Number, column);
                    if (this.ChannelTests.ContainsKey(tag))
                    {
                        // Both the separate-grid cell and its combined twin get the same stored
                        // state, so either view opens consistent with ChannelTests.
                        dcell.Value = cell.Value = (ChannelTests[tag].Enable == 1) ? bool.TrueString : bool.FalseString;
                    }
                    else
                    {
                        dcell.Value = cell.Value = bool.FalseString;
                    }
                }

                g.Rows.Add(ar);
                this.CombinedGrid.Rows.Add(dr);
            }

            if (sortAnalogCol != null)
                this.AnalogGrid.Sort(sortAnalogCol, direction1);
            if (sortDigitalCol != null)
                this.DigitalGrid.Sort(sortDigitalCol, direction2);
            if (sortCombinedCol != null)
                this.CombinedGrid.Sort(sortCombinedCol, direction3);

            // New rows have fresh cells, so the read-only states from the filter have to be set
            // again.
            OnFilterChange(null, this._filter);
        }

        /// <summary>
        /// Maps the grid's sort glyph to a direction; None falls back to Ascending and only matters
        /// when a sorted column exists.
        /// </summary>
        private ListSortDirection GetListSortDirection(SortOrder sort)
        {
            if (sort == SortOrder.Descending)
                return ListSortDirection.Descending;

            else
                return ListSortDirection.Ascending;
        }

        /// <summary>
        /// An empty handler keeps DataGridView from showing its default error dialog for cell data
        /// errors.
        /// </summary>
        private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        public override void PreOpen()
        {
            // A missing or non-"True" setting means the separate analog and digital tabs are
            // shown.
            isCombined = (Extension.Framework as ISettings).GetSetting(SettingString) == bool.TrueString;
            this.combinedChannelTableItem.Checked = isCombined;
            this.separatedChannelTableItem.Checked = !isCombined;

            RefreshTabs();
            UpdateGrid();
            
            // With no earlier sort, the combined table is sorted by channel number, which
            // Grid_SortCompare compares numerically.
            if (this.CombinedGrid.SortedColumn == null)
            {
                DataGridViewColumn col = this.CombinedGrid.Columns[0];
                this.CombinedGrid.Sort(col, ListSortDirection.Ascending);
            }

            base.PreOpen();
        }

        /// <summary>
        /// Keeps MultiEdit the same on all three grids, so switching views does not change editing
        /// behavior.
        /// </summary>
        private void MultiEditButton_CheckedChanged(object sender, EventArgs e)
        {
            this.AnalogGrid.MultiEdit = this.MultiEditButton.Checked;
            this.DigitalGrid.MultiEdit = this.MultiEditButton.Checked;
            this.CombinedGrid.MultiEdit = this.MultiEditButton.Checked;
        }

        /// <summary>
        /// Supplies the order for every sort in the three grids, chosen by the column's header
        /// text.
        /// </summary>
        private void Grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            ChannelSelectGrid channelGrid = sender as ChannelSelectGrid;
            if (e.Column.HeaderText == "Frequency")
            {
                double freq1 = 0, freq2 = 0;
                // A value that does not parse sorts as 0.
                double.TryParse(e.CellValue1.ToString(), out freq1);
                double.TryParse(e.CellValue2.ToString(), out freq2);
                if (freq1 < freq2)
                {
                    e.SortResult = -1;
                }
                else if (freq1 > freq2)
                {
                    e.SortResult = 1;
                }
                else
                {
                    e.SortResult = 0;
                }
            }
            else if (e.Column.HeaderText == "Channel")
            {
                int num1 = 0, num2 = 0;
                // Numbers compare numerically, so "9" comes before "10"; if either value is not a
                // number both are compared as strings.
                if (int.TryParse(e.CellValue1.ToString(), out num1) && int.TryParse(e.CellValue2.ToString(), out num2))
                {
                    if (num1 < num2)
                    {
                        e.SortResult = -1;
                    }
                    else if (num1 > num2)
                    {
                        e.SortResult = 1;
                    }
                    else
                    {
                        e.SortResult = 0;
                    }
                }
                else
                {
                    e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());
                }
            }
            else
            {
                // Test and modulation columns compare as text, and ties fall back to channel
                // number so rows with equal values keep a numeric channel order.
                e.SortResult = string.Compare(e.CellValue1.ToString(), e.CellValue2.ToString());

                if (e.SortResult == 0)
                {
                    int v1 = 0, v2 = 0;
                    if (channelGrid != null)
                    {
                        // Columns[0] is the channel column by collection index, even if the user
                        // has reordered the columns on screen.
                        int.TryParse(channelGrid.Rows[e.RowIndex1].Cells[channelGrid.Columns[0].Name].Value.ToString(), out v1);
                        int.TryParse(channelGrid.Rows[e.RowIndex2].Cells[channelGrid.Columns[0].Name].Value.ToString(), out v2);
                    }
                    if (v1 < v2)
                    {
                        e.SortResult = -1;
                    }
                    else if (v1 > v2)
                    {
                        e.SortResult = 1;
                    }
                    else
                    {
                        e.SortResult = 0;
                    }
                }
            }
            // Without Handled the grid would ignore SortResult and use its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Swaps the tab pages in and out of the tab control; they stay alive in their fields, so
        /// they can be re-added later.
        /// </summary>
        private void RefreshTabs()
        {
            this.tabControl.Controls.Clear();
            if (isCombined)
            {
                this.tabControl.Controls.Add(this.tabPage3);
            }
            else
            {
                this.tabControl.Controls.Add(this.tabPage1);
                this.tabControl.Controls.Add(this.tabPage2);
            }
            this.tabControl.Refresh();
        }

        private void View_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem view = sender as ToolStripMenuItem;
            // Picking the view that is already active does nothing.
            if (view.Checked)
                return;

            foreach (ToolStripItem item in this.View.DropDownItems)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null)
                {
                    menu.Checked = ReferenceEquals(menu, view);
                }
            }
            // Stored as "True"/"False", the exact form PreOpen compares against.
            isCombined = ReferenceEquals(view, this.combinedChannelTableItem);
            (Extension.Framework as ISettings).SetSetting(SettingString, isCombined.ToString());
            // Rebuilding before showing the tabs brings edits made in the other view into the grid
            // about to appear.
            UpdateGrid();
            RefreshTabs();
        }

        #endregion

        /// <summary>
        /// Layout of the toolbar, tabs and grids; all three grids share the same four handlers and
        /// both View menu items share View_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.MultiEditToolbar = new System.Windows.Forms.ToolStrip();
            this.MultiEditButton = new System.Windows.Forms.ToolStripButton();
            this.View = new System.Windows.Forms.ToolStripDropDownButton();
            this.separatedChannelTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combinedChannelTableItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.AnalogGrid = new ChannelSelectGrid();
            this.Channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Freq = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Modulatior = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.DigitalGrid = new ChannelSelectGrid();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.CombinedGrid = new ChannelSelectGrid();
            this.CombinedChannel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CombinedFre = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CombinedMod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Workspace.SuspendLayout();
            this.MultiEditToolbar.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AnalogGrid)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DigitalGrid)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CombinedGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // Workspace
            // 
            this.Workspace.Controls.Add(this.tabControl);
            // 
            // MultiEditToolbar
            // 
            this.MultiEditToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.View,
            this.toolStripSeparator1,
            this.MultiEditButton,
            this.toolStripSeparator2});
            this.MultiEditToolbar.Location = new System.Drawing.Point(0, 46);
            this.MultiEditToolbar.Name = "MultiEditToolbar";
            this.MultiEditToolbar.Size = new System.Drawing.Size(351, 26);
            this.MultiEditToolbar.TabIndex = 9;
            this.MultiEditToolbar.Text = "toolStrip1";
            // 
            // MultiEditButton
            // 
            this.MultiEditButton.CheckOnClick = true;
            this.MultiEditButton.Font = new System.Drawing.Font("Tahoma", 9F);
            this.MultiEditButton.Image = global::SystemEditor.SystemFile.Properties.Resources.Edit_Table;
            this.MultiEditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MultiEditButton.Name = "MultiEditButton";
            this.MultiEditButton.Size = new System.Drawing.Size(78, 23);
            this.MultiEditButton.Text = "MultiEdit";
            this.MultiEditButton.CheckedChanged += new System.EventHandler(this.MultiEditButton_CheckedChanged);
            // 
            // View
            // 
            this.View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.separatedChannelTableItem,
            this.combinedChannelTableItem});
            this.View.Image = global::SystemEditor.SystemFile.Properties.Resources.Table;
            this.View.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(67, 23);
            this.View.Text = "View";
            // 
            // separatedChannelTableItem
            // 
            this.separatedChannelTableItem.Checked = true;
            this.separatedChannelTableItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.separatedChannelTableItem.Name = "separatedChannelTableItem";
            this.separatedChannelTableItem.Size = new System.Drawing.Size(227, 24);
            this.separatedChannelTableItem.Text = "Separated ChannelTable";
            this.separatedChannelTableItem.Click += new System.EventHandler(this.View_Click);
            // 
            // combinedChannelTableItem
            // 
            this.combinedChannelTableItem.Name = "combinedChannelTableItem";
            this.combinedChannelTableItem.Size = new System.Drawing.Size(227, 24);
            this.combinedChannelTableItem.Text = "Combined ChannelTable";
            this.combinedChannelTableItem.Click += new System.EventHandler(this.View_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 26);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Controls.Add(this.tabPage3);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(351, 242);
            this.tabControl.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.AnalogGrid);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(343, 216);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Analog Channel";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // AnalogGrid
            // 
            this.AnalogGrid.AllowUserToAddRows = false;
            this.AnalogGrid.AllowUserToDeleteRows = false;
            this.AnalogGrid.AllowUserToOrderColumns = true;
            this.AnalogGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.AnalogGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.AnalogGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.AnalogGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.AnalogGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.AnalogGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.AnalogGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Channel,
            this.Freq,
            this.Modulatior});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.AnalogGrid.DefaultCellStyle = dataGridViewCellStyle3;
            this.AnalogGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AnalogGrid.Location = new System.Drawing.Point(3, 3);
            this.AnalogGrid.MultiEdit = false;
            this.AnalogGrid.Name = "AnalogGrid";
            this.AnalogGrid.RowHeadersVisible = false;
            this.AnalogGrid.RowTemplate.Height = 23;
            this.AnalogGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AnalogGrid.Size = new System.Drawing.Size(337, 210);
            this.AnalogGrid.TabIndex = 4;
            this.AnalogGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            this.AnalogGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            this.AnalogGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.Grid_CurrentCellDirtyStateChanged);
            this.AnalogGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Grid_DataError);
            // 
            // Channel
            // 
            this.Channel.Frozen = true;
            this.Channel.HeaderText = "Channel";
            this.Channel.Name = "Channel";
            this.Channel.ReadOnly = true;
            this.Channel.Width = 50;
            // 
            // Freq
            // 
            this.Freq.Frozen = true;
            this.Freq.HeaderText = "Frequency";
            this.Freq.Name = "Freq";
            this.Freq.ReadOnly = true;
            this.Freq.Width = 65;
            // 
            // Modulatior
            // 
            this.Modulatior.Frozen = true;
            this.Modulatior.HeaderText = "Modulatior";
            this.Modulatior.Name = "Modulatior";
            this.Modulatior.ReadOnly = true;
            this.Modulatior.Width = 65;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.DigitalGrid);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(343, 216);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Digital Channel";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // DigitalGrid
            // 
            this.DigitalGrid.AllowUserToAddRows = false;
            this.DigitalGrid.AllowUserToDeleteRows = false;
            this.DigitalGrid.AllowUserToOrderColumns = true;
            this.DigitalGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.DigitalGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.DigitalGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DigitalGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.DigitalGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.DigitalGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DigitalGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DigitalGrid.DefaultCellStyle = dataGridViewCellStyle6;
            this.DigitalGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DigitalGrid.Location = new System.Drawing.Point(3, 3);
            this.DigitalGrid.MultiEdit = false;
            this.DigitalGrid.Name = "DigitalGrid";
            this.DigitalGrid.RowHeadersVisible = false;
            this.DigitalGrid.RowTemplate.Height = 23;
            this.DigitalGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DigitalGrid.Size = new System.Drawing.Size(337, 210);
            this.DigitalGrid.TabIndex = 4;
            this.DigitalGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            this.DigitalGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            this.DigitalGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.Grid_CurrentCellDirtyStateChanged);
            this.DigitalGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Grid_DataError);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Channel";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 50;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.HeaderText = "Frequency";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 65;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.Frozen = true;
            this.dataGridViewTextBoxColumn3.HeaderText = "Modulation";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 65;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.CombinedGrid);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(343, 216);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Combined Table";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // CombinedGrid
            // 
            this.CombinedGrid.AllowUserToAddRows = false;
            this.CombinedGrid.AllowUserToDeleteRows = false;
            this.CombinedGrid.AllowUserToOrderColumns = true;
            this.CombinedGrid.AllowUserToResizeRows = false;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.LightSteelBlue;
            this.CombinedGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle7;
            this.CombinedGrid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.CombinedGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CombinedGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.CombinedGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CombinedGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CombinedChannel,
            this.CombinedFre,
            this.CombinedMod});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.LightSkyBlue;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Tahoma", 8F);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.CombinedGrid.DefaultCellStyle = dataGridViewCellStyle9;
            this.CombinedGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CombinedGrid.Location = new System.Drawing.Point(3, 3);
            this.CombinedGrid.MultiEdit = false;
            this.CombinedGrid.Name = "CombinedGrid";
            this.CombinedGrid.RowHeadersVisible = false;
            this.CombinedGrid.RowTemplate.Height = 23;
            this.CombinedGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.CombinedGrid.Size = new System.Drawing.Size(337, 210);
            this.CombinedGrid.TabIndex = 5;
            this.CombinedGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellValueChanged);
            this.CombinedGrid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.Grid_SortCompare);
            this.CombinedGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.Grid_CurrentCellDirtyStateChanged);
            this.CombinedGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Grid_DataError);
            // 
            // CombinedChannel
            // 
            this.CombinedChannel.Frozen = true;
            this.CombinedChannel.HeaderText = "Channel";
            this.CombinedChannel.Name = "CombinedChannel";
            this.CombinedChannel.ReadOnly = true;
            this.CombinedChannel.Width = 50;
            // 
            // CombinedFre
            // 
            this.CombinedFre.Frozen = true;
            this.CombinedFre.HeaderText = "Frequency";
            this.CombinedFre.Name = "CombinedFre";
            this.CombinedFre.ReadOnly = true;
            this.CombinedFre.Width = 65;
            // 
            // CombinedMod
            // 
            this.CombinedMod.Frozen = true;
            this.CombinedMod.HeaderText = "Modulation";
            this.CombinedMod.Name = "CombinedMod";
            this.CombinedMod.ReadOnly = true;
            this.CombinedMod.Width = 65;
            // 
            // ChannelSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.MultiEditToolbar);
            this.Name = "ChannelSelect";
            this.Controls.SetChildIndex(this.Workspace, 0);
            this.Controls.SetChildIndex(this.MultiEditToolbar, 0);
            this.Workspace.ResumeLayout(false);
            this.MultiEditToolbar.ResumeLayout(false);
            this.MultiEditToolbar.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AnalogGrid)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DigitalGrid)).EndInit();
            this.tabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CombinedGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
