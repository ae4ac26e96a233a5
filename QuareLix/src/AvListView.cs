/*
 * Lets an outside handler veto selection changes in a list view: once SetChangeHandler supplies an
 * IAllowChanges, left mouse button presses and key presses reach normal list view handling only
 * when AllowSelectionChange approves them.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace QuareLix
{
	public class AvListView : System.Windows.Forms.ListView
	{
		private const int WM_LBUTTONDOWN = 0x0201;
		private const int WM_KEYDOWN = 0x0100;

		private IAllowChanges mIAllowChanges;

		public AvListView()
		{
			InitializeComponent();
			
			mIAllowChanges = null;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		/// <summary>
		/// Passing null clears the handler and restores normal behaviour.
		/// </summary>
		public void SetChangeHandler(IAllowChanges allowChanges)
		{
			mIAllowChanges = allowChanges;
		}

		protected override void WndProc(ref Message m)
		{
			// With no handler set, or for any other message, everything passes to the base
			// unchanged; a refused message is simply dropped.
			if ((mIAllowChanges != null) &&((m.Msg == WM_LBUTTONDOWN)|| (m.Msg == WM_KEYDOWN )))
			{
				if (mIAllowChanges.AllowSelectionChange(this))
				{
					base.WndProc (ref m);
				}
				else
				{
					//ignore the events, fake that the message is processed
				}
			}
			else
			{
				base.WndProc (ref m);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	}
}
