/*
 * A table column whose cells show text and share one measuring Graphics. It owns a single header
 * cell with a bold font, and CellTemplate builds a new text cell on every read.
 */
using System.Drawing;

namespace Ralroro.NetFxLib.Drawing
{
	public class TableTextColumn : TableColumn
	{
		private Graphics _measureGraphics;
		private TableTextCell _HeaderCell;
		public TableTextColumn(Graphics measureGraphics)
		{
			_measureGraphics = measureGraphics;
			_HeaderCell = new TableTextCell( measureGraphics );
			// The bold header font copies the family and size of the cell's current font.
			_HeaderCell.Font = new Font( _HeaderCell.Font.FontFamily, _HeaderCell.Font.Size, FontStyle.Bold );
		}
		public TableTextColumn(string caption, float width, Graphics measureGraphics)
		{
			_measureGraphics = measureGraphics;
			_HeaderCell = new TableTextCell( measureGraphics );
			this.Width = width;
			_HeaderCell.Text = caption;
			_HeaderCell.Font = new Font( _HeaderCell.Font.FontFamily, _HeaderCell.Font.Size, FontStyle.Bold );
		}
		public Graphics MeasureGraphics
		{
			get
			{
				return _measureGraphics;
			}
			set
			{
				_measureGraphics = value;
				// Keeps the header cell in step; cells already built from CellTemplate keep the
				// Graphics they were given.
				_HeaderCell.MeasureGraphics = value;
			}
		}
		public string HeaderText
		{
			get
			{
				return _HeaderCell.Text;
			}
			set
			{
				_HeaderCell.Text = value;
			}
		}
		public Font HeaderFont
		{
			get
			{
				return _HeaderCell.Font;
			}
			set
			{
				_HeaderCell.Font = value;
			}
		}
		public override TableCell CellTemplate
		{
			get
			{
				return new TableTextCell( _measureGraphics );
			}
		}

		public override TableCell HeaderCell
		{
			get
			{
				return _HeaderCell;
			}
		}
	}
}
