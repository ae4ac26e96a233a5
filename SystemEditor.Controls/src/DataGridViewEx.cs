using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// The grid the editor's tables use. As on .NET, storing a cell's own value again from a
    /// CellValueChanged handler raises no new event (Mono raises one, and handlers that write
    /// the value back would never return), RowsRemoved is raised only when rows of data go
    /// (Mono also raises it for the new-row placeholder while columns are added and on show), and
    /// a change of selection raises RowStateChanged with the Selected state once SelectedRows is
    /// up to date (Mono passes the row's whole state, before updating SelectedRows).
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        DataGridViewCell _Raising;
        object _RaisingValue;
        HashSet<DataGridViewRow> _SelectedRows = new HashSet<DataGridViewRow>();
        DataGridViewRowStateChangedEventArgs _PendingSelection;

        protected override void OnRowStateChanged(int rowIndex, DataGridViewRowStateChangedEventArgs e)
        {
            if (e.StateChanged != DataGridViewElementStates.Selected && e.Row.Selected != _SelectedRows.Contains(e.Row))
            {
                if (e.Row.Selected) _SelectedRows.Add(e.Row);
                else _SelectedRows.Remove(e.Row);
                // Mono updates SelectedRows only after this event, so SetSelectedRowCore raises it
                // once the row's selection is complete.
                _PendingSelection = new DataGridViewRowStateChangedEventArgs(e.Row, DataGridViewElementStates.Selected);
                return;
            }
            if (e.StateChanged == DataGridViewElementStates.Selected)
            {
                if (e.Row.Selected) _SelectedRows.Add(e.Row);
                else _SelectedRows.Remove(e.Row);
            }
            base.OnRowStateChanged(rowIndex, e);
        }

        protected override void SetSelectedRowCore(int rowIndex, bool selected)
        {
            base.SetSelectedRowCore(rowIndex, selected);
            DataGridViewRowStateChangedEventArgs selection = _PendingSelection;
            _PendingSelection = null;
            if (selection != null)
                base.OnRowStateChanged(selection.Row.Index, selection);
        }

        /// <summary>
        /// The new-row placeholder is always the last row, so its removal leaves no row after
        /// it; removing a row of data leaves the placeholder behind.
        /// </summary>
        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            if (AllowUserToAddRows && e.RowCount == 1 && e.RowIndex == Rows.Count)
                return;
            base.OnRowsRemoved(e);
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                base.OnCellValueChanged(e);
                return;
            }
            DataGridViewCell cell = this[e.ColumnIndex, e.RowIndex];
            if (cell == _Raising && Equals(cell.Value, _RaisingValue))
                return;
            DataGridViewCell outer = _Raising;
            object outerValue = _RaisingValue;
            _Raising = cell;
            _RaisingValue = cell.Value;
            try
            {
                base.OnCellValueChanged(e);
            }
            finally
            {
                _Raising = outer;
                _RaisingValue = outerValue;
            }
        }
    }

    /// <summary>
    /// Check box column whose cells may also be empty (null value, drawn blank).
    /// </summary>
    public class DataGridViewHeadColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewHeadColumn()
        {
            CellTemplate = new DataGridViewHeadCell();
        }
    }

    public class DataGridViewHeadCell : DataGridViewCheckBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (value == null)
                paintParts &= ~DataGridViewPaintParts.ContentForeground;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);
        }
    }

    /// <summary>
    /// Check box column whose cells take the strings "True" and "False". They are kept as the
    /// bools of the same text: Mono paints and toggles only bool values.
    /// </summary>
    public class DataGridViewSelectColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewSelectColumn()
        {
            CellTemplate = new DataGridViewSelectCell();
        }
    }

    public class DataGridViewSelectCell : DataGridViewCheckBoxCell
    {
        public DataGridViewSelectCell()
        {
            TrueValue = bool.TrueString;
            FalseValue = bool.FalseString;
            ValueType = typeof(string);
        }

        protected override bool SetValue(int rowIndex, object value)
        {
            string text = value as string;
            return base.SetValue(rowIndex, text == null ? value : text == bool.TrueString);
        }
    }

    /// <summary>
    /// Text column for IPv4 addresses in dotted form.
    /// </summary>
    public class DataGridViewIpAddressColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewIpAddressColumn()
        {
            CellTemplate = new DataGridViewIpAddressCell();
        }
    }

    public class DataGridViewIpAddressCell : DataGridViewTextBoxCell
    {
    }

    /// <summary>
    /// Text column for whole numbers.
    /// </summary>
    public class DataGridViewNumberColumn : DataGridViewTextBoxColumn
    {
        public DataGridViewNumberColumn()
        {
            CellTemplate = new DataGridViewNumberCell();
        }
    }

    public class DataGridViewNumberCell : DataGridViewTextBoxCell
    {
    }

    public class DataGridViewStringColumn : DataGridViewTextBoxColumn
    {
    }
}
