using System;
using System.ComponentModel; // para el atributo de la clase del control
using System.ComponentModel.Design; // para los verbs
using System.Drawing;
using System.Diagnostics; // para el atributo de ejecución
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.PropertyGridInternal;
using QuareLix.WindowlessControls;

namespace QuareLix
{
	/// <summary>
	/// CytaDor's base control class.
	/// </summary>
	[Designer(typeof(BaseControlDesigner))]
	public class BaseControl : System.Windows.Forms.Control, IWindowlessControlContainer, ICursorHolder
	{
		private WindowlessControl mContainer = new WindowlessControl();
		const float Average = 300;
		float span = 100;
		/// <summary>
		/// The frame counter starts at 250 and is capped at Average (300), so early samples shift
		/// the average only slowly.
		/// </summary>
		int averageCount = 250; // Para que la primera vez sea 100 cuadros por segundo
		DateTime lastTick = DateTime.Now;
		Image mOffscreen; // Doble buffer
		bool mDebug;
		Color mForeColor = SystemColors.ControlText;
		Color mBackColor = SystemColors.Control;
		Color mDisabledColor =  SystemColors.GrayText;

		/// <summary>
		/// Creates a new instance of the BaseControl class.
		/// </summary>
		public BaseControl()
		{
			mContainer.Transparent = false;
			mContainer.ForeColor = ForeColor;
			mContainer.BackColor = BackColor;
			mContainer.CursorHolder = this;
			mContainer.ParentContainer = this;
			// Windows Forms double buffering comes on top of the offscreen bitmap used in OnPaint.
			SetStyle( System.Windows.Forms.ControlStyles.DoubleBuffer, true ); 
			// Only the region overload is subscribed here; the rectangle handler below is not
			// hooked up in this constructor.
			mContainer.Invalidated += new InvalidateRegionEventHandler(mContainer_Invalidated);
		}

		/// <summary>
		/// The container uses transparent background?.
		/// </summary>
		public bool ContainerTransparent
		{
			get
			{
				return mContainer.Transparent;
			}
			set
			{
				mContainer.Transparent = value;
			}
		}

		/// <summary>
		/// The container's background color.
		/// </summary>
		public Color ContainerBackColor
		{
			get
			{
				return mContainer.BackColor;
			}
			set
			{
				mContainer.BackColor = value;
			}
		}

		/// <summary>
		/// Shows control/container framerate?
		/// </summary>
		public bool Debug
		{
			get
			{
				return mDebug;
			}
			set
			{
				if (value != Debug)
				{
					mDebug = value;
				}
			}
		}

		/// <summary>
		/// The dock area used by the container.
		/// </summary>
		public WindowlessControl.DockPaddingEdges DockPadding
		{
			get
			{
				return mContainer.DockPadding;
			}
		}

		/// <summary>
		/// Simulates a mouse movement to make the container update its inner controls.
		/// </summary>
		public void ResetMouse()
		{
			mContainer.ResetMouse();
		}

		/// <summary>
		/// Desrtoy the offscreen buffer. This will cause the <see cref="OnPaint(PaintEventArgs)"/> method to reconstruct it.
		/// </summary>
		private void ClearOffscreenBuffer()
		{
			// Destruimos el back buffer.
			if (mOffscreen != null)
			{
				mOffscreen.Dispose();
				mOffscreen = null;
			}
		}

