/*
 * Dialog that moves column entries between an available list and a selected list and reorders the
 * selected ones; the caller reads SelectedItems after OK. Columns already selected, matched by
 * PropId, are left out of the available list, so none shows in both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Printing
{
	/// <summary>
	/// Chooses the printed columns of the channel table and their order.
	/// </summary>
	public class SelectColumnsDialog : Form
	{
		ListBox Available = new ListBox();
		ListBox Selected = new ListBox();

		public SelectColumnsDialog(ColumnCollection available, ColumnCollection selected)
		{
			Text = "Select Columns";
			ClientSize = new Size(420, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Available.SetBounds(8, 8, 160, 250);
			Selected.SetBounds(252, 8, 160, 250);
			foreach (ColumnInfo column in selected)
				Selected.Items.Add(column);
			foreach (ColumnInfo column in available)
				if (!selected.Contains(column.PropId))
					Available.Items.Add(column);
			Controls.Add(Available);
			Controls.Add(Selected);
			AddButton(">", 176, 60, delegate { Move(Available, Selected); });
			AddButton("<", 176, 92, delegate { Move(Selected, Available); });
			AddButton("Up", 176, 140, delegate { Shift(-1); });
			AddButton("Down", 176, 172, delegate { Shift(1); });
			Button ok = AddButton("OK", 256, 268, null);
			ok.DialogResult = DialogResult.OK;
			Button cancel = AddButton("Cancel", 337, 268, null);
			cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = ok;
			CancelButton = cancel;
		}

		Button AddButton(string text, int x, int y, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			// Short captions get a narrower button: ">", "<", "Up" and "OK" are 68 wide, while
			// "Down" and "Cancel" are 75.
			button.SetBounds(x, y, text.Length > 2 ? 75 : 68, 23);
			if (click != null) button.Click += click;
			Controls.Add(button);
			return button;
		}

		static void Move(ListBox from, ListBox to)
		{
			object item = from.SelectedItem;
			// With nothing selected the click does nothing; a moved item goes to the end of the
			// other list.
			if (item == null) return;
			from.Items.Remove(item);
			to.Items.Add(item);
		}

		void Shift(int step)
		{
			int index = Selected.SelectedIndex;
			// Refuses moves past either end, e.g. Up on index 0 or Down on the last item.
			if (index < 0 || index + step < 0 || index + step >= Selected.Items.Count) return;
			object item = Selected.Items[index];
			Selected.Items.RemoveAt(index);
			Selected.Items.Insert(index + step, item);
			// Keeping the moved item selected lets repeated clicks carry it further.
			Selected.SelectedIndex = index + step;
		}

		public ColumnCollection SelectedItems
		{
			get
			{
				// A new collection in the list's current order, so the caller gets the user's
				// ordering.
				ColumnCollection columns = new ColumnCollection();
				foreach (ColumnInfo column in Selected.Items)
					columns.Add(column);
				return columns;
			}
		}
	}
}
