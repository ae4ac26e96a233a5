/*
 * Delegates for list item mouse events and for sub-item edit notifications.
 */
using System.Windows.Forms;

namespace SystemEditor.Controls
{
	public delegate void ItemEventHandler(ListViewItem item, MouseEventArgs e);

	public delegate void SubItemEditHandler(object sender, SubItemEditArgs e);
}
