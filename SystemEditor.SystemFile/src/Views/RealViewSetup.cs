/*
 * Lets the user edit real-view setup entries in a grid of rows, with single-value widgets laid out
 * below it. Initialize builds the grid columns from the section's first table and the widgets from
 * its groups, then loads values from Document.Setups. Document.Setups holds entries by column tag
 * (or widget field id) and row index. Edited cells go back through Grid_CellEndEdit, removed rows
 * through UpdateDocment, and widget changes through UpdateSetupBlock. BeforeSave writes everything
 * again. IP addresses appear as dotted text in the grid but are stored as numeric strings through
 * IpAddressCtrl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SystemEditor.Controls;
using System.Drawing;

namespace SystemEditor.SystemFile.Views
{
    class RealViewSetup:SectionPage
    {
        /// <summary>
        /// Shows widget error messages; _ignoreProvider marks controls that the current filter
        /// disables, using the Ignore icon.
        /// </summary>
        private ErrorProvider _errorProvider;
        /// <summary>
        /// Created in Initialize; every grid handler and menu action needs it to exist.
        /// </summary>
        DataGridViewEx Grid;
        private ErrorProvider _ignoreProvider;
        public RealViewSetup()
        {
            _errorProvider = new ErrorProvider();
            _errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ignoreProvider = new ErrorProvider();
            _ignoreProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ignoreProvider.Icon = Properties.Resources.Ignore;
        }

        public override void Initialize()
        {
            base.Initialize();
            ControlLayout layout = new ControlLayout(Workspace);
            Grid = new DataGridViewEx();
            Grid.Height = 200;
            Grid.Left = 10;
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font(Properties.Resources.FontName, 8);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.WrapMode = DataGridViewTriState.True;

            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = Color.LightSkyBlue;
            defaultStyle.Font = new Font(Properties.Resources.FontName, 8);
            defaultStyle.ForeColor = SystemColors.ControlText;
            defaultStyle.SelectionBackColor = SystemColors.Highlight;
            defaultStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultStyle.WrapMode = DataGridViewTriState.False;

            DataGridViewCellStyle alterStyle = new DataGridViewCellStyle();
            alterStyle.BackColor = Color.LightSteelBlue;
            Grid.AllowUserToResizeColumns = false;
            Grid.RowHeadersWidth = 23;
            Grid.RowTemplate.Height = 23;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.BackgroundColor = SystemColors.Window;
            Grid.BorderStyle = BorderStyle.Fixed3D;
            Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            Grid.ColumnHeadersDefaultCellStyle = headerStyle;
            Grid.DefaultCellStyle = defaultStyle;
            Grid.AlternatingRowsDefaultCellStyle = alterStyle;
            Grid.DefaultValuesNeeded += new DataGridViewRowEventHandler(Grid_DefaultValuesNeeded);
            Grid.CellEndEdit += new DataGridViewCellEventHandler(Grid_CellEndEdit);
            Grid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(Grid_RowsRemoved);
            Grid.RowsAdded += new DataGridViewRowsAddedEventHandler(Grid_RowsAdded);
            Grid.Parent = Workspace;
            // Starts above the column total, so the grid is 50 wider than the sum of its column
            // widths.
            int width = 50;

            

            // Only the first table is used: the break at the end of the loop stops after it. When
            // the width count doesn't match, the loop ends with no columns added, and the later
            // data methods check for that.
            foreach (Table table in SectionInfo.Tables)
            {
                
                layout.AddGroupBar(table);

                Grid.Top = layout.Vertical;
                String realWidth = table.Width;
                // Table.Width holds one width per column, separated by commas. "120,100,60" gives
                // three columns.
                String[] widths = realWidth.Split(',');
                if (widths.Length != table.Count)
                {
                    MessageBox.Show(Properties.Resources.ConfigFileError,
                        Properties.Resources.Error);
                    break;
                }
                for (int i = 0; i < table.Count; i++)
                {
                    DataGridViewColumn column;
                    // The constraint type picks the column kind: "ipv4" gives an IP column, "uint"
                    // a number column, and anything else a string column.
                    if (table[i].Constraint.Type == "ipv4")
                    {
                        column = new DataGridViewIpAddressColumn();
                    }
                    else if (table[i].Constraint.Type == "uint")
                    {
                        column = new DataGridViewNumberColumn();
                    }
                    else
                    {
                        column = new DataGridViewStringColumn();
                    }
                    column.HeaderText = table[i].Label;
                    int columnWidth;
                    // An entry that isn't a number gives a width of 100.
                    if (!int.TryParse(widths[i], out columnWidth))
                        columnWidth = 100;
                    column.Width = columnWidth;
                    width += columnWidth;
                    // The column tag holds the field id, which serves as the key into
                    // Document.Setups in every data method.
                    column.Tag = table[i].Id;
                    Grid.Columns.Add(column);

                }

                break;
            }
            Grid.Width = width;
            // Moves the layout below the grid so the group widgets are placed under it.
            layout.Vertical += Grid.Height;

            foreach (Group group in SectionInfo.Groups)
            {
                layout.AddGroupBar(group);
                for (int i = 0; i < group.Count; i++)
                {
                    Widget widget = layout.AddSingleSetup(group[i]);
                    if (widget != null)
                    {
                        widget.ErrorOccured += WidgetErrorOccured;
                        widget.ValueChanged += WidgetValueChanged;
                    }
                }
            }
            // The data load comes last because UpdateDataToView needs both the columns and the
            // widget controls to exist.
            layout.Caculate();
            layout.AddBlank(10);
            InitializeMenu();
            UpdateDataToView();
        }
        
        private void Grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
        }

        /// <summary>
        /// Row indexes shift after a removal, so the document entries are rebuilt from the rows
        /// that remain.
        /// </summary>
        private void Grid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateDocment();
        }

        /// <summary>
        /// Stores any pending grid and widget values before the save; cancel is never set.
        /// </summary>
        public override void BeforeSave(ref bool cancel)
        {
            UpdateDataToDocument();  
        }
        /// <summary>
        /// With no filter, all setup widgets are enabled again and their ignore marks cleared.
        /// Otherwise CheckFilter on each field's tag decides whether a widget is enabled or marked
        /// ignored. Only controls tagged with a SingleSetup are affected.
        /// </summary>
        public override void OnFilterChange(Object sender, TypeFilter filter)
        {
            if (filter == null)
            {
                foreach (System.Windows.Forms.Control c 
                    in Workspace.Controls)
                {
                    if (c.Tag is SingleSetup)
                    {
                        SingleSetup setup = c.Tag as SingleSetup;
                        if (setup != null)
                        {
                            setup.Enabled = true;
                        }
                        _ignoreProvider.SetError(c, null);
                        
                    }
                    
                }
            }
            else
            {
                foreach (System.Windows.Forms.Control c in 
                    Workspace.Controls)
                {
                    if (c.Tag is SingleSetup)
                    {
                        SingleSetup setup = c.Tag as SingleSetup;
                        if (setup != null)
                        {
                            Boolean check = CheckFilter(setup.Field.Tag,
                                filter);
                            setup.Enabled = check;
                            _ignoreProvider.SetError(c,
                                check ? null : Properties.Resources.FilterIgnoreInfo);
                        }
                    }
                    
                }
            }
        }
        private void UpdateDataToDocument()
        {
            // Commits a cell that is still being edited, so its value is included below.
            Grid.EndEdit();
            DeviceSetups setups = Document.Setups;

            foreach (System.Windows.Forms.Control c in 
                Workspace.Controls)
            {
                if (c.Tag is SingleSetup)
                {
                    SingleSetup setup = c.Tag as SingleSetup;
                    if (setup != null)
                    {
                        int index;
                        // The first comma-separated part of the field tag is the entry index.
                        // "2,a" gives index 2, and a part that isn't a number gives 0.
                        String[] tags = setup.Field.Tag.Split(',');
                        if (!int.TryParse(tags[0], out index))
                            index = 0;
                        // Only keys already in the document are updated. An invalid widget still
                        // adds a warning, even when its key is absent.
                        if(setups.ContainsKey(setup.Field.Id))
                        {
                            setups[setup.Field.Id,index].Value = setup.Value;
                            setups[setup.Field.Id, index].DataType =
                                setup.Field.Constraint.Storage;
                        }
                        if(!setup.IsValid)
                        {
                            String warning = String.Format(Properties.Resources.WarningAt,
                                SectionInfo.Label,
                                setup.Field.Label);
                            Document.AddWarning(warning);
                        }
                    }
                }
            }
            

            // A grid left without columns (a width list that did not match) has no rows to store.
            if (Grid.ColumnCount > 0) {/* Update Others */

                string realIndex = Grid.Columns[0].Tag as string;
                setups.ItemCount(realIndex);
            
                // RowCount − 1 leaves out the new-row placeholder line, so row r writes entry
                // index r under each column's key.
                for (int r = 0; r < Grid.RowCount - 1; r++)
                {
                    for (int c = 0; c < Grid.ColumnCount; c++)
                    {
                        DataGridViewCell cell = Grid.Rows[r].Cells[c];

                        realIndex = Grid.Columns[c].Tag as string;
                 
                        
                        // Dotted IP text is turned back into the numeric string the entries hold.
                        if (Grid.Columns[c] is DataGridViewIpAddressColumn)
                        {
                            String value = IpAddressCtrl
                                  .IpToUInt32(cell.Value as String);
                            setups[realIndex, r].Value = value;
                        }
                        else
                        {
                            setups[realIndex, r].Value = cell.Value as String;
                        }
                              
                    }
                }
            }

        }


        /// <summary>
        /// Widgets whose key exists take their entry's value. Any value that fails validation is
        /// reported through WidgetErrorOccured.
        /// </summary>
        private void UpdateDataToView()
        {
            String warnings = String.Empty;
            DeviceSetups setups = Document.Setups;
            foreach (System.Windows.Forms.Control c in
                Workspace.Controls)
            {
                if (c.Tag is SingleSetup)
                {
                    SingleSetup setup = c.Tag as SingleSetup;
                    if (setup != null)
                    {
                        int index;
                        String[] tags = setup.Field.Tag.Split(',');
                        if (!int.TryParse(tags[0], out index))
                            index = 0;
                        if (setups.ContainsKey(setup.Field.Id))
                        {
                            setup.Value = setups[setup.Field.Id, index].Value;
                            if (!setup.IsValid)
                            {
                                warnings += setup.Label + ", ";
                                WidgetErrorOccured(setup.Setup,
                                    new ErrorMessageArgs(setup.LastError));
                            }
                        }
                    }
                }
            }

            if (Grid.ColumnCount > 0) {/* Update others */
                // The row count comes from the first column's key. Every column is then read at
                // that same index; a grid left without columns shows no rows.
                string realIndex = Grid.Columns[0].Tag as string;
                
                for (int r = 0,rows = setups.ItemCount(realIndex) ; r < rows; r++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    
                    // CreateCells gives the row cells of the same kinds as the grid's columns, so
                    // the IP check below matches.
                    row.CreateCells(Grid);
                    for (int c = 0; c < Grid.ColumnCount; c++)
                    {
                        
                        realIndex = Grid.Columns[c].Tag as string;
                        if (Grid.Columns[c] is DataGridViewIpAddressColumn)
                        {
                            String realValue = IpAddressCtrl
                                .UInt32ToIp(setups[realIndex, r].Value);
                            row.Cells[c].Value = realValue;
                        }
                        else
                            row.Cells[c].Value = setups[realIndex, r].Value;
                    }
                    Grid.Rows.Add(row);
                }
            }
        }

        private void Grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Under Mono the new-row line is still the new row when its first edit ends: its cells
            // read null until the row is added, and DefaultValuesNeeded is never raised. The edit
            // is handled once the row is added, after the defaults that .NET gives the row first.
            if (Grid.Rows[e.RowIndex].IsNewRow)
            {
                // Posts the same handler again with a null sender, which marks the deferred call.
                // A deferred call that still finds a new row just returns.
                if (sender != null)
                    Grid.BeginInvoke(new DataGridViewCellEventHandler(Grid_CellEndEdit), null, e);
                return;
            }
            // Deferred call: the typed value is saved and the whole row filled with defaults. Then
            // the typed value is put back, so the defaults cover only the other cells.
            if (sender == null)
            {
                object typed = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                Grid_DefaultValuesNeeded(Grid, new DataGridViewRowEventArgs(Grid.Rows[e.RowIndex]));
                Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = typed;
            }
            DataGridViewCell cell = Grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            String value = cell.Value as String;
            // Number cells are truncated and clamped to 0–65535. "12.7" becomes 12, "70000"
            // becomes 65535, "-3" becomes 0, and text that doesn't parse becomes "0".
            if (cell is DataGridViewNumberCell)
            {
                double d;
                if (Double.TryParse(value, out d))
                {
                    int number = (int)d;
                    if (number < 0)
                        number = 0;
                    else if (number > 65535)
                        number = 65535;
                    cell.Value =  number.ToString();
                }
                else
                    cell.Value = "0";
            }

            // Entries missing for this row are created as RealView blocks holding the row index
            // and the setup type parsed from the column tag. A tag that isn't a number gives type
            // 0. Each entry takes its own cell's value, IP addresses stored as numbers.
            for (int c = 0; c < Grid.ColumnCount; c++)
            {
                String type = Grid.Columns[c].Tag as String;
                value = StoredValue(Grid.Rows[e.RowIndex].Cells[c]);
                if (Document.Setups.ContainKeyItem(type, e.RowIndex))
                {
                    Document.Setups[type, e.RowIndex].Value = value;
                }
                else
                {
                    RealView view = new RealView(Document);
                    view.Index = e.RowIndex;
                    view.Value = value;
                    UInt16 st;
                    UInt16.TryParse(Grid.Columns[c].Tag as String,
                        out st);
                    view.SetupType = st;
                    // Three setup types get fixed data types (8, 5, 4); every other new entry
                    // keeps 0.
                    if (st == (UInt16)SetupType.TableRealTimeAotoEn)
                        view.DataType = 8;
                    if (st == (UInt16)SetupType.DeviceRackId)
                        view.DataType = 5;
                    if (st == (UInt16)SetupType.TableRealTimeType)
                        view.DataType = 4;

                    Document.Setups.Add(type, view);
                }
            }
            
        }

        /// <summary>
        /// Rebuilds the grid's entries after row changes. First each column key is removed from
        /// Document.Setups. Then every real row is walked in order, and each cell either creates an
        /// entry or overwrites one. A new entry is created when the key is absent, or when its item
        /// count equals the row index, meaning the next index to append. Otherwise the value at
        /// that index is overwritten. So entries end up following the rows' current positions.
        /// </summary>
        private void UpdateDocment()
        {
            String key;
            for (int r = 0; r < Grid.RowCount; r++)
            {
                for (int c = 0; c < Grid.ColumnCount; c++)
                {
                    key = Grid.Columns[c].Tag as String;
                    Document.Setups.Remove(key);
                }
            }
            // Stops before the new-row placeholder line.
            for (int r = 0; r < Grid.RowCount - 1; r++)
            {
                for (int c = 0; c < Grid.ColumnCount; c++)
                {
                    key = Grid.Columns[c].Tag as String;
                    if(!Document.Setups.ContainsKey(key))
                    {
                        RealView view = new RealView(Document);
                        view.Index = r;
                        view.Value = StoredValue(Grid.Rows[r].Cells[c]);
                        UInt16 st;
                        UInt16.TryParse(Grid.Columns[c].Tag as String,
                            out st);
                        view.SetupType = st;
                        if (st == (UInt16)SetupType.TableRealTimeAotoEn)
                            view.DataType = 8;
                        if (st == (UInt16)SetupType.DeviceRackId)
                            view.DataType = 5;
                        if (st == (UInt16)SetupType.TableRealTimeType)
                            view.DataType = 4;
                        Document.Setups.Add(key, view);
                    }
                    else
                    {
                        DataGridViewCell cell = Grid.Rows[r].Cells[c];
                        // A count equal to r means this row is the next index to append. For
                        // example, after row 0 adds an entry the count is 1, so row 1 appends.
                        if (Document.Setups.ItemCount(key) == r)
                        {
                            RealView view = new RealView(Document);
                            view.Index = r;
                            view.Value = StoredValue(cell);
                            UInt16 st;
                            UInt16.TryParse(Grid.Columns[c].Tag as String,
                                out st);
                            view.SetupType = st;
                            if (st == (UInt16)SetupType.TableRealTimeAotoEn)
                                view.DataType = 8;
                            if (st == (UInt16)SetupType.DeviceRackId)
                                view.DataType = 5;
                            if (st == (UInt16)SetupType.TableRealTimeType)
                                view.DataType = 4;

                            Document.Setups.Add(key, view);
                        }
                        else
                        {
                            Document.Setups[key, r].Value = StoredValue(cell);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A cell's value as its entry holds it: IP addresses as the number from IpToUInt32.
        /// </summary>
        static String StoredValue(DataGridViewCell cell)
        {
            return cell is DataGridViewIpAddressCell ? IpAddressCtrl.IpToUInt32(cell.Value as String) : cell.Value as String;
        }

        private void Grid_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            DataGridViewRow row = e.Row;
            for (int c = 0; c < Grid.ColumnCount; c++)
            {

                if (row.Cells[c] is DataGridViewNumberCell)
                {
                    row.Cells[c].Value = "0";
                }
                else if(row.Cells[c] is DataGridViewIpAddressCell)
                {
                    row.Cells[c].Value = "0.0.0.0";
                }
            }
        }
        private ContextMenuStrip MenuContext;
        /// <summary>
        /// Each item's Tag is the action code that Menu_Click switches on: 0 add, 1 delete, 2 edit,
        /// 3 select all.
        /// </summary>
        private void InitializeMenu()
        {
            MenuContext = new ContextMenuStrip();
            ToolStripMenuItem menuItemAdd = new ToolStripMenuItem(Properties.Resources.Add);
            menuItemAdd.Tag = 0;
            menuItemAdd.Click += Menu_Click;

            ToolStripMenuItem menuItemDel = new ToolStripMenuItem(Properties.Resources.Delete);
            menuItemDel.Tag = 1;
            menuItemDel.Click += Menu_Click;

            ToolStripMenuItem menuItemEdit = new ToolStripMenuItem(Properties.Resources.Edit);
            menuItemEdit.Tag = 2;
            menuItemEdit.Click += Menu_Click;

            ToolStripSeparator sep = new ToolStripSeparator();

            ToolStripMenuItem menuItemAll = new ToolStripMenuItem(Properties.Resources.SelectAll);
            menuItemAll.Tag = 3;
            menuItemAll.Click += Menu_Click;

            MenuContext.Items.AddRange(new ToolStripItem[]{
                menuItemAdd,menuItemDel,menuItemEdit,sep,menuItemAll
            });
            Grid.ContextMenuStrip = MenuContext;
        }

        private void Menu_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            int action = (int)item.Tag;
            switch (action)
            {
                case 0:/* Add */
                    // The three values are given in column order and fit a string, an IP and a
                    // number column. The rebuild then creates entries for the new row.
                    Grid.Rows.Add("", "0.0.0.0", "0");
                    UpdateDocment();
                    break;
                case 1:/* Delete */
                    // The placeholder line can't be removed. Each removal raises RowsRemoved,
                    // which rebuilds the document entries.
                    foreach (DataGridViewRow row in Grid.SelectedRows)
                    {
                        if (row.Index != Grid.NewRowIndex)
                            Grid.Rows.Remove(row);
                    }
                    break;
                case 2:/* Edit */
                    // Starts editing the current cell with its whole content selected.
                    Grid.BeginEdit(true);
                    break;
                case 3:/* Select all */
                    Grid.SelectAll();
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Widgets that are SingleSetup are skipped. Other widgets have their message cleared and
        /// then set.
        /// </summary>
        private void WidgetErrorOccured(Widget sender, ErrorMessageArgs e)
        {
            if (!(sender is SingleSetup))
            {
                _errorProvider.SetError(sender.Control, null);
                _errorProvider.SetError(sender.Control, e.Message);
            }
            
        }
        private void WidgetValueChanged(Widget sender, ValueChangedArgs e)
        {
            int index = 0;
            // The entry index comes from the first comma part of the field tag; a part that isn't
            // a number gives 0.
            String[] tags = sender.Field.Tag.Split(',');
            if (!int.TryParse(tags[0], out index))
                index = 0;
            UpdateSetupBlock(sender.Field.Id, index, e.Value , 
                sender.Field.Constraint);
        }
        /// <summary>
        /// Makes sure the entry at this index exists, then stores the value.
        /// </summary>
        protected void UpdateSetupBlock(String key,
            int index,
            String value,
            Constraint constraint)
        {
            DeviceSetups setups = Document.Setups;
            CreateSetupIfMissing(key, index, constraint);
            UInt16 setupType = 0;
            if (!UInt16.TryParse(key, out setupType))
                setupType = 0;
            setups[key, index].Value = value;
        }
        /// <summary>
        /// Recurses toward index 0 first, so missing entries are added in index order. Asking for
        /// index 2 with none present creates 0, then 1, then 2, each holding the constraint's
        /// storage type and default value. A key that isn't a number gives setup type 0.
        /// </summary>
        private void CreateSetupIfMissing(String key,
            int index,
            Constraint constraint)
        {
            DeviceSetups setups = Document.Setups;
            if (!setups.ContainKeyItem(key, index))
            {
                if (index > 0)
                {
                    CreateSetupIfMissing(key, index - 1, constraint);
                }
                UInt16 setupType = 0;
                if (!UInt16.TryParse(key, out setupType))
                    setupType = 0;
                DeviceSetupBlock block = new DeviceSetupBlock(Document);
                block.SetupType = setupType;
                block.DataType = constraint.Storage;
                block.Value = constraint.Default;
                setups.Add(key, block);
            }
        }
        
    }
}
