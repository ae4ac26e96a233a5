/*
 * Models a grid table as an element whose size always equals its column widths plus its row
 * heights, with the header row added when shown, because OnResizing replaces any request with that
 * size. Columns, rows and cells link both ways. A column width change reaches the table through
 * OnColumnWidthChanged, which updates cells, rows and the table size. A cell's preferred-size
 * change makes its row recompute an automatic height. The header row is built from each column's
 * HeaderCell. Split cuts the table by height into two subtables sharing the original row and
 * column objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Ralroro.NetFxLib.Drawing
{
	public class TableElement : Element
	{
		private TableRowCollection _Rows;
		private TableColumnCollection _Columns;

		private bool _ShowHeader = true;
		private TableRow _HeaderRow = new TableRow();

		private GridLineStyle _GridLine = GridLineStyle.VerticalAndHorizontal;
		private BorderStyle _BorderStyle = BorderStyle.Solid;

		public TableElement()
		{
			_Rows = new TableRowCollection();
			_Columns = new TableColumnCollection();
		}

		/// <summary>
		/// Private, so it stays true unless SubTable copies another table's value; it decides
		/// whether the header adds height and is drawn.
		/// </summary>
		private bool ShowHeader
		{
			get { return _ShowHeader; }
			set { _ShowHeader = value; }
		}

		public TableRow Header
		{
			get { return _HeaderRow; }
		}

		public BorderStyle BorderStyle
		{
			get { return _BorderStyle; }
			set { _BorderStyle = value; }
		}

		public GridLineStyle GridLineStyle
		{
			get { return _GridLine; }
			set { _GridLine = value; }
		}

		public TableColumnCollection Columns
		{
			get { return _Columns; }
		}

		public TableRowCollection Rows
		{
			get { return _Rows; }
		}

		public override bool Splitable
		{
			get { return true; }
		}

		/// <summary>
		/// The row must already hold one cell per column and must not be in this table. index may
		/// equal Rows.Count to append. Setting Table binds each cell to the column at its position;
		/// the row then recomputes its height and the table its size.
		/// </summary>
		public void InsertRow(int index, TableRow row)
		{
			if (row.Cells.Count != Columns.Count)
				throw new InvalidOperationException();
			else if (Rows.Contains(row))
				throw new AlreadyExistException();
			else if (index < 0 || index > Rows.Count)
				throw new ArgumentOutOfRangeException();
			else
			{
				Rows.Insert(index, row);
				row.Table = this;

				row.Update();
				Update();
			}
		}

		public void AddRow(TableRow row)
		{
			InsertRow(Rows.Count, row);
		}

		/// <summary>
		/// Clearing Table unbinds each cell from its column; the cells stay in the row.
		/// </summary>
		public void RemoveRow(TableRow row)
		{
			int index = Rows.IndexOf(row);
			if (index < 0)
				throw new NotFoundException();

			Rows.RemoveAt(index);
			row.Table = null;

			Update();
		}


		/// <summary>
		/// index may equal Columns.Count to append.
		/// </summary>
		public void InsertColumn(int index, TableColumn column)
		{
			if (Columns.Contains(column))
				throw new AlreadyExistException();
			else if (index < 0 || index > Columns.Count)
				throw new ArgumentOutOfRangeException();
			else
			{
				Columns.Insert(index, column);
				column.Table = this;

				// The column's HeaderCell object itself goes into the header row, and each existing
				// row gets a cell read from CellTemplate, bound to its row and column.
				_HeaderRow.Cells.Insert(index, column.HeaderCell);
				column.HeaderCell.Row = _HeaderRow;
				column.HeaderCell.Column = column;
				column.HeaderCell.Update();

				foreach (TableRow row in this.Rows)
				{
					TableCell cell = column.CellTemplate;
					row.Cells.Insert(index, cell);
					cell.Row = row;
					cell.Column = column;
				}

				Update();
			}
		}

		public void AddColumn(TableColumn column)
		{
			InsertColumn(Columns.Count, column);
		}

		/// <summary>
		/// Removes the cell at the column's index from the header row and from every row, which
		/// relies on each row's cells lining up with Columns by position.
		/// </summary>
		public void RemoveColumn(TableColumn column)
		{
			int index = Columns.IndexOf(column);
			if (index < 0)
				throw new NotFoundException();

			Columns.RemoveAt(index);
			column.Table = null;

			_HeaderRow.Cells.RemoveAt(index);
			column.HeaderCell.Row = null;

			foreach (TableRow row in this.Rows)
			{
				row.Cells.RemoveAt(index);
			}

			Update();
		}


		/// <summary>
		/// Setting Size goes through SetSize, where OnResizing forces the preferred size anyway;
		/// SizeChanged fires only when that size differs from the current one.
		/// </summary>
		public void Update()
		{
			this.Size = GetPreferredSize();
		}

		/// <summary>
		/// Example: columns 50 and 70, rows 20 and 30 and a header of 25 give (120, 75). With no
		/// rows only the header height remains.
		/// </summary>
		public override SizeF GetPreferredSize()
		{
			SizeF preferredSize = new SizeF();
			foreach (TableColumn col in Columns)
				preferredSize.Width += col.Width;

			foreach (TableRow row in Rows)
				preferredSize.Height += row.Height;

			if (ShowHeader)
				preferredSize.Height += Header.Height;

			return preferredSize;
		}

		public override void Draw(Graphics g)
		{
			DrawGridLine(g);
			DrawContent(g);
		}

		/// <summary>
		/// Multiplies fonts, row minimum heights, column widths and header height by rate, e.g.
		/// rate 0.5 turns a 10-point font into 5 points and a 100-wide column into 50. Fonts are
		/// immutable, so each is rebuilt at the new size. Each column width change already runs
		/// OnColumnWidthChanged; the final Update recomputes the whole size.
		/// </summary>
		public void Scale(float rate)
		{
			foreach (var row in Rows)
			{
				foreach (TableCell cell in row.Cells)
				{
					TableTextCell textCell = cell as TableTextCell;
					if (textCell != null)
					{
						textCell.Font = new Font(textCell.Font.FontFamily, textCell.Font.Size * rate, textCell.Font.Style);
						PaddingF p = textCell.Padding;
						p.Scale(rate, rate);
					}
				}

				// The new minimum shows in Height only while AutoHeight is on, when Update
				// recomputes it from the cells.
				row.MinHeight *= rate;
				row.Update();
			}

			foreach (var column in this.Columns)
			{
				TableTextCell textCell = column.HeaderCell as TableTextCell;
				if (textCell != null)
				{
					textCell.Font = new Font(textCell.Font.FontFamily, textCell.Font.Size * rate, textCell.Font.Style);
					textCell.Padding.Scale(rate, rate);
				}

				column.Width *= rate;
			}

			this.Header.MinHeight *= rate;
			this.Header.Update();

			this.Update();
		}


		/// <summary>
		/// Horizontal lines run along the top edge, under the header, under each row except the
		/// last, and along area.Bottom. Example: top 0, header 20 and rows of 30 and 30 give lines
		/// at 0, 20, 50 and 80. Vertical lines follow the same pattern with column widths.
		/// </summary>
		private void DrawGridLine(Graphics g)
		{
			RectangleF area = RectangleToCanvas(ClientBounds);
			PointF p1 = area.Location;
			PointF p2 = new PointF(area.Right, area.Top);

			g.DrawLine(Pens.Black, p1, p2); // top.
			if (ShowHeader)
			{
				p1.Y += Header.Height;
				p2.Y += Header.Height;
				g.DrawLine(Pens.Black, p1, p2);
			}

			for(int i = 0; i < Rows.Count - 1; i++)
			{
				p1.Y += Rows[i].Height;
				p2.Y += Rows[i].Height;
				g.DrawLine(Pens.Black, p1, p2);
			}

			p1.Y = p2.Y = area.Bottom;
			g.DrawLine(Pens.Black, p1, p2); // bottom.

			p1 = area.Location;
			p2 = new PointF(area.Left, area.Bottom);
			g.DrawLine(Pens.Black, p1, p2); // left.

			for (int i = 0; i < Columns.Count - 1; i++)
			{
				p1.X += Columns[i].Width;
				p2.X += Columns[i].Width;
				g.DrawLine(Pens.Black, p1, p2);
			}

			p1.X = p2.X = area.Right;
			g.DrawLine(Pens.Black, p1, p2); // right.
		}

		/// <summary>
		/// Cells draw from their top-left corner in canvas coordinates. X returns to the table's
		/// left edge for each row, and Y advances by the row height. Header cells come from the
		/// columns, body cells from each row's Cells, so the two must line up by position.
		/// </summary>
		private void DrawContent(Graphics g)
		{
			PointF loc = PointToCanvas(PointF.Empty);
			float left = loc.X;

			if (ShowHeader)
			{
				foreach (var col in Columns)
				{
					col.HeaderCell.Draw(g, loc);
					loc.X += col.Width;
				}

				loc.Y += Header.Height;
			}

			foreach (var row in Rows)
			{
				loc.X = left;

				foreach (var cell in row.Cells)
				{
					cell.Draw(g, loc);
					loc.X += cell.Width;
				}

				loc.Y += row.Height;
			}
		}

		/// <summary>
		/// Only vertical splitting works; Horizontaly throws. After the header height is taken off,
		/// rows are counted while they still fit, so s is the number of whole rows that fit.
		/// Example: distance 100, header 20, rows of 30: 80, 50, 20, then -10 at row 2, so Item1
		/// gets rows 0 and 1 and Item2 the rest. If every row fits, Item2 has no rows.
		/// </summary>
		public override SplitResult Split(float distance, SplitMode mode)
		{
			if (mode == SplitMode.Horizontaly)
				throw new NotSupportedException();

			if (ShowHeader)
				distance -= Header.Height;

			int s = 0;
			for (; s < Rows.Count; s++)
			{
				distance -= Rows[s].Height;
				if (distance < 0)
					break;
			}

			SplitResult r = new SplitResult();
			r.Item1 = this.SubTable(0, s, 0, this.Columns.Count);
			r.Item2 = this.SubTable(s, this.Rows.Count - s, 0, this.Columns.Count);
			return r;
		}

		/// <summary>
		/// Columns go in before rows because InsertRow requires each row's cell count to equal
		/// Columns.Count, and because t has no rows yet, InsertColumn adds no template cells. The
		/// column and row objects themselves are inserted, so their Table is rebound to t and the
		/// header cells join t's header row.
		/// </summary>
		public TableElement SubTable(int rowIndex, int rowCount, int colIndex, int colCount)
		{
			TableElement t = new TableElement();
			t.ShowHeader = ShowHeader;
			t.GridLineStyle = GridLineStyle;
			t.BorderStyle = BorderStyle;
			t.Header.MinHeight = Header.MinHeight;

			for (int c = 0; c < colCount; c++)
			{
				t.InsertColumn(c, Columns[colIndex + c]);
			}
			for (int r = 0; r < rowCount; r++)
			{
				t.InsertRow(r, Rows[rowIndex + r]);
			}

			t.Header.Update();
			t.Update();
			return t;
		}

		/// <summary>
		/// Ignores the request: any width or height set on a table becomes its preferred size.
		/// </summary>
		protected override void OnResizing(ResizingEventArgs e)
		{
			SizeF psize = GetPreferredSize();
			e.Width = psize.Width;
			e.Height = psize.Height;
		}

		/// <summary>
		/// Expects the column to be in Columns. The cells at its index are updated, each row
		/// re-measures its height, then the table size follows.
		/// </summary>
		protected internal virtual void OnColumnWidthChanged(TableColumn column)
		{
			int columnIndex = this.Columns.IndexOf(column);

			column.HeaderCell.Update();
			foreach (TableRow row in this.Rows)
			{
				row.Cells[columnIndex].Update();
				row.Update();
			}

			Update();
		}
	}

	/// <summary>
	/// Supplies a header cell and a cell template for its position, and holds the width the table
	/// reads.
	/// </summary>
	public abstract class TableColumn
	{
		private TableElement _Table;
		private float _Width;

		public abstract TableCell CellTemplate { get; }
		public abstract TableCell HeaderCell { get; }

		public TableElement Table
		{
			get { return _Table; }
			internal set { _Table = value; }
		}

		/// <summary>
		/// -1 outside a table; otherwise its position in Columns.
		/// </summary>
		public int Index
		{
			get
			{
				if (_Table == null)
					return -1;
				return _Table.Columns.IndexOf(this);
			}
		}

		public float Width
		{
			get { return _Width; }
			set { SetWidth(value); }
		}

		/// <summary>
		/// An equal value does nothing; otherwise the owning table, if any, re-measures cells, rows
		/// and its own size.
		/// </summary>
		protected void SetWidth(float value)
		{
			if (_Width != value)
			{
				_Width = value;
				if (_Table != null)
					_Table.OnColumnWidthChanged(this);
			}
		}

		internal void OnCellPreferredSizeChanged(TableCell tableCell)
		{
		}
	}

	public class TableRow
	{
		private TableCellCollection _Cells;
		private TableElement _Table;
		private float _Height;
		/// <summary>
		/// Floor for the automatic height.
		/// </summary>
		private float _MinHeight = 20;
		private bool _AutoHeight = true;

		public TableRow()
		{
			_Cells = new TableCellCollection();
		}

		public TableRow(TableElement owner)
		{
			_Table = owner;
			_Cells = new TableCellCollection();
		}

		/// <summary>
		/// Binds or unbinds each cell's Column by position. Binding needs at least as many cells as
		/// the table has columns, which InsertRow checks first.
		/// </summary>
		public TableElement Table
		{
			get { return _Table; }
			internal set
			{
				_Table = value;
				if (_Table != null)
				{
					for (int i = 0; i < _Table.Columns.Count; i++)
					{
						Cells[i].Column = _Table.Columns[i];
					}
				}
				else
				{
					for (int i = 0; i < Cells.Count; i++)
					{
						Cells[i].Column = null;
					}
				}
			}
		}

		public TableCellCollection Cells
		{
			get { return _Cells; }
		}

		public float Width
		{
			get { return (_Table != null) ? _Table.Width : 0; }
		}

		/// <summary>
		/// Writes have no effect while AutoHeight is on, because Update recomputes the height from
		/// the cells then.
		/// </summary>
		public float Height
		{
			get { return _Height; }
			set
			{
				if (!_AutoHeight)
					_Height = value;
			}
		}

		public int Index
		{
			get
			{
				if (_Table == null)
					return -1;
				return _Table.Rows.IndexOf(this);
			}
		}

		public bool AutoHeight
		{
			get { return _AutoHeight; }
			set
			{
				if (_AutoHeight != value)
				{
					_AutoHeight = value;
					Update();
				}
			}
		}

		public float MinHeight
		{
			get { return _MinHeight; }
			set
			{
				if (_MinHeight != value)
				{
					_MinHeight = value;
					Update();
				}
			}
		}

		public float PreferredHeight
		{
			get { return GetPreferredHeight(); }
		}

		/// <summary>
		/// Allowed only while the row is outside a table; Column stays null until the row joins one
		/// and the Table setter binds cells by position.
		/// </summary>
		public void InsertCell(int index, TableCell cell)
		{
			if (_Table != null)
				throw new InvalidOperationException();
			else if (Cells.Contains(cell))
				throw new AlreadyExistException();
			else
			{
				Cells.Insert(index, cell);
				cell.Row = this;
				cell.Column = null;
			}
		}

		/// <summary>
		/// Allowed only outside a table; a cell not in the row gives index -1, and RemoveAt throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void RemoveCell(TableCell cell)
		{
			if (_Table != null)
				throw new InvalidOperationException();
			else
			{
				int index = Cells.IndexOf(cell);
				Cells.RemoveAt(index);
			}
		}

		public void AddCell(TableCell cell)
		{
			InsertCell(Cells.Count, cell);
		}


		/// <summary>
		/// The largest cell preferred height, never below MinHeight; e.g. MinHeight 20 with cells
		/// at 15 and 32 gives 32.
		/// </summary>
		public float GetPreferredHeight()
		{
			float h = _MinHeight;
			foreach (TableCell cell in Cells)
			{
				h = Math.Max(h, cell.PreferredSize.Height);
			}
			return h;
		}

		/// <summary>
		/// Manual heights are kept, and the cells update afterwards whether or not the height
		/// changed.
		/// </summary>
		protected internal void Update()
		{
			if (_AutoHeight)
				_Height = PreferredHeight;

			foreach (TableCell cell in this.Cells)
			{
				cell.Update();
			}
		}

		internal void OnCellPreferredSizeChanged(TableCell tableCell)
		{
			Update();
		}
	}

	public abstract class TableCell
	{
		private TableRow _Row;
		private TableColumn _Column;

		/// <summary>
		/// Two units on every side by default.
		/// </summary>
		private PaddingF _Padding = new PaddingF(2);
		private SizeF _PreferredSize = Size.Empty;
		private ContentAlignment _ContentAlignment = ContentAlignment.MiddleCenter;

		/// <summary>
		/// Width and Height come from the bound column and row; an unbound cell measures 0 by 0.
		/// </summary>
		public float Width
		{
			get { return (_Column != null) ? _Column.Width : 0; }
		}

		public float Height
		{
			get { return (_Row != null) ? _Row.Height : 0; }
		}

		public abstract object Value
		{
			get;
			set;
		}

		public TableRow Row
		{
			get { return _Row; }
			internal set { _Row = value; }
		}

		public TableColumn Column
		{
			get { return _Column; }
			internal set { _Column = value; }
		}

		public PaddingF Padding
		{
			get { return _Padding; }
			set
			{
				if (_Padding != value)
				{
					_Padding = value;
					OnPaddingChanged();
				}
			}
		}

		public ContentAlignment ContentAlignment
		{
			get { return _ContentAlignment; }
			set { _ContentAlignment = value; }
		}

		public SizeF PreferredSize
		{
			get { return _PreferredSize; }
			// Subclasses set this when they measure their content. A change notifies the column
			// and the row, and the row then recomputes its height.
			protected set
			{
				if (_PreferredSize != value)
				{
					_PreferredSize = value;
					OnPreferredSizeChanged();
				}
			}
		}

		/// <summary>
		/// Subclasses re-measure here; the base does nothing.
		/// </summary>
		protected internal virtual void Update()
		{
		}

		protected virtual void OnPreferredSizeChanged()
		{
			if (_Column != null)
				_Column.OnCellPreferredSizeChanged(this);

			if (_Row != null)
				_Row.OnCellPreferredSizeChanged(this);
		}

		protected virtual void OnPaddingChanged()
		{
		}

		/// <summary>
		/// location is the cell's top-left corner in canvas coordinates.
		/// </summary>
		internal virtual void Draw(Graphics g, PointF location)
		{
		}
	}

	/// <summary>
	/// Read-only to public callers; the protected internal Insert and RemoveAt change the wrapped
	/// list. First and Last return null when empty.
	/// </summary>
	public class TableRowCollection : System.Collections.ObjectModel.ReadOnlyCollection<TableRow>
	{
		public TableRowCollection() : base(new System.Collections.Generic.List<TableRow>())
		{

		}

		public TableRow First
		{
			get { return (Items.Count > 0) ? Items[0] : null; }
		}

		public TableRow Last
		{
			get { return (Items.Count > 0) ? Items[Items.Count - 1] : null; }
		}

		protected internal new void Insert(int index, TableRow elem)
		{
			Items.Insert(index, elem);
		}

		protected internal void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}
	}

	/// <summary>
	/// Same read-only pattern, for columns.
	/// </summary>
	public class TableColumnCollection : System.Collections.ObjectModel.ReadOnlyCollection<TableColumn>
	{
		public TableColumnCollection()
			: base(new System.Collections.Generic.List<TableColumn>())
		{

		}

		public TableColumn First
		{
			get { return (Items.Count > 0) ? Items[0] : null; }
		}

		public TableColumn Last
		{
			get { return (Items.Count > 0) ? Items[Items.Count - 1] : null; }
		}

		protected internal new void Insert(int index, TableColumn elem)
		{
			Items.Insert(index, elem);
		}

		protected internal void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}
	}

	/// <summary>
	/// Same read-only pattern, for the cells of a row.
	/// </summary>
	public class TableCellCollection : System.Collections.ObjectModel.ReadOnlyCollection<TableCell>
	{
		public TableCellCollection()
			: base(new System.Collections.Generic.List<TableCell>())
		{

		}

		public TableCell First
		{
			get { return (Items.Count > 0) ? Items[0] : null; }
		}

		public TableCell Last
		{
			get { return (Items.Count > 0) ? Items[Items.Count - 1] : null; }
		}

		protected internal new void Insert(int index, TableCell elem)
		{
			Items.Insert(index, elem);
		}

		protected internal void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}
	}
}
