using System;
using System.Windows.Forms;

namespace QuareLix
{
	/// <summary>
	/// Object that holds the cursor shown over it.
	/// </summary>
	public interface ICursorHolder
	{
		/// <summary>
		/// Gets or sets the cursor.
		/// </summary>
		Cursor Cursor { get; set; }
	}
}
