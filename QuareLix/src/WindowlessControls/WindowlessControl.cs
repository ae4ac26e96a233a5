using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// A control without a window of its own: it lays out, paints and takes the mouse inside the
	/// window that hosts the root of a tree of them (BaseControl, or a control a BLL hooks to).
	/// Bounds are in the parent's client coordinates. Children are docked in the order they were
	/// added (the first takes its edge first, Fill takes what is left inside DockPadding) and
	/// painted in that order, so later children are drawn over earlier ones. A control paints in
	/// its own client coordinates: the Graphics is moved to its top left corner.
	/// </summary>
	public class WindowlessControl : IMouseEventHandler
	{
		/// <summary>
		/// The space kept free inside a control's edges when its children are docked.
		/// </summary>
		public class DockPaddingEdges
		{
			WindowlessControl mOwner;
			int mLeft, mRight, mTop, mBottom;

			internal DockPaddingEdges(WindowlessControl owner)
			{
				mOwner = owner;
			}

			public int Left { get { return mLeft; } set { mLeft = value; mOwner.PerformLayout(); } }
			public int Right { get { return mRight; } set { mRight = value; mOwner.PerformLayout(); } }
			public int Top { get { return mTop; } set { mTop = value; mOwner.PerformLayout(); } }
			public int Bottom { get { return mBottom; } set { mBottom = value; mOwner.PerformLayout(); } }
		}

		/// <summary>
		/// The children of a control, in docking and painting order.
		/// </summary>
		public class WindowlessControlCollection : CollectionBase
		{
			WindowlessControl mOwner;

			internal WindowlessControlCollection(WindowlessControl owner)
			{
				mOwner = owner;
			}

			public WindowlessControl this[int index]
			{
				get { return (WindowlessControl)List[index]; }
			}

			public int Add(WindowlessControl control)
			{
				return List.Add(control);
			}

			public void Remove(WindowlessControl control)
			{
				List.Remove(control);
			}

			public bool Contains(WindowlessControl control)
			{
				return List.Contains(control);
			}

			protected override void OnInsertComplete(int index, object value)
			{
				WindowlessControl control = (WindowlessControl)value;
				control.mParent = mOwner;
				mOwner.PerformLayout();
				control.OnParentChanged(EventArgs.Empty);
				mOwner.Refresh();
			}

			protected override void OnRemoveComplete(int index, object value)
			{
				((WindowlessControl)value).mParent = null;
				mOwner.PerformLayout();
				mOwner.Refresh();
			}

			protected override void OnClearComplete()
			{
				mOwner.Refresh();
			}
		}

		WindowlessControl mParent;
		WindowlessControlCollection mChildControls;
		DockPaddingEdges mDockPadding;
		Rectangle mBounds;
		Region mRegion = new Region(Rectangle.Empty);
		Rectangle mRegionRectangle;
		DockStyle mDock;
		AnchorStyles mAnchor = AnchorStyles.Top | AnchorStyles.Left;
		LocationOrigins mLocationOrigin;
		Color mBackColor = Color.Empty;
		Color mForeColor = Color.Empty;
		Color mDisabledColor = SystemColors.GrayText;
		Font mFont = Control.DefaultFont;
		Cursor mCursor = Cursors.Default;
		ICursorHolder mCursorHolder;
		IWindowlessControlContainer mParentContainer;
		ColorFilters mColorFilter;
		bool mEnabled = true;
		bool mVisible = true;
		bool mTransparent = true;
		bool mSelectible;
		bool mSelected;
		bool mPointed;
		int mHitOffset;
		// Mouse state, kept by the root: the control under the pointer, the one that took the
		// button, and where the pointer was last.
		WindowlessControl mPointedControl;
		WindowlessControl mCapture;
		Point mLastMouse = new Point(-1, -1);

		public event InvalidateRegionEventHandler Invalidated;
		public event EventHandler UpdateNow;
		public event EventHandler SizeChanged;
		public event EventHandler LocationChanged;

		public WindowlessControl()
		{
			mChildControls = new WindowlessControlCollection(this);
			mDockPadding = new DockPaddingEdges(this);
		}

		#region Properties
		public WindowlessControlCollection ChildControls { get { return mChildControls; } }
		public DockPaddingEdges DockPadding { get { return mDockPadding; } }

		public Color BackColor
		{
			// Ambient too: a label draws on its parent's background.
			get { return !mBackColor.IsEmpty ? mBackColor : mParent != null ? mParent.BackColor : SystemColors.Control; }
			set { mBackColor = value; Refresh(); }
		}

		public Color ForeColor
		{
			// Ambient, as a Control's: a control with no colour of its own takes its parent's.
			get { return !mForeColor.IsEmpty ? mForeColor : mParent != null ? mParent.ForeColor : SystemColors.ControlText; }
			set
			{
				if (mForeColor == value) return;
				mForeColor = value;
				OnForeColorChanged(EventArgs.Empty);
				Refresh();
			}
		}

		public Color DisabledColor { get { return mDisabledColor; } set { mDisabledColor = value; Refresh(); } }

		public Font Font
		{
			get { return mFont; }
			set
			{
				if (mFont == value) return;
				mFont = value;
				OnFontChanged(EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>
		/// A control is enabled only while its parent is.
		/// </summary>
		public bool Enabled
		{
			get { return mEnabled && (mParent == null || mParent.Enabled); }
			set { mEnabled = value; Refresh(); }
		}

		public bool Visible { get { return mVisible; } set { mVisible = value; Refresh(); } }

		/// <summary>
		/// A transparent control paints no background of its own.
		/// </summary>
		public bool Transparent { get { return mTransparent; } set { mTransparent = value; Refresh(); } }

		/// <summary>
		/// Only selectible controls take the mouse; the others let it through to them.
		/// </summary>
		public bool Selectible { get { return mSelectible; } set { mSelectible = value; } }

		public bool Selected
		{
			get { return mSelected; }
			set
			{
				if (mSelected == value) return;
				mSelected = value;
				OnSelectedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// True while the mouse pointer is over the control.
		/// </summary>
		public bool Pointed { get { return mPointed; } }

		/// <summary>
		/// How many pixels from its line a control still takes the mouse.
		/// </summary>
		public int HitOffset { get { return mHitOffset; } set { mHitOffset = value; } }

		public ColorFilters ColorFilter
		{
			get { return mColorFilter != ColorFilters.None || mParent == null ? mColorFilter : mParent.ColorFilter; }
			set { mColorFilter = value; Refresh(); }
		}

		public virtual Cursor Cursor { get { return mCursor; } set { mCursor = value; } }

		public ICursorHolder CursorHolder
		{
			get { return mCursorHolder != null || mParent == null ? mCursorHolder : mParent.CursorHolder; }
			set { mCursorHolder = value; }
		}

		public IWindowlessControlContainer ParentContainer
		{
			get { return mParentContainer != null || mParent == null ? mParentContainer : mParent.ParentContainer; }
			set { mParentContainer = value; }
		}

		public DockStyle Dock
		{
			get { return mDock; }
			set
			{
				mDock = value;
				if (mParent != null) mParent.PerformLayout();
			}
		}

		public AnchorStyles Anchor { get { return mAnchor; } set { mAnchor = value; } }

		/// <summary>
		/// The point of the control that Location gives.
		/// </summary>
		public LocationOrigins LocationOrigin { get { return mLocationOrigin; } set { mLocationOrigin = value; } }

		public Rectangle Bounds
		{
			get { return mBounds; }
			set
			{
				if (mBounds == value) return;
				Rectangle old = mBounds;
				Refresh();
				mBounds = value;
				if (old.Size != value.Size)
				{
					PerformLayout();
					UpdateRegion();
					OnSizeChanged(EventArgs.Empty);
				}
				if (old.Location != value.Location)
					OnLocationChanged(EventArgs.Empty);
				Refresh();
			}
		}

		/// <summary>
		/// The point named by LocationOrigin, in the parent's client coordinates.
		/// </summary>
		public Point Location
		{
			get
			{
				int origin = (int)mLocationOrigin;
				return new Point(mBounds.X + mBounds.Width * (origin % 3) / 2, mBounds.Y + mBounds.Height * (origin / 3) / 2);
			}
			set
			{
				int origin = (int)mLocationOrigin;
				Bounds = new Rectangle(value.X - mBounds.Width * (origin % 3) / 2, value.Y - mBounds.Height * (origin / 3) / 2, mBounds.Width, mBounds.Height);
			}
		}

		public Size Size
		{
			get { return mBounds.Size; }
			set { Bounds = new Rectangle(mBounds.Location, value); }
		}

		public int Width { get { return mBounds.Width; } set { Size = new Size(value, mBounds.Height); } }
		public int Height { get { return mBounds.Height; } set { Size = new Size(mBounds.Width, value); } }

		public Rectangle ClientRectangle { get { return new Rectangle(Point.Empty, mBounds.Size); } }

		/// <summary>
		/// The bounds in the coordinates of the window that hosts the root.
		/// </summary>
		public Rectangle ScreenRectangle
		{
			get
			{
				Rectangle r = mBounds;
				for (WindowlessControl p = mParent; p != null; p = p.mParent)
					r.Offset(p.mBounds.Location);
				return r;
			}
		}

		/// <summary>
		/// The part of the client area the control paints and takes the mouse in.
		/// </summary>
		public Region Region { get { return mRegion; } }

		public Rectangle RegionRectangle { get { return mRegionRectangle; } }
		#endregion

		#region Layout, regions and refreshing
		/// <summary>
		/// Docks the children in their order inside the padded client area.
		/// </summary>
		protected void PerformLayout()
		{
			Rectangle rest = new Rectangle(mDockPadding.Left, mDockPadding.Top,
				Math.Max(0, Width - mDockPadding.Left - mDockPadding.Right), Math.Max(0, Height - mDockPadding.Top - mDockPadding.Bottom));
			foreach (WindowlessControl child in mChildControls)
			{
				switch (child.Dock)
				{
					case DockStyle.Left:
						child.Bounds = new Rectangle(rest.X, rest.Y, child.Width, rest.Height);
						rest.X += child.Width; rest.Width = Math.Max(0, rest.Width - child.Width);
						break;
					case DockStyle.Right:
						child.Bounds = new Rectangle(rest.Right - child.Width, rest.Y, child.Width, rest.Height);
						rest.Width = Math.Max(0, rest.Width - child.Width);
						break;
					case DockStyle.Top:
						child.Bounds = new Rectangle(rest.X, rest.Y, rest.Width, child.Height);
						rest.Y += child.Height; rest.Height = Math.Max(0, rest.Height - child.Height);
						break;
					case DockStyle.Bottom:
						child.Bounds = new Rectangle(rest.X, rest.Bottom - child.Height, rest.Width, child.Height);
						rest.Height = Math.Max(0, rest.Height - child.Height);
						break;
					case DockStyle.Fill:
						child.Bounds = rest;
						break;
				}
			}
		}

		/// <summary>
		/// Rebuilds the region from the client area; subclasses narrow it in AdjustRegion.
		/// </summary>
		public void UpdateRegion()
		{
			Region region = new Region(ClientRectangle);
			AdjustRegion(ref region);
			mRegion = region;
			Rectangle rect = ClientRectangle;
			AdjustRegionRectangle(ref rect);
			mRegionRectangle = rect;
		}

		protected virtual void AdjustRegion(ref Region reg)
		{
		}

		protected virtual void AdjustRegionRectangle(ref Rectangle rect)
		{
		}

		/// <summary>
		/// Sets the size without layout, region or events.
		/// </summary>
		public void SetSizeNoEvents(Size size)
		{
			mBounds.Size = size;
		}

		public Point ClientToParent(int x, int y)
		{
			return new Point(x + mBounds.X, y + mBounds.Y);
		}

		public static Rectangle ClientToDrawing(Point origin, Rectangle rect)
		{
			rect.Offset(origin);
			return rect;
		}

		public static int ClientToDrawingX(Point origin, int x)
		{
			return origin.X + x;
		}

		public static int ClientToDrawingY(Point origin, int y)
		{
			return origin.Y + y;
		}

		/// <summary>
		/// Asks for a region given in client coordinates to be repainted: the control and each of
		/// its parents tell their Invalidated handlers, with the region in the coordinates of the
		/// window that hosts the root.
		/// </summary>
		public void Refresh(Region region)
		{
			Region screen = region.Clone();
			Rectangle r = ScreenRectangle;
			screen.Translate(r.X, r.Y);
			InvalidateRegionEventArgs e = new InvalidateRegionEventArgs(screen);
			for (WindowlessControl c = this; c != null; c = c.mParent)
				if (c.Invalidated != null)
					c.Invalidated(this, e);
		}

		public void Refresh(Rectangle rect)
		{
			using (Region region = new Region(rect))
				Refresh(region);
		}

		public void Refresh()
		{
			Refresh(ClientRectangle);
		}

		/// <summary>
		/// Asks the control's and its parents' UpdateNow handlers to paint what is invalid now.
		/// </summary>
		public void Update()
		{
			for (WindowlessControl c = this; c != null; c = c.mParent)
				if (c.UpdateNow != null)
					c.UpdateNow(this, EventArgs.Empty);
		}

		/// <summary>
		/// A colour as it is drawn: a system colour of the colour scheme (RalroroColors) resolved,
		/// the disabled colour for a disabled control's foreground, then the colour filter.
		/// </summary>
		public Color GetDrawingColor(Color color, bool background)
		{
			if (!Enabled && !background)
				color = mDisabledColor;
			if (ObroTo.RalroroColors.IsRalroroColor(color))
				color = ObroTo.RalroroColors.ToRalroroColor(color);
			bool white = color.R > 240 && color.G > 240 && color.B > 240;
			bool black = color.R < 16 && color.G < 16 && color.B < 16;
			switch (ColorFilter)
			{
				case ColorFilters.BlackOnWhite:
				case ColorFilters.BlackAndWhiteTransparent:
					return background || white ? Color.White : Color.Black;
				case ColorFilters.WhiteOnBlack:
					return background || black ? Color.Black : Color.White;
				case ColorFilters.Monochrome:
					return background ? Color.White : white ? Color.Gray : Color.Black;
				case ColorFilters.Inverted:
					return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
			}
			return color;
		}
		#endregion

		#region Painting
		/// <summary>
		/// Paints this control and its children where they meet the clip, given in the
		/// coordinates of the window that hosts the root.
		/// </summary>
		public void Redraw(Graphics g, Rectangle clip)
		{
			if (!mVisible) return;
			Rectangle screen = ScreenRectangle;
			Rectangle area = Rectangle.Intersect(screen, clip);
			if (area.IsEmpty) return;

			System.Drawing.Drawing2D.GraphicsState state = g.Save();
			g.TranslateTransform(screen.X, screen.Y);
			area.Offset(-screen.X, -screen.Y);
			g.SetClip(area);
			if (!mTransparent)
				using (SolidBrush brush = new SolidBrush(GetDrawingColor(BackColor, true)))
					g.FillRectangle(brush, ClientRectangle);
			OnPaint(new WLCPaintEventArgs(g, area, Point.Empty));
			g.Restore(state);

			foreach (WindowlessControl child in mChildControls)
				child.Redraw(g, clip);
		}

		protected virtual void OnPaint(WLCPaintEventArgs e)
		{
		}

		/// <summary>
		/// The control and its children drawn on a new image of the given size.
		/// </summary>
		public Image GetImage(int width, int height)
		{
			Bitmap image = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(image))
				Redraw(g, new Rectangle(0, 0, width, height));
			return image;
		}
		#endregion

		#region Events
		protected virtual void OnSizeChanged(EventArgs e)
		{
			if (SizeChanged != null) SizeChanged(this, e);
		}

		protected virtual void OnLocationChanged(EventArgs e)
		{
			if (LocationChanged != null) LocationChanged(this, e);
		}

		protected virtual void OnParentChanged(EventArgs e) { }
		protected virtual void OnForeColorChanged(EventArgs e) { }
		protected virtual void OnFontChanged(EventArgs e) { }
		protected virtual void OnSelectedChanged(EventArgs e) { }
		protected virtual void OnMouseEnter(EventArgs e) { }
		protected virtual void OnMouseLeave(EventArgs e) { }
		protected virtual void OnMouseMove(MouseEventArgs e) { }
		protected virtual void OnMouseDown(MouseEventArgs e) { }
		protected virtual void OnMouseUp(MouseEventArgs e) { }
		#endregion

		#region Mouse
		protected virtual bool HitTest(Point cursorCoordinates)
		{
			return mRegion.IsVisible(cursorCoordinates) || ClientRectangle.Contains(cursorCoordinates) && mHitOffset > 0;
		}

		/// <summary>
		/// The topmost visible, enabled and selectible control under a point of this control's
		/// client area, or this control when there is none.
		/// </summary>
		WindowlessControl FindTarget(Point p)
		{
			for (int i = mChildControls.Count - 1; i >= 0; i--)
			{
				WindowlessControl child = mChildControls[i];
				if (!child.mVisible || !child.Enabled) continue;
				Point inner = new Point(p.X - child.mBounds.X, p.Y - child.mBounds.Y);
				WindowlessControl target = child.FindTarget(inner);
				if (target != child || child.mSelectible && child.HitTest(inner))
					return target;
			}
			return this;
		}

		MouseEventArgs ToClient(WindowlessControl control, MouseEventArgs e)
		{
			Rectangle screen = control.ScreenRectangle;
			return new MouseEventArgs(e.Button, e.Clicks, e.X - screen.X, e.Y - screen.Y, e.Delta);
		}

		/// <summary>
		/// The control under the pointer, or the one that took the button, gets the events;
		/// entering and leaving are told as the pointer moves between controls.
		/// </summary>
		bool IMouseEventHandler.OnMouseMove(MouseEventArgs e)
		{
			mLastMouse = e.Location;
			WindowlessControl target = mCapture ?? FindTarget(new Point(e.X - mBounds.X, e.Y - mBounds.Y));
			if (target != mPointedControl)
			{
				if (mPointedControl != null)
				{
					mPointedControl.mPointed = false;
					mPointedControl.OnMouseLeave(EventArgs.Empty);
				}
				mPointedControl = target;
				target.mPointed = true;
				target.OnMouseEnter(EventArgs.Empty);
				if (CursorHolder != null)
					CursorHolder.Cursor = target.Cursor;
			}
			target.OnMouseMove(ToClient(target, e));
			return true;
		}

		bool IMouseEventHandler.OnMouseDown(MouseEventArgs e)
		{
			WindowlessControl target = FindTarget(new Point(e.X - mBounds.X, e.Y - mBounds.Y));
			mCapture = target;
			if (target.mSelectible)
				target.Selected = true;
			target.OnMouseDown(ToClient(target, e));
			return true;
		}

		bool IMouseEventHandler.OnMouseUp(MouseEventArgs e)
		{
			WindowlessControl target = mCapture ?? FindTarget(new Point(e.X - mBounds.X, e.Y - mBounds.Y));
			mCapture = null;
			target.OnMouseUp(ToClient(target, e));
			if (target.mSelectible)
				target.Selected = false;
			return true;
		}

		bool IMouseEventHandler.OnMouseLeave(EventArgs e)
		{
			if (mPointedControl != null && mCapture == null)
			{
				mPointedControl.mPointed = false;
				mPointedControl.OnMouseLeave(e);
				mPointedControl = null;
			}
			return true;
		}

		bool IMouseEventHandler.OnMouseWheel(MouseEventArgs e) { return true; }
		bool IMouseEventHandler.OnClick(EventArgs e) { return true; }
		bool IMouseEventHandler.OnDoubleClick(EventArgs e) { return true; }
		bool IMouseEventHandler.OnMouseHover(EventArgs e) { return true; }

		/// <summary>
		/// Moves the mouse where it last was, so the controls under it are found again.
		/// </summary>
		public void ResetMouse()
		{
			if (mLastMouse.X >= 0)
				((IMouseEventHandler)this).OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, mLastMouse.X, mLastMouse.Y, 0));
		}
		#endregion
	}
}
