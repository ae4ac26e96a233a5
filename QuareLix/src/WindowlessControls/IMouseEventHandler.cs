using System;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Implement this interface to get window-like control behavour.
	/// </summary>
	/// <remarks>
	/// Implementation is up to the control.
	/// </remarks>
	public interface IMouseEventHandler
	{
		/// <summary>
		/// This method receives all mouse move events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseMove(MouseEventArgs e);
		
		/// <summary>
		/// This method receives all mouse down events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseDown(MouseEventArgs e);
		
		/// <summary>
		/// This method receives all mouse up events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseUp(MouseEventArgs e);
		
		/// <summary>
		/// This method receives all mouse wheel events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseWheel(MouseEventArgs e);
		
		/// <summary>
		/// This method receives all mouse leave events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseLeave(EventArgs e);
		
		/// <summary>
		/// This method receives all click events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnClick(EventArgs e);
		
		/// <summary>
		/// This method receives all double click events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnDoubleClick(EventArgs e);
		
		/// <summary>
		/// This method receives all mouse hover events of the windows container.
		/// </summary>
		/// <param name="e">Object that contains the event data.</param>
		/// <returns><B>true</B> if the event must continue to be raised on referred control, otherwise it returns <B>false</B>.</returns>
		bool OnMouseHover(EventArgs e);
	}
}