		/// <summary>
		/// Crea una imagen con todo el contenido del control.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <returns></returns>
		public virtual Image GetImage(int width, int height, bool onlyVisible)
		{
			// Create an Off-screen image to draw directly on imagery meory instead of Windows own video memory.
			if(onlyVisible && !Visible)
				return new Bitmap(width, height);

			Image offscreen = mContainer.GetImage(width, height);
			Graphics g = Graphics.FromImage(offscreen);

			// Draw himself
			this.OnPaint( new System.Windows.Forms.PaintEventArgs(g, ClientRectangle) );

			// Now draw children
			for(int i = this.Controls.Count-1; i >= 0; i--)
			{
				Control ctrl = Controls[i];
				// Only BaseControl children are composited, working from the last child in
				// Controls to the first. Other controls are left out of the image.
				if(ctrl.GetType().IsSubclassOf(typeof(BaseControl)) || typeof(BaseControl).IsInstanceOfType(ctrl))
				{
					// Each child image is released after it is drawn. The returned image is owned
					// by the caller, who must dispose it.
					Image cImage = ((BaseControl)ctrl).GetImage(ctrl.Width, ctrl.Height, onlyVisible);
					g.DrawImage(cImage, ctrl.Location.X, ctrl.Location.Y);
					cImage.Dispose();
				}
			}
			return offscreen;
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A move is sent first so the container knows which inner control is under the pointer
			// before the press arrives.
			OnMouseMove(e);
			base.OnMouseDown(e);
			((IMouseEventHandler)mContainer).OnMouseDown(e);
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			((IMouseEventHandler)mContainer).OnMouseUp(e);
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			((IMouseEventHandler)mContainer).OnMouseMove(e);
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e); 
			((IMouseEventHandler)mContainer).OnMouseLeave(e);
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e); 
			((IMouseEventHandler)mContainer).OnMouseWheel( e );
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover (e); 
			((IMouseEventHandler)mContainer).OnMouseHover( e );
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick (e); 
			((IMouseEventHandler)mContainer).OnDoubleClick( e );
		}

		/// <summary>
		/// Overrides the base control behavior.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e); 
			((IMouseEventHandler)mContainer).OnClick( e );
		}

		/// <summary>
		/// Overrides the default method 'OnPaintBackground()' so the control doesn't actually paints it's background.
		/// </summary>
		/// <param name="pevent">The PaintEventArgs instance that conatins the event data. </param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{}
		
		// ***************** PROPERTIES ******************

		/// <summary>
		/// Gets or sets the background color for the control.
		/// </summary>
		public override Color BackColor
		{
			get { return base.BackColor; }
			set
			{
				base.BackColor = value;
				// The value is read back from base rather than taken from value, so the container
				// gets whatever the base control actually stored.
				mContainer.BackColor = BackColor;
			}
		}

		/// <summary>
		/// Gets or sets the foreground color (used to draw text) for the control.
		/// </summary>
		public override Color ForeColor
		{
			get{ return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				mContainer.ForeColor = this.ForeColor;
			}
		}

		/// <summary>
		/// Gets or sets the color used for disabled controls (only if the controls was set not to transform its controls).
		/// </summary>
		public virtual Color DisabledColor
		{
			set
			{
				mDisabledColor = value;
				mContainer.DisabledColor = DisabledColor;
			}
			get
			{
				return mDisabledColor;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control is enabled or not.
		/// </summary>
		public new bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				// The container is updated before the base control, so any repaint the base
				// triggers already sees the new state.
				mContainer.Enabled = value;
				base.Enabled = value;
			}
		}

		/// <summary>
		/// Overrides the default OnPaint method of the control object.
		/// </summary>
		/// <param name="e">The PaintEventArgs instance that conatins the event data. </param>
		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint (e);

			// The buffer is sized to the control when it is created; OnSizeChanged drops it so the
			// next paint builds it again at the new size.
			if(mOffscreen==null)
				mOffscreen = new Bitmap(this.Width, this.Height);

			using(Graphics g = Graphics.FromImage(mOffscreen))
			{
				mContainer.Redraw(g, e.ClipRectangle);
				// Copies only the clipped area from the buffer to the screen, at the same
				// position, so parts outside the clip stay as they are.
				e.Graphics.DrawImage(mOffscreen, e.ClipRectangle.Left, e.ClipRectangle.Top, e.ClipRectangle, GraphicsUnit.Pixel);
			}

			// Para dibujar la pidola
			if(Debug)
			{
				DateTime now = DateTime.Now;
				TimeSpan delta = now - lastTick;
				if (averageCount < Average)
					averageCount++;
				float miliSeconds = (float) delta.TotalMilliseconds;
				// Running average of the frame interval in milliseconds: each frame weighs
				// 1/averageCount, so older frames fade out. averageCount grows by one per painted
				// frame and stops at Average (300).
				span = (float) span / averageCount * (averageCount -1 ) + miliSeconds / averageCount ;
				lastTick = now;

				// Frames per second from the averaged interval. The starting span of 100 ms gives
				// 10 before the first sample; a span of 0 would give infinity.
				float t = (float)(1000/span);
				using(Font f = new Font("System", 10, FontStyle.Regular))
				using(SolidBrush brush = new SolidBrush(Color.White))
					e.Graphics.DrawString("Refresh rate: " + t.ToString(), f, brush, 0,25);
			}
		}

		/// <summary>
		/// Overrides the control's OnSizeChanged method.
		/// </summary>
		/// <param name="e"></param>
		/// <remarks>
		/// This code replaces the container's DisplayRectangle with the contorl's DisplayRectangle (the one that doesn't includes the scroll areas).
		/// </remarks>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			// The buffer must be dropped before the repaint, or the old size would be drawn with
			// the new clip.
			ClearOffscreenBuffer();

			// DisplayRectangle excludes scroll areas, so inner controls are laid out only in the
			// usable client space.
			mContainer.Bounds = DisplayRectangle;
			this.Refresh();
		}

		#region Container events

		/// <summary>
		/// Receives an invalidation request from the container and handles it by invalidating the given region.
		/// </summary>
		/// <param name="sender">Object that request for invaldation.</param>
		/// <param name="e">The invalidated region.</param>
		private void mContainer_Invalidated(object sender, InvalidateRegionEventArgs e)
		{
			// false means child windows are not invalidated; inner controls paint through the
			// container.
			this.Invalidate(e.Region, false);
		}

		/// <summary>
		/// Receives an invalidation request from the container and handles it by invalidating the given rectangle.
		/// </summary>
		/// <param name="sender">Object that request for invaldation.</param>
		/// <param name="e">The invalidated rectangle.</param>
		private void mContainer_Invalidated(object sender, InvalidateRectangleEventArgs e)
		{
			this.Invalidate(e.Rectangle);
		}
		#endregion

		#region IWindowlessControlContainer Members

		/// <exclude />
		public WindowlessControl.WindowlessControlCollection ChildControls
		{
			get
			{
				return mContainer.ChildControls;
			}
		}

		/// <exclude />
		Graphics IWindowlessControlContainer.CreateGraphics()
		{
			return this.CreateGraphics();
		}
		#endregion
	}
}
