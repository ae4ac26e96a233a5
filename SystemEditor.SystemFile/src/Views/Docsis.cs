/*
 * Shows a grid of DOCSIS groups and lets the user bind digital channels to them, keeping the
 * document's pilot channel blocks and each channel's Docsis number in step. Each group is one head
 * row plus three hidden bonded rows in the grid, and five pilot blocks in DocsisChannels: slot 0
 * for an unbonded channel, slots 1 to 4 for the head and bonded channels. Initialize builds the
 * rows and reads the modulation names, then PreOpen rebuilds the grid from the channels and pilot
 * blocks. Toolbar buttons, cell edits and check box clicks all end in EditDocsis or
 * ChangeDocsisType, which write straight into the shared pilot blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SystemEditor.Controls;
using SystemEditor.SystemFile.GUI_Views.Pages.Components;

namespace SystemEditor.SystemFile.Views
{
    public class Docsis : SectionPage
    {
        /// <summary>
        /// Number of bonded rows that follow each head row; a group takes this plus one rows in the
        /// grid, while its pilot blocks take five slots.
        /// </summary>
        public const int DOCSIS_EXTRA_CNANNEL_COUNT = 3;
        /// <summary>
        /// Id of the field in the DFCH section whose constraint values give the modulation names
        /// shown in column 5.
        /// </summary>
        private const string MODULATION_TAG = "DC03";

        private DataGridViewEx _DataGridView;
        private DataGridViewHeadColumn _ColumnIs3;
        private DataGridViewTextBoxColumn _ColumnId;
        private DataGridViewTextBoxColumn _ColumnNumber;
        private DataGridViewTextBoxColumn _ColumnName;
        private DataGridViewTextBoxColumn _ColumnCenterFreq;
        private DataGridViewTextBoxColumn _ColumnModulation;
        /// <summary>
        /// The same six columns in grid order; the cell indexes 0 to 5 used elsewhere in this class
        /// follow this order.
        /// </summary>
        private DataGridViewColumn[] _Columns;

        private ToolStrip _CustomToolStrip;

        /// <summary>
        /// Digital channels of the document, refilled by each PreOpen; EditDocsis picks the
        /// selectable channels from it.
        /// </summary>
        private ChannelList _DigitalList;
        /// <summary>
        /// Channel that owns the head of each group, indexed by group number; its ten entries match
        /// the group numbers 0 to 9 that PreOpen accepts.
        /// </summary>
        private Channel[] _Docsises;
        /// <summary>
        /// Modulation values and names; stays null if no DFCH section holds the modulation field.
        /// </summary>
        private List<EnumItem> _DigitalItems;
        /// <summary>
        /// Pilot blocks of the document, five per group, indexed as group times five plus slot.
        /// </summary>
        private DocsisChannels _DocsisChannels;

        public Docsis()
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            _DigitalList = new ChannelList();
            _Docsises = new Channel[10];
            _DocsisChannels = Document.DocsisChannels;

            // Takes the modulation list from the first DFCH section under a CHPL category; a DFCH
            // section without the field ends the search in that category without setting the list.
            foreach (Section category in Document.Configuration.Sections)
            {
                if (category.Id != "CHPL")
                {
                    continue;
                }

                foreach (Section section in category.Sections)
                {
                    if (section.Id != "DFCH")
                    {
                        continue;
                    }

                    Field field = section.FindField(MODULATION_TAG);
                    if (field == null)
                    {
                        break;
                    }

                    _DigitalItems = field.Constraint.Values;
                    break;
                }
            }

            InitializeDataGridView();
            InitializeToolStrip();
        }

        private void InitializeToolStrip()
        {
            ToolStripButton selectButton = new ToolStripButton();
            selectButton.Image = Properties.Resources.Edit_Table;
            selectButton.ImageTransparentColor = Color.Transparent;
            selectButton.Text = Properties.Resources.Select;
            selectButton.Click += SetButton_Click;

            ToolStripButton resetButton = new ToolStripButton();
            resetButton.Image = Properties.Resources.Reset_Table;
            resetButton.ImageTransparentColor = Color.Transparent;
            resetButton.Text = Properties.Resources.Reset;
            resetButton.Click += ResetButton_Click;

            _CustomToolStrip = new ToolStrip();
            _CustomToolStrip.Items.AddRange(new ToolStripItem[]
            {
                selectButton,
                resetButton,
                new ToolStripSeparator()
            });

            // Select opens the channel dialog for the current row and Reset clears that row; both
            // go through SetDocsisData.
            MergeToolItems(_CustomToolStrip);
        }

        private void SetButton_Click(object sender, EventArgs e)
        {
            SetDocsisData(false);
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            SetDocsisData(true);
        }

        private void SetDocsisData(bool reset)
        {
            DataGridViewRow row = _DataGridView.CurrentRow;

            if (row == null)
            {
                return;
            }

            // Finds the row's position by walking the rows, since EditDocsis works on a row index.
            int index = 0;

            foreach (DataGridViewRow dgRow in _DataGridView.Rows)
            {
                if (dgRow == row)
                {
                    EditDocsis(index, reset);
                    break;
                }

                index++;
            }
        }

        public override void PreOpen()
        {
            // Starts from an empty list and no group owners, so channels from an earlier open
            // don't linger.
            _DigitalList.Clear();

            int i = 0;

            for (i = 0; i < _Docsises.Length; i++)
            {
                _Docsises[i] = null;
            }

            // When HasDocsisChannel is true the pilot blocks decide which channel belongs to each
            // group; otherwise each channel's own Docsis number decides, and the pilot blocks are
            // filled from it.
            bool hasDocsisChannel = Document.HasDocsisChannel;

            foreach (Channel channel in Document.Channels)
            {
                if (channel.Type != ChannelType.Digital)
                {
                    continue;
                }

                _DigitalList.Add(channel);

                int docsis = channel.Digital.Docsis;

                // Example: a channel with Docsis 2 writes its centre frequency into slot 10, the
                // unbonded slot of group 2. A later channel with the same number loses it (set to
                // -1) and zeroes that slot's frequency.
                if (!hasDocsisChannel && docsis >= 0 && docsis < _Docsises.Length)
                {
                    int index = docsis * 5;
                    PilotChannelBlock pilotChan = _DocsisChannels[index];

                    if (_Docsises[docsis] == null)
                    {
                        _Docsises[docsis] = channel;
                        pilotChan.Frequency = channel.Digital.CenterFreq;
                    }
                    else
                    {
                        channel.Digital.Docsis = -1;
                        pilotChan.Frequency = 0;
                    }
                }
            }

            // Clears every digital channel's number; the pilot loop below gives a number back only
            // to a channel found in slot 0 or 1 of a group.
            if (hasDocsisChannel)
            {
                foreach (Channel channel in Document.Channels)
                {
                    if (channel.Type == ChannelType.Digital)
                    {
                        channel.Digital.Docsis = -1;
                    }
                }
            }

            DataGridViewRowCollection rows = _DataGridView.Rows;

            foreach (PilotChannelBlock pilotChan in _DocsisChannels)
            {
                // Only pilot types 100 to 199 describe a group: after subtracting 100 the tens
                // digit is the group and the units digit the slot. Example: 123 gives group 2,
                // slot 3.
                if (pilotChan.PilotType < 100 || pilotChan.PilotType >= 200)
                {
                    continue;
                }

                int docsisIndex = (pilotChan.PilotType - 100) / 10;
                int docsisCount = (pilotChan.PilotType - 100) % 10;

                // Groups past 9, slots past 4 and slots with no frequency are skipped.
                if (docsisIndex > 9 || docsisCount > 4 || pilotChan.Frequency == 0)
                {
                    continue;
                }

                DataGridViewRow row = null;
                // Each group takes four grid rows, so group 2 starts at row 8.
                int rowIndex = docsisIndex * 4;

                if (rowIndex >= 0 && rowIndex < rows.Count)
                {
                    row = rows[rowIndex];
                }

                // Any slot above 0 means the group is bonded, so the head row is checked and its
                // three bonded rows are shown.
                if (docsisCount > 0)
                {
                    row.Cells[0].Value = true;
                    rows[rowIndex + 1].Visible = true;
                    rows[rowIndex + 2].Visible = true;
                    rows[rowIndex + 3].Visible = true;
                }

                // Slot 1 stays on the head row; slots 2 to 4 go to bonded rows 1 to 3. Example:
                // slot 3 of group 2 lands on row 8 + 3 - 1 = 10.
                if (docsisCount > 1)
                {
                    row = rows[rowIndex + docsisCount - 1];
                }

                if (row == null)
                {
                    continue;
                }

                // The first digital channel whose centre frequency equals the slot's frequency is
                // taken as the slot's channel; if none matches, the row keeps its NA text.
                foreach (Channel channel in Document.Channels)
                {
                    if (channel.Type != ChannelType.Digital ||
                        channel.Digital.CenterFreq != pilotChan.Frequency)
                    {
                        continue;
                    }

                    if (hasDocsisChannel)
                    {
                        // Only slot 0 or 1, the head of a group, sets the channel's group number.
                        if (docsisCount == 0 || docsisCount == 1)
                        {
                            channel.Digital.Docsis = (short)docsisIndex;
                            _Docsises[docsisIndex] = channel;
                        }
                    }

                    // The tag lets EditDocsis leave channels already placed in a slot out of the
                    // dialog.
                    pilotChan.Tag = channel;

                    row.Cells[2].Value = channel.Number;
                    row.Cells[3].Value = channel.Name;
                    // The frequency is divided by 1,000,000 and shown with four decimals, so
                    // 123000000 shows as 123.0000.
                    string text = string.Format("{0:f4}", channel.Digital.CenterFreq / 1000000.0);
                    row.Cells[4].Value = text;
                    row.Cells[5].Value = GetItemText(_DigitalItems, channel.Modulation);
                    break;
                }
            }

            base.PreOpen();
        }

        /// <summary>
        /// Linear search for the name of a value; returns an empty string when no item matches.
        /// </summary>
        private string GetItemText(List<EnumItem> items, ushort value)
        {
            foreach (EnumItem item in items)
            {
                if (item.Value == value)
                {
                    return item.Text;
                }
            }

            return string.Empty;
        }

        private void InitializeDataGridView()
        {
            _ColumnIs3 = new DataGridViewHeadColumn();
            _ColumnId = new DataGridViewTextBoxColumn();
            _ColumnNumber = new DataGridViewTextBoxColumn();
            _ColumnName = new DataGridViewTextBoxColumn();
            _ColumnCenterFreq = new DataGridViewTextBoxColumn();
            _ColumnModulation = new DataGridViewTextBoxColumn();

            _Columns = new DataGridViewColumn[6];

            _Columns[0] = _ColumnIs3;
            _Columns[1] = _ColumnId;
            _Columns[2] = _ColumnNumber;
            _Columns[3] = _ColumnName;
            _Columns[4] = _ColumnCenterFreq;
            _Columns[5] = _ColumnModulation;

            _ColumnIs3.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnIs3.Width = 20;
            // The check box toggles only through ChangeDocsisType: Mono would toggle its own
            // editing value after that, and begins a second edit on a click on the current row.
            _ColumnIs3.ReadOnly = true;

            _ColumnId.HeaderText = Properties.Resources.Docsis;
            _ColumnId.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnId.Width = 80;

            _ColumnNumber.HeaderText = Properties.Resources.Channel_Name;
            _ColumnNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnNumber.Width = 100;

            _ColumnName.HeaderText = Properties.Resources.Name;
            _ColumnName.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnName.Width = 100;

            _ColumnCenterFreq.HeaderText = Properties.Resources.CenterFreq;
            _ColumnCenterFreq.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnCenterFreq.Width = 70;

            _ColumnModulation.HeaderText = Properties.Resources.Modulation;
            _ColumnModulation.SortMode = DataGridViewColumnSortMode.NotSortable;
            _ColumnModulation.Width = 70;

            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font(Properties.Resources.FontName, 8);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.WrapMode = DataGridViewTriState.True;

            DataGridViewCellStyle cellStyle1 = new DataGridViewCellStyle();
            cellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle1.BackColor = Color.LightSteelBlue;
            cellStyle1.Font = new Font(Properties.Resources.FontName, 8);
            cellStyle1.ForeColor = SystemColors.ControlText;
            cellStyle1.SelectionBackColor = SystemColors.Highlight;
            cellStyle1.SelectionForeColor = SystemColors.HighlightText;
            cellStyle1.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle cellStyle2 = new DataGridViewCellStyle(cellStyle1);
            cellStyle2.BackColor = Color.LightSkyBlue;

            DataGridViewCellStyle cellStyle3 = new DataGridViewCellStyle();
            cellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            cellStyle3.BackColor = Color.Snow;
            cellStyle3.Font = cellStyle1.Font;
            cellStyle3.ForeColor = cellStyle1.ForeColor;
            cellStyle3.SelectionBackColor = SystemColors.Highlight;
            cellStyle3.SelectionForeColor = SystemColors.HighlightText;
            cellStyle3.WrapMode = cellStyle1.WrapMode;

            DataGridViewCellStyle cellStyle4 = new DataGridViewCellStyle(cellStyle3);
            cellStyle4.BackColor = Color.Lavender;

            _DataGridView = new DataGridViewEx();
            _DataGridView.AllowUserToAddRows = false;
            _DataGridView.AllowUserToDeleteRows = false;
            _DataGridView.AllowUserToResizeRows = false;
            _DataGridView.BackgroundColor = SystemColors.Window;
            _DataGridView.BorderStyle = BorderStyle.Fixed3D;
            _DataGridView.Dock = DockStyle.Fill;
            _DataGridView.RowHeadersVisible = false;
            _DataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _DataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

            _DataGridView.Columns.AddRange(_Columns);
            _DataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            _DataGridView.DefaultCellStyle = cellStyle1;

            _DataGridView.CellBeginEdit += _DataGridView_CellBeginEdit;
            // A click on the check box in column 0 of any row is passed on; ChangeDocsisType
            // itself ignores rows that are not group heads.
            _DataGridView.CellContentClick += delegate(object sender, DataGridViewCellEventArgs e)
            {
                if (e.ColumnIndex == 0 && e.RowIndex >= 0) ChangeDocsisType(e.RowIndex);
            };

            Controls.Add(_DataGridView);

            // Index 0 brings the grid to the front of the child order, so its Fill docking takes
            // the space the other docked controls leave.
            Controls.SetChildIndex(_DataGridView, 0);

            _DataGridView.Dock = DockStyle.Fill;

            DataGridViewRowCollection rows = _DataGridView.Rows;

            int rowIndex = 0;

            // One group per value of the section's default property, in the order of these values,
            // which fixes the group numbers; the value's label goes in column 1 and its tag in
            // that cell's Tag.
            Property properties = SectionInfo.Properties["default"];

            foreach (PropertyItem property in properties.Values)
            {
                DataGridViewRow row1 = new DataGridViewRow();
                row1.CreateCells(_DataGridView);
                row1.Cells[0].Value = false;
                row1.Cells[1].Value = property.Label;
                row1.Cells[1].Tag = property.Tag;
                row1.Cells[2].Value = Properties.Resources.NA;
                row1.Cells[3].Value = Properties.Resources.NA;
                row1.Cells[4].Value = Properties.Resources.NA;
                row1.Cells[5].Value = Properties.Resources.NA;

                // Head rows of even groups get the second blue shade; odd ones keep the grid's
                // default style.
                if (rowIndex % 2 == 0)
                {
                    row1.DefaultCellStyle = cellStyle2;
                }

                rowIndex++;
                rows.Add(row1);
                row1.Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;

                // Three bonded rows follow each head, hidden and with no check box value, in two
                // alternating pale colours, until the head is checked.
                for (int i = 0; i < DOCSIS_EXTRA_CNANNEL_COUNT; i++)
                {
                    DataGridViewRow row2 = new DataGridViewRow();

                    if (i % 2 == 0)
                    {
                        row2.DefaultCellStyle = cellStyle3;
                    }
                    else
                    {
                        row2.DefaultCellStyle = cellStyle4;
                    }

                    row2.CreateCells(_DataGridView);
                    row2.Visible = false;
                    row2.Cells[0].Value = null;
                    row2.Cells[1].Value = Properties.Resources.Bonded + " " + (i + 1);
                    row2.Cells[2].Value = Properties.Resources.NA;
                    row2.Cells[3].Value = Properties.Resources.NA;
                    row2.Cells[4].Value = Properties.Resources.NA;
                    row2.Cells[5].Value = Properties.Resources.NA;
                    rows.Add(row2);
                    row2.Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
            }
        }

        /// <summary>
        /// Sets or clears the channel shown on one row and in its pilot slot. With reset false it
        /// asks the user for a channel; with reset true, or when the dialog returns no channel, the
        /// row and slot are cleared.
        /// </summary>
        private void EditDocsis(int rowIndex, bool reset)
        {
            DataGridViewRowCollection rows = _DataGridView.Rows;
            DataGridViewRow row = rows[rowIndex];

            if (row == null)
            {
                return;
            }

            Channel channel = null;

            if (!reset)
            {
                ChannelList channels = new ChannelList();

                foreach (Channel c in _DigitalList)
                {
                    // Only active channels with modulation value 1 or 3 are offered.
                    if (c.Modulation == 1 || c.Modulation == 3)
                    {
                        if (c.Active)
                        {
                            channels.Add(c);
                        }
                    }
                }

                // Channels already placed in any pilot slot are left out, so one channel can't
                // fill two slots.
                foreach (PilotChannelBlock pilotChan in _DocsisChannels)
                {
                    if (pilotChan != null)
                    {
                        Channel c = pilotChan.Tag as Channel;

                        if (c != null && channels.Contains(c))
                        {
                            channels.Remove(c);
                        }
                    }
                }

                using (SelectDocsis select = new SelectDocsis(channels, _DigitalItems))
                {
                    select.StartPosition = FormStartPosition.CenterParent;

                    // Cancel leaves the row and the slots unchanged.
                    if (select.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    channel = select.SelectedChannel;
                }
            }

            // Maps the row to its pilot slot: the head row is slot 1 if checked and slot 0 if not,
            // bonded row n is slot n + 1. Example: row 9 is group 2, slot 2, pilot index 12.
            int pilotIndex = rowIndex / 4;
            int channelIndex = (rowIndex % 4) + 1;

            if (channelIndex == 1 && (false == (bool)row.Cells[0].Value))
            {
                channelIndex = 0;
            }

            int cIndex = (pilotIndex * 5) + channelIndex;
            // Holds the head's current checked state for the rewrite below: false only for an
            // unbonded head.
            bool flag = (channelIndex != 0);

            PilotChannelBlock pilotChannel = null;

            // Without a pilot block at that index only the grid and the channels' group numbers
            // change.
            if (cIndex < _DocsisChannels.Count)
            {
                pilotChannel = _DocsisChannels[cIndex];
            }

            if (channel != null)
            {
                row.Cells[2].Value = channel.Number;
                row.Cells[3].Value = channel.Name;
                string text = string.Format("{0:f4}", channel.Digital.CenterFreq / 1000000.0);
                row.Cells[4].Value = text;
                row.Cells[5].Value = GetItemText(_DigitalItems, channel.Modulation);

                // Only the head decides the group number; the channel that held the group before
                // loses it (-1).
                if (channelIndex == 0 || channelIndex == 1)
                {
                    channel.Digital.Docsis = (short)pilotIndex;

                    if (_Docsises[pilotIndex] != null)
                    {
                        _Docsises[pilotIndex].Digital.Docsis = -1;
                    }

                    _Docsises[pilotIndex] = channel;
                }

                if (pilotChannel != null)
                {
                    pilotChannel.Frequency = channel.Digital.CenterFreq;
                    pilotChannel.Tag = channel;
                }
            }
            else
            {
                row.Cells[2].Value = Properties.Resources.NA;
                row.Cells[3].Value = Properties.Resources.NA;
                row.Cells[4].Value = Properties.Resources.NA;
                row.Cells[5].Value = Properties.Resources.NA;

                if (channelIndex == 0 || channelIndex == 1)
                {
                    if (_Docsises[pilotIndex] != null)
                    {
                        _Docsises[pilotIndex].Digital.Docsis = -1;
                    }

                    _Docsises[pilotIndex] = null;
                }

                if (pilotChannel != null)
                {
                    pilotChannel.Frequency = 0;
                    pilotChannel.Tag = null;
                }
            }

            // Writes back the same checked state and bonded row visibility the head already had.
            if (channelIndex == 0 || channelIndex == 1)
            {
                row.Cells[0].Value = flag;
                rows[rowIndex + 1].Visible = flag;
                rows[rowIndex + 2].Visible = flag;
                rows[rowIndex + 3].Visible = flag;
            }
        }

        /// <summary>
        /// Every edit is cancelled: columns 1 to 5 open the selection dialog for that row, and
        /// column 0 toggles bonding.
        /// </summary>
        private void _DataGridView_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex > 0)
            {
                e.Cancel = true;
                EditDocsis(e.RowIndex, false);
            }

            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                _DataGridView.EndEdit();
                ChangeDocsisType(e.RowIndex);
            }
        }

        /// <summary>
        /// Switches a group between unbonded and bonded and moves its channel between slot 0 and
        /// slot 1 to match.
        /// </summary>
        private void ChangeDocsisType(int rowIndex)
        {
            DataGridViewHeadCell cell = (_DataGridView.Rows[rowIndex].Cells[0] as DataGridViewHeadCell);

            if (cell == null)
            {
                return;
            }

            // Only head rows, every fourth row, carry the bonding check box.
            if (rowIndex % 4 != 0)
            {
                return;
            }

            // Reads the displayed value so the toggle starts from what the user sees.
            bool flag = false == (bool)cell.EditedFormattedValue;

            cell.Value = flag;

            // First pilot slot of the group: row 8 is group 2, slot index 10.
            int docsisIndex = (rowIndex / 4) * 5;
            DataGridViewRowCollection rows = _DataGridView.Rows;

            for (int i = 0; i < DOCSIS_EXTRA_CNANNEL_COUNT; i++)
            {
                rows[rowIndex + 1 + i].Visible = flag;
            }

            // Turning bonding on moves the unbonded channel into slot 1, the bonded head, and
            // empties slot 0; the head row's text and _Docsises stay as they are.
            if (flag)
            {
                _DocsisChannels[docsisIndex + 1].Tag = _DocsisChannels[docsisIndex].Tag;
                _DocsisChannels[docsisIndex + 1].Frequency = _DocsisChannels[docsisIndex].Frequency;
                _DocsisChannels[docsisIndex].Tag = null;
                _DocsisChannels[docsisIndex].Frequency = 0;
                return;
            }

            // Turning bonding off moves the bonded head back to slot 0 and empties slots 1 to 4,
            // dropping the bonded channels, and their rows revert to NA.
            _DocsisChannels[docsisIndex].Tag = _DocsisChannels[docsisIndex + 1].Tag;
            _DocsisChannels[docsisIndex].Frequency = _DocsisChannels[docsisIndex + 1].Frequency;

            for (int i = docsisIndex + 1; i < docsisIndex + 1 + DOCSIS_EXTRA_CNANNEL_COUNT + 1; i++)
            {
                _DocsisChannels[i].Tag = null;
                _DocsisChannels[i].Frequency = 0;
            }

            for (int i = rowIndex + 1; i < rowIndex + 1 + DOCSIS_EXTRA_CNANNEL_COUNT; i++)
            {
                DataGridViewRow row = rows[i];
                row.Cells[2].Value = Properties.Resources.NA;
                row.Cells[3].Value = Properties.Resources.NA;
                row.Cells[4].Value = Properties.Resources.NA;
                row.Cells[5].Value = Properties.Resources.NA;
            }
        }
    }
}
