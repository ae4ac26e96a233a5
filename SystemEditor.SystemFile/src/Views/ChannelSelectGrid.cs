/*
 * Extends a grid so that, in multi-edit mode, a value set in one row's cell is copied to the same
 * column of every selected row. A mouse-down on an already selected cell stores the prior row
 * selection, and the selection is restored after the base handling, so the click does not collapse
 * it. The content click commits a checkbox toggle. The mouse-up then reads the current cell's
 * value and writes it across the selected rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    public class ChannelSelectGrid : DataGridView
    {
        private bool _MultiEdit = false;
        /// <summary>
        /// Rows that were selected before a mouse-down on a selected cell; set in OnCellMouseDown,
        /// then consumed and cleared in OnMouseDown.
        /// </summary>
        private DataGridViewSelectedRowCollection _KeptRows;

        public bool MultiEdit
        {
            // Holding Alt turns multi-edit on for the current gesture even when the stored flag is
            // false.
            get { return _MultiEdit || (ModifierKeys & Keys.Alt) == Keys.Alt; }
            set { _MultiEdit = value; }
        }

        protected override void OnCellMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Read before the base call, which may change the selection.
            DataGridViewSelectedRowCollection rows = SelectedRows;
            bool b = false; 
           
            if (e.RowIndex > -1 && e.ColumnIndex > -1 && Rows[e.RowIndex] != null)
            {
                DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
                // b records whether the clicked cell was already selected; only a click inside the
                // existing selection should preserve it.
                b = ( cell != null && cell.Selected );
            }
           
            base.OnCellMouseDown(e);

            // Ctrl and Shift clicks are left to the grid's own selection rules, so nothing is kept
            // for them.
            if (b && MultiEdit && (ModifierKeys & Keys.Control) != Keys.Control && (ModifierKeys & Keys.Shift) != Keys.Shift)
            {
                _KeptRows = rows;
            }
        }

        /// <summary>
        /// The kept rows are selected again once the whole mouse-down is handled: Mono raises
        /// CellMouseDown before it changes the selection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (_KeptRows != null)
            {
                foreach (DataGridViewRow row in _KeptRows)
                    row.Selected = true;
                _KeptRows = null;
            }
        }

        /// <summary>
        /// Mono toggles a checkbox on the click without reporting the cell dirty; the toggle is
        /// committed here, as the grids' dirty-state handler does on .NET, so the mouse-up reads it.
        /// </summary>
        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (CurrentCell is DataGridViewCheckBoxCell && IsCurrentCellInEditMode)
                CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        protected override void OnCellMouseUp(DataGridViewCellMouseEventArgs e)
        {           
            base.OnCellMouseUp(e);

            DataGridViewCell cell = null;
            if (e.RowIndex > -1 && e.ColumnIndex > -1 && !Columns[e.ColumnIndex].Frozen && Rows[e.RowIndex] != null)
            {
                cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
            }

            // Requires a left-button click on the current, selected cell; frozen columns were
            // already excluded when cell was looked up.
            if (MultiEdit && e.Button == MouseButtons.Left && cell != null && object.ReferenceEquals(cell, CurrentCell) && cell.Selected)
            {
                // ContentBounds and e.Location are both relative to the cell, so only a click on
                // the content itself, such as the checkbox glyph, spreads the value.
                if (cell.ContentBounds.Contains(e.Location))
                {
                    bool value = false;
                    try
                    {
                        // A null value gives false, and a value that cannot be converted throws
                        // and also leaves false, so the selected rows are then set to false.
                        value = Convert.ToBoolean(cell.Value);
                    }
                    catch(Exception)
                    {
                    }

                    // The clicked row is itself among SelectedRows, so it gets its own value
                    // written back.
                    foreach (DataGridViewRow row in SelectedRows)
                    {
                        row.Cells[e.ColumnIndex].Value = value;
                    }
                }
            }
        }
    }
}
