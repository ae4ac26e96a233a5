/*
 * Turns an existing form into a print preview window and back again. Show stores the form's menu
 * and child controls, clears the form, installs a File menu with Print and Close, and docks the
 * preview control over the whole client area. While the preview is shown, closing the form only
 * leaves the preview. Close removes the preview control, puts the stored children and menu back
 * and lets the form close normally again. The Print item forwards clicks to PrintHandler.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;



namespace QuareLix
{
	/// <summary>
	/// Summary description for FormPrintPreviewHost.
	/// </summary>
	public class FormPrintPreviewHostHandler : IPrintPreviewHost
	{
		private Form			mHostForm;
		private ArrayList		mChildControls;
		private MainMenu		mMainMenu;
		private MainMenu		mPrintPreviewMenu;
		private MenuItem		mPrintMenuItem;
		private MenuItem		mPrintSetupMenuItem;
		private Control			mPrintPreviewControl;
		private EventHandler	mPrintPreviewCloseHandler;
		private	CancelEventHandler mCancelEventHandler;
		private EventHandler	mLocalPrintEventHandler;
		private EventHandler	mLocalPrintSetupEventHandler;
		private EventHandler	mExternalPrintHandler;
		private EventHandler	mExternalPrintSetupHandler;

		/// <summary>
		/// The delegates are built once here and reused each time Show and Close attach and detach
		/// them.
		/// </summary>
		public FormPrintPreviewHostHandler(Form hostForm)
		{
			mHostForm = hostForm;
			mPrintPreviewCloseHandler = new EventHandler(PrintPreview_Close);
			mCancelEventHandler = new CancelEventHandler(mHostForm_Closing);
			mLocalPrintEventHandler = new EventHandler(printItem_Click);
			mLocalPrintSetupEventHandler = new EventHandler(printSetupItem_Click);
		}

		public EventHandler PrintHandler
		{
			get
			{
				return mExternalPrintHandler;
			}
			set
			{
				// The Print item's Enabled state follows whether a handler is set, but only once
				// the preview menu has been created.
				if (PrintHandler != value)
				{
					mExternalPrintHandler = value;
					if (mPrintMenuItem != null)
						mPrintMenuItem.Enabled = (PrintHandler != null);
				}
			}
		}

		public EventHandler PrintSetupHandler
		{
			get
			{
				return mExternalPrintSetupHandler;
			}
			set
			{
				if (PrintSetupHandler != value)
				{
					mExternalPrintSetupHandler = value;
					if (mPrintSetupMenuItem != null)
						mPrintSetupMenuItem.Enabled = (PrintSetupHandler != null);
				}
			}
		}
		#region Implementation of IPrintPreviewHost
		/// <summary>
		/// Children are stored and cleared before the preview control is parented; in the other
		/// order, Controls.Clear would also remove the preview control.
		/// </summary>
		void IPrintPreviewHost.Show(Control printPreviewControl)
		{
			mPrintPreviewControl = printPreviewControl;
			RemoveFormMenu();
			RemoveFormChilds();
			AddPrintPreviewMenu();
			mPrintPreviewControl.Parent = mHostForm;
			mPrintPreviewControl.Dock = DockStyle.Fill;			
			mPrintPreviewControl.BringToFront();
			// While hooked, a close request on the form runs mHostForm_Closing, which leaves the
			// preview and cancels the close.
			mHostForm.Closing += mCancelEventHandler;
		}

		void IPrintPreviewHost.Close()
		{
			// Unhooking first lets later close requests close the form as usual.
			mHostForm.Closing -= mCancelEventHandler;
			RestorePreviousChilds();
			RestoreOldMenu();
			mHostForm.Update();		
		}
		#endregion
		#region Private methods
		private void RemoveFormMenu()
		{
			if (mHostForm != null)
			{
				// Only the reference is kept here; AddPrintPreviewMenu replaces the form's menu
				// afterwards.
				mMainMenu = mHostForm.Menu;
			}
		}
		
		private void RestoreOldMenu()
		{
			// Under Mono a menu swap sets the window back to its designer size; it keeps its size.
			System.Drawing.Size size = mHostForm.Size;
			mHostForm.Menu = mMainMenu;
			mHostForm.Size = size;
		}

		private void AddPrintPreviewMenu()
		{
			if (mHostForm != null)
			{
				mPrintPreviewMenu = new MainMenu();
				MenuItem fileMenu = new MenuItem("&File");
				mPrintPreviewMenu.MenuItems.Add(fileMenu);
				
				mPrintMenuItem = new MenuItem("&Print", mLocalPrintEventHandler);
				mPrintMenuItem.Shortcut = Shortcut.CtrlP;
				mPrintMenuItem.ShowShortcut = true;
				fileMenu.MenuItems.Add(mPrintMenuItem);

				MenuItem closeItem = new MenuItem("&Close", mPrintPreviewCloseHandler);
				closeItem.Shortcut = Shortcut.AltF4;
				closeItem.ShowShortcut = true;
				fileMenu.MenuItems.Add(closeItem);

				// Size is kept around the menu swap, as in RestoreOldMenu.
				System.Drawing.Size size = mHostForm.Size;
				mHostForm.Menu = mPrintPreviewMenu;
				mHostForm.Size = size;
			}
		}

		private void RestorePreviousChilds()
		{
			mPrintPreviewControl.Parent = null;
			// The list is null when the form had no children when the preview was first shown.
			if (mChildControls == null)
				return;
			foreach (Control ctrl in mChildControls)
			{
				mHostForm.Controls.Add(ctrl);
			}
		}

		private void RemoveFormChilds()
		{
			if (mHostForm != null && mHostForm.Controls.Count > 0)
			{
				mChildControls = new ArrayList();

				// Controls are copied out before Clear, so the stored list still holds them after
				// the form is emptied.
				foreach (Control ctrl in mHostForm.Controls)
				{
					mChildControls.Add(ctrl);
				}

				mHostForm.Controls.Clear();
			}
		}

		private void printItem_Click(object sender, EventArgs e)
		{
			if (PrintHandler != null)
				PrintHandler(sender, e);
		}

		private void printSetupItem_Click(object sender, EventArgs e)
		{
			if (PrintSetupHandler != null)
				PrintSetupHandler(sender, e);
		}
		#endregion
		#region Events
		private void PrintPreview_Close(object sender, EventArgs e)
		{
			((IPrintPreviewHost)this).Close();
		}
		private void mHostForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			((IPrintPreviewHost)this).Close();
			// Cancelling keeps the form open, so the first close request only leaves the preview.
			e.Cancel = true;
		}
		#endregion
	}
}
