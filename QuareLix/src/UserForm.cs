/*
 * A base form that persists its window placement through ObroTo.ApplicationSettings, under a key
 * built from the form type's settings path plus FormSaveSectionName. OnLoad restores the saved
 * bounds and a maximized state, and OnClosing saves them. The move and resize overrides refresh
 * mNonMaximizedBounds only in the Normal state, so the bounds that get saved are the last ones
 * seen while the window was neither maximized nor minimized.
 */
using System;
using System.Drawing;

namespace QuareLix
{
	public class UserForm : System.Windows.Forms.Form
	{
		#region Constructor
		public UserForm()
		{
			// Seeds the remembered bounds so that a form closed before any move or resize still
			// has a rectangle to save.
			mNonMaximizedBounds = this.Bounds;
		}
		#endregion

		#region Protected methods
		/// <summary>
		/// This is the key segment under which placement is stored. It defaults to the form's Name,
		/// so instances with the same type and Name share one stored placement.
		/// </summary>
		protected virtual string FormSaveSectionName
		{
			get
			{
				return this.Name;
			}
		}

		protected virtual void RestoreWindowProperties()
		{
			Rectangle lScreenSize = new Rectangle(0, 0, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Width, System.Windows.Forms.SystemInformation.PrimaryMonitorSize.Height);


			Rectangle lBounds = Bounds;
			// The current Bounds are passed along with the key. A null or non-Rectangle result
			// leaves them unchanged.
			object lData = ObroTo.ApplicationSettings.GetObject(lBounds, ObroTo.ApplicationSettings.GetTypeXmlPath(this.GetType()) + FormSaveSectionName + @"/Bounds");
			if (lData != null && lData is Rectangle)
			{
				lBounds = (Rectangle)lData;
			}

			// Stored bounds that fall entirely outside the primary monitor's rectangle are
			// ignored, and the form keeps its current bounds.
			if (lScreenSize.IntersectsWith(lBounds))
			{
				Bounds = lBounds;
			}

			System.Windows.Forms.FormWindowState lWindowState = System.Windows.Forms.FormWindowState.Normal;

			lData = ObroTo.ApplicationSettings.GetObject(lWindowState, ObroTo.ApplicationSettings.GetTypeXmlPath(this.GetType()) + FormSaveSectionName + @"/WindowState");

			if (lData != null && lData is System.Windows.Forms.FormWindowState)
			{
				lWindowState = (System.Windows.Forms.FormWindowState)lData;
			}
			
			// Only Maximized is applied. A stored Minimized or Normal state leaves WindowState as
			// it is, so this method never reopens a form minimized.
			if (lWindowState == System.Windows.Forms.FormWindowState.Maximized)
			{
				WindowState = lWindowState;
			}

		}
		protected virtual void SaveWindowProperties()
		{
			// Saves mNonMaximizedBounds rather than Bounds. A form closed while maximized
			// therefore restores its normal size first and then maximizes.
			ObroTo.ApplicationSettings.SetObject(ObroTo.ApplicationSettings.GetTypeXmlPath(this.GetType()) + FormSaveSectionName + @"/Bounds", mNonMaximizedBounds);
			ObroTo.ApplicationSettings.SetObject(ObroTo.ApplicationSettings.GetTypeXmlPath(this.GetType()) + FormSaveSectionName + @"/WindowState", WindowState);
		}
		#endregion

		#region Overrides
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Skips the update while maximized or minimized, so the remembered normal bounds are
			// not overwritten by the maximized rectangle.
			if (WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				mNonMaximizedBounds = this.Bounds;
			}
		}
		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			if (WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				mNonMaximizedBounds = this.Bounds;
			}
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);


			RestoreWindowProperties();

		}
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);

			SaveWindowProperties();
		}
		#endregion

		#region Private members
		private System.Drawing.Rectangle mNonMaximizedBounds;
		#endregion

	}
}
