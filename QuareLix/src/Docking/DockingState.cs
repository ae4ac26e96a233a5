using System.Windows.Forms;

namespace QuareLix.Docking
{
	/// <summary>
	/// This is the Docking State that you want to set the window.
	/// </summary>
	public enum DockingState
	{ 
		/// <summary>
		/// Floating window that always shows over other windows. You can move the window and is sizable.
		/// </summary>
		Floating,
		/// <summary>
		/// The window is docked to one side of the parent window or the desktop. 
		/// </summary>
		Docked,
		/// <summary>
		/// The window is tabbed to another window, showing only one tabbed window at a time. 
		/// </summary>
		Tabbed,
		/// <summary>
		/// The window appears as drawer when moused over with a little tab on one side where you can pop it up.
		/// </summary>
		Drawer,
		/// <summary>
		/// No docking at all. The window shows as normal window. 
		/// </summary>
		None
	}
}
