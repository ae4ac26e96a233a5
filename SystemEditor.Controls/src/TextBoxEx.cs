/*
 * Delegate for text-change notifications that carry TextChangedEventArgs.
 */
using System.Windows.Forms;

namespace SystemEditor.Controls
{
	public delegate void TextChangedHandler(object sender, TextChangedEventArgs e);
}
