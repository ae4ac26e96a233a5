#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace QuareLix.Docking
{
	/// <summary>
	/// Represents a Panel Header.
	/// </summary>

	public class DockingPanelHeader : System.Windows.Forms.Label
	{
		#region Event Declarations
		/// <summary>
		/// Occurs when the active state changes.
		/// </summary>
		public event EventHandler ActiveChanged;
		/// <summary>
		/// Occurs when the close button is clicked.
		/// </summary>
		public event EventHandler CloseClick;
		/// <summary>
		/// Occurs when the pin button is clicked.
		/// </summary>
		public event EventHandler PinClick;
		
		#endregion
		
		#region Enumarations
		/// <summary>
		/// Describes the besavior of the header button
		/// </summary>
		public enum HeaderStyles {Floating, Docked};
		#endregion
		
		#region Control Declarations
		private HeaderButton buttonPin;
		private HeaderButton buttonDockingClose;
		private CaptionButton buttonFloatingClose;
		#endregion

		#region Private Members
		
		/// <summary>
		/// Stores the status of this header, true will be active - selected.
		/// </summary>
		private bool mActiveState = false;
		/// <summary>
		/// Stores the reference to the close button handler.
		/// </summary>
		private EventHandler mCloseEventHandler;
		/// <summary>
		/// Stores the reference to the pin button handler.
		/// </summary>
		private EventHandler mPinEventHandler;
		/// <summary>
		/// Stores the header style.
		/// </summary>
		private HeaderStyles mHeaderStyle = HeaderStyles.Docked;
		/// <summary>
		/// Stores the actived header background color.
		/// </summary>
		private Color mActiveColor = System.Drawing.SystemColors.ActiveCaption;
		/// <summary>
		/// Stores the actived header text color.
		/// </summary>
		private Color mActiveTextColor = System.Drawing.SystemColors.ActiveCaptionText;
		/// <summary>
		/// Stores the inactived header background color.
		/// </summary>
		private Color mInactiveColor = System.Drawing.SystemColors.Control;
		/// <summary>
		/// Stores the inactived header text color.
		/// </summary>
		private Color mInactiveTextColor = System.Drawing.SystemColors.ControlText;
		
		#endregion
		#region Properties
		
		/// <summary>
		/// Gets or sets the header style.
		/// </summary>
		public HeaderStyles HeaderStyle
		{
			get { return mHeaderStyle; }
			set
			{
				mHeaderStyle = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Active state of header button reflecting the behavor of whole palate.
		/// If active, the header button color matches palate title bar color.
		/// </summary>
		[Browsable(false)]
		public bool Active 
		{
			get { return mActiveState; }
			set 
			{
				if (mActiveState != value)
				{
					mActiveState = value;
					// Colours are applied only on a real change; the constructor relies on this,
					// setting Active to false while it is already false, so no colour is applied
					// there.
					if (Active)
					{
						this.BackColor = ActiveColor;
						this.ForeColor = ActiveTextColor;
					}
					else
					{
						this.BackColor = InactiveColor;
						this.ForeColor = InactiveTextColor;
					}
					// buttonFloatingClose must already exist here, so InitializeComponent has to
					// run before Active is first changed.
					buttonFloatingClose.Active = Active;
					OnActiveChanged(EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the Actived header background color.
		/// </summary>
		[Browsable(true)]
		public Color ActiveColor
		{
			get { return mActiveColor; }
			set 
			{
				mActiveColor = value;
				if (Active)
				{
					// Only the colour of the current state is applied to the control right away;
					// the other one is used when the state next switches.
					this.BackColor = mActiveColor;
				}
			}
		}
		/// <summary>
		/// Gets or sets the Actived header text color.
		/// </summary>
		[Browsable(true)]
		public Color ActiveTextColor
		{
			get { return mActiveTextColor; }
			set
			{
				mActiveTextColor = value;
				if (Active)
				{
					this.ForeColor = mActiveTextColor;
				}
			}
		}
		/// <summary>
		/// Gets or sets the inactive header background color.
		/// </summary>
		[Browsable(true)]
		public Color InactiveColor
		{
			get { return mInactiveColor; }
			set 
			{
				mInactiveColor = value;
				if (!Active)
				{
					this.BackColor = mInactiveColor;
				}
			}
		}
		/// <summary>
		/// Gets or sets the inactive header text color.
		/// </summary>
		[Browsable(true)]
		public Color InactiveTextColor
		{
			get { return mInactiveTextColor; }
			set
			{
				mInactiveTextColor = value;
				if (!Active)
				{
					this.ForeColor = mInactiveTextColor;
				}
			}
		}
		
		#endregion
		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DockingPanelHeader()
		{
			// The handlers must be created before InitializeComponent, which subscribes them;
			// created afterwards, the subscriptions would be null and do nothing.
			mCloseEventHandler = new EventHandler(buttonClose_Click);
			mPinEventHandler = new EventHandler(buttonPin_Click);

			InitializeComponent();
			// This does not change the state (it is already false), so no colours are applied and
			// no event is raised.
			Active = false;
		}
		#endregion
    
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonPin = new QuareLix.Docking.HeaderButton();
			this.buttonDockingClose = new QuareLix.Docking.HeaderButton();
			this.buttonFloatingClose = new QuareLix.Docking.CaptionButton();
			// 
			// buttonPin
			// 
			this.buttonPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonPin.Location = new System.Drawing.Point(254, 2);
			this.buttonPin.Name = "buttonPin";
			this.buttonPin.Size = new System.Drawing.Size(16, 16);
			this.buttonPin.TabIndex = 0;
			this.buttonPin.Visible = false;
			this.buttonPin.Click += mPinEventHandler;
			// 
			// buttonDockingClose
			// 
			this.buttonDockingClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDockingClose.Location = new System.Drawing.Point(272, 2);
			this.buttonDockingClose.Name = "buttonDockingClose";
			this.buttonDockingClose.Size = new System.Drawing.Size(16, 16);
			this.buttonDockingClose.TabIndex = 0;
			this.buttonDockingClose.Visible = false;
			this.buttonDockingClose.Click += mCloseEventHandler;
			// 
			// buttonFloatingClose
			// 
			this.buttonFloatingClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonFloatingClose.Location = new System.Drawing.Point(272, 3);
			this.buttonFloatingClose.CaptionButtonType = System.Windows.Forms.CaptionButton.Close;
			this.buttonFloatingClose.Name = "buttonFloatingClose";
			this.buttonFloatingClose.Size = new System.Drawing.Size(15, 15);
			this.buttonFloatingClose.TabIndex = 0;
			this.buttonFloatingClose.Visible = true;
			this.buttonFloatingClose.Click += mCloseEventHandler;
			// 
			// this
			// 
			this.Size = new System.Drawing.Size(292, 22);
			this.Name = "DockingPanelHeader";
			this.Controls.Add(this.buttonDockingClose);
			this.Controls.Add(this.buttonFloatingClose);
			this.Controls.Add(this.buttonPin);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Refreshes the panel header.
		/// </summary>
		/// <param name="newStyle">The header style.</param>
		public void SetHeaderStyle(HeaderStyles newStyle)
		{
			// newStyle is stored, as HeaderStyle does.
			mHeaderStyle = newStyle;
			this.Refresh();
		}
		#endregion
    
		#region Events Handlers
		/// <summary>
		/// Raises the ActiveChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnActiveChanged(EventArgs e)
		{
			if (ActiveChanged != null)
			{
				ActiveChanged(this, e);
			}
		}
		
		/// <summary>
		/// Paints the background of the header by its style. Floating
		/// paints a vertical gradient from the caption color to white;
		/// docked paints a frame around the header when it is not active.
		/// </summary>
		/// <param name="pevent">A PaintEventArgs that contains the event data.</param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (mHeaderStyle == HeaderStyles.Floating)
			{
				base.OnPaintBackground(pevent);//triger paint for windows skin 
				Color headerShade = Active ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
				// The brush is Height by Height and tiles, so the gradient repeats every Height
				// pixels vertically over the whole header.
				using (System.Drawing.Drawing2D.LinearGradientBrush brush = 
					new System.Drawing.Drawing2D.LinearGradientBrush(
					new Rectangle(0, 0, Height, Height), 
					headerShade, 
					Color.White,
					(float)90,
					false))
				{
					pevent.Graphics.FillRectangle(brush, ClientRectangle);
				}				
			}
			else
			{
				base.OnPaintBackground(pevent);//triger paint for windows skin 
				// draw rectangle around header if no in focus
				if (!Active)
				{
					using (Pen pen = new Pen(SystemColors.GrayText, 1))
					{
						// Width-1 and Height-1 keep the right and bottom edges of the 1-pixel
						// frame inside the client area.
						pevent.Graphics.DrawRectangle(pen, 
							new Rectangle(ClientRectangle.Location, 
							new Size(Width - 1, Height - 1)));
					}
				}
			}
		}
		/// <summary>
		/// Raise the CloseClick event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnCloseClick(EventArgs e)
		{
			if (CloseClick != null)
			{
				CloseClick(this, e);
			}
		}
		/// <summary>
		/// Raise the PinClick event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected virtual void OnPinClick(EventArgs e)
		{
			if (PinClick != null)
			{
				PinClick(this, e);
			}
		}
		/// <summary>
		/// The docking close button and the floating close button share this handler, so both raise
		/// CloseClick.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			OnCloseClick(e);
		}
		private void buttonPin_Click(object sender, EventArgs e)
		{
			OnPinClick(e);
		}
		#endregion
	}
}
