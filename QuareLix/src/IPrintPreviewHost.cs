using System.Windows.Forms;

namespace QuareLix
{
	/// <summary>
	/// Host that shows a print preview control.
	/// </summary>
	public interface IPrintPreviewHost
	{
		/// <summary>
		/// Shows the given print preview control.
		/// </summary>
		/// <param name="printPreviewControl">The print preview control.</param>
		void Show(Control printPreviewControl);

		/// <summary>
		/// Closes the host.
		/// </summary>
		void Close();
	}
}
