/*
 * Declares the handler signature used to raise error notifications that carry an ErrorEventArgs.
 */
using System.Windows.Forms;


namespace SystemEditor.AT2500Comm
{
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
}
