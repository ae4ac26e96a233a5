/*
 * Adds three state flags to the standard button for subclasses to read while painting: Active, set
 * by callers with a repaint on change; Pressed, true from mouse down to mouse up; and Pointed,
 * true while the mouse is over it, with a repaint on enter and leave.
 */
using System;
using System.Windows.Forms;

namespace QuareLix.Docking
{
	/// <summary>
	/// Summary description for BaseButton.
	/// </summary>
	public class BaseButton : System.Windows.Forms.Button
	{
		private bool mActive = false;
		private bool mPressed = false;
		private bool mOver = false;

		public BaseButton() : base()
		{
		}

		#region Properties
		public bool Active
		{ 
			get { return mActive; }
			set
			{
				if(mActive != value)
				{
					mActive = value;
					OnActiveChanged(EventArgs.Empty);
				}
			}
		}

		public bool Pressed
		{
			get { return mPressed; }
		}

		public bool Pointed
		{
			get { return mOver; }
		}
		#endregion

		#region Methods

		private void OnActiveChanged(EventArgs e)
		{
			this.Refresh();
		}
		#endregion

		#region Events

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			mPressed = true;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			mPressed = false;
		}

		/// <summary>
		/// Set before the base call so MouseEnter handlers already read Pointed as true.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			mOver = true;

			base.OnMouseEnter (e);

			this.Refresh();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			mOver = false;

			base.OnMouseLeave (e);

			this.Refresh();
		}
		#endregion
	}
}
