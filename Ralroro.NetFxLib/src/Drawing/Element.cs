/*
 * Lays out rectangular drawing elements in float coordinates relative to their container, with
 * ContainerElement stacking its children left to right or top to bottom. Size changes run through
 * SetSize, which first lets a subclass adjust the requested size in OnResizing and then raises
 * SizeChanged. A container listens to that event on each child and re-lays out from that child
 * onward. Location setters have no effect while an element sits in a non-Free container, so such
 * children are placed only by the container's layout, which forces the move. PointToCanvas walks
 * the container chain to turn local points into drawing-surface coordinates.
 */
using System;
using System.Drawing;

namespace Ralroro.NetFxLib.Drawing
{
	/// <summary>
	/// Base for drawable items: holds bounds relative to the container and leaves drawing and
	/// splitting to subclasses.
	/// </summary>
	public abstract class Element
	{
		private float _Width;
		private float _Height;

		private float _Left;
		private float _Top;

		/// <summary>
		/// Set by ContainerElement when it adds or removes this element; null for a top-level
		/// element.
		/// </summary>
		private ContainerElement _Container;

		public abstract void Draw(Graphics g);

		public event EventHandler SizeChanged;

		public float Left
		{
			get { return _Left; }
			set { SetLocation(value, _Top); }
		}

		public float Top
		{
			get { return _Top; }
			set { SetLocation(_Left, value); }
		}

		public float Width
		{
			get { return _Width; }
			set { SetSize(value, _Height); }
		}

		public float Height
		{
			get { return _Height; }
			set { SetSize(_Width, value); }
		}

		public float Bottom
		{
			get { return _Top + _Height; }
		}

		public float Right
		{
			get { return _Left + _Width; }
		}

		public PointF Location
		{
			get { return new PointF(_Left, _Top); }
			set { SetLocation(value.X, value.Y); }
		}

		/// <summary>
		/// Same size as Bounds but at (0, 0), in the element's own coordinates; RectangleToCanvas
		/// turns it into drawing coordinates.
		/// </summary>
		public RectangleF ClientBounds
		{
			get { return new RectangleF(0, 0, _Width, _Height); }
		}

		public SizeF Size
		{
			get { return new SizeF(_Width, _Height); }
			set { SetSize(value.Width, value.Height); }
		}

		public RectangleF Bounds
		{
			get { return new RectangleF(Location, Size); }
			set
			{
				// Location goes first, then size. For a child of a stacking container the location
				// part has no effect, and the layout run by the size change places it.
				SetLocation(value.Left, value.Top);
				SetSize(value.Width, value.Height);
			}
		}

		public SizeF PreferredSize
		{
			get { return GetPreferredSize(); }
		}

		/// <summary>
		/// Base elements report zero; containers and tables override this with sizes summed from
		/// their content.
		/// </summary>
		public virtual SizeF GetPreferredSize()
		{
			return new SizeF(0, 0);
		}

		public ContainerElement Container
		{
			get { return _Container; }
			protected internal set { _Container = value; }
		}

		/// <summary>
		/// With a container, the container converts this element's Location recursively and the
		/// point is offset by the result; a top-level element just adds its own Location. Example:
		/// a container at (10, 20) with no parent and this element at (5, 0): the container maps
		/// (5, 0) to (15, 20), so the point (1, 1) becomes (16, 21).
		/// </summary>
		public PointF PointToCanvas(PointF point)
		{
			if (Container != null)
			{
				PointF baseLocation = Container.PointToCanvas(Location);
				point.X += baseLocation.X;
				point.Y += baseLocation.Y;
			}
			else
			{
				point.X += _Left;
				point.Y += _Top;
			}

			return point;
		}

		public virtual bool Splitable
		{
			get { return false; }
		}

		/// <summary>
		/// Only the location is converted; width and height stay the same, since nothing along the
		/// container chain scales.
		/// </summary>
		public RectangleF RectangleToCanvas(RectangleF rect)
		{
			rect.Location = PointToCanvas(rect.Location);
			return rect;
		}

		/// <summary>
		/// Elements whose Splitable is true override this; the base throws NotSupportedException.
		/// </summary>
		public virtual SplitResult Split(float distance, SplitMode mode)
		{
			throw new NotSupportedException();
		}

		internal void SetLocation(float left, float top)
		{
			SetLocation(left, top, false);
		}

		/// <summary>
		/// force bypasses the layout check, and only ContainerElement.PerformLayout passes true.
		/// Otherwise the call has no effect while the container stacks its children. A move raises
		/// no event.
		/// </summary>
		internal void SetLocation(float left, float top, bool force)
		{
			if (force || _Container == null || _Container.Layout == ElementLayout.Free)
			{
				if (left != this._Left || this._Top != top)
				{
					this._Left = left;
					this._Top = top;
				}
			}
		}

		/// <summary>
		/// Returns early when nothing changes. Otherwise OnResizing may rewrite the request in e,
		/// and SizeChanged fires only if the adjusted size differs from the current one. Example:
		/// TableElement replaces any request with its preferred size, so setting a 120-wide table's
		/// Width to 500 ends with 120 and no event.
		/// </summary>
		internal void SetSize(float width, float height)
		{
			if (_Width == width && _Height == height)
				return;

			ResizingEventArgs e = new ResizingEventArgs(width, height);
			OnResizing(e);

			if (_Width != e.Width || _Height != e.Height)
			{
				_Width = e.Width;
				_Height = e.Height;
				OnSizeChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// ContainerElement overrides this to re-lay out its children after its own size changes.
		/// </summary>
		protected virtual void OnSizeChanged(EventArgs e)
		{
			if (SizeChanged != null)
				SizeChanged(this, e);
		}

		protected virtual void OnResizing(ResizingEventArgs e)
		{
		}

		public override string ToString()
		{
			return Bounds.ToString();
		}
	}

	/// <summary>
	/// Stacks child elements along one axis according to Layout, or leaves them where they are when
	/// Layout is Free.
	/// </summary>
	public class ContainerElement : Element
	{
		/// <summary>
		/// Public callers get a read-only view; children change only through InsertElement and
		/// RemoveElement, which keep Container, layout and the SizeChanged subscription in step.
		/// </summary>
		private ElementCollection _Elements = new ElementCollection();
		private ElementLayout _Layout;
		private System.Collections.Generic.List<RectangleF> _PreferredElementBounds = new System.Collections.Generic.List<RectangleF>();
		private int _SuspendLayoutCount;

		public float FreeLength
		{
			get { return GetFreeLength(); }
		}

		public ElementLayout Layout
		{
			get { return _Layout; }
			set { _Layout = value; }
		}

		public ElementCollection Elements
		{
			get { return _Elements; }
		}

		public override void Draw(Graphics g)
		{
			foreach (Element elem in Elements)
				elem.Draw(g);
		}

		/// <summary>
		/// Space left along the stacking axis after the last child, measured from the container's
		/// origin. Example: width 100 with the last child's Right at 70 gives 30, children reaching
		/// 120 give -20, and an empty container gives its full width. Free layout throws
		/// InvalidOperationException.
		/// </summary>
		public float GetFreeLength()
		{
			if (Layout == ElementLayout.Horizontal)
			{
				float r = Elements.Last == null ? 0 : Elements.Last.Right;
				float remainder = this.Width - r;
				return remainder;
			}
			else if (Layout == ElementLayout.Vertical)
			{
				float b = Elements.Last == null ? 0 : Elements.Last.Bottom;
				float remainder = this.Height - b;
				return remainder;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// A null element, or one already in this container, throws. An element in another
		/// container is removed from it first. Layout runs from the inserted element, so earlier
		/// children keep their place. The handler is attached after layout, so the size forced
		/// during that layout does not call back into PerformLayout for this element.
		/// </summary>
		public void InsertElement(int index, Element element)
		{
			if (element == null)
				throw new ArgumentNullException();
			else if (Elements.Contains(element))
				throw new AlreadyExistException();
			else
			{
				if (element.Container != null)
					element.Container.RemoveElement(element);

				Elements.Insert(index, element);
				element.Container = this;

				PerformLayout(element);
				element.SizeChanged += Element_SizeChanged;
			}
		}

		/// <summary>
		/// Appends after the last child.
		/// </summary>
		public void AddElement(Element element)
		{
			InsertElement(_Elements.Count, element);
		}

		/// <summary>
		/// After removal, layout restarts at the child that moved into the freed index. When the
		/// last child is removed that is null, and PerformLayout(null) lays out from the first
		/// child.
		/// </summary>
		public void RemoveElement(Element elem)
		{
			if (elem == null)
				throw new ArgumentNullException();
			else if (!Elements.Contains(elem))
				throw new NotFoundException();
			else
			{
				int index = Elements.IndexOf(elem);
				Elements.RemoveAt(index);
				elem.Container = null;
				elem.SizeChanged -= Element_SizeChanged;

				var new_active = index < Elements.Count ? Elements[index] : null;
				PerformLayout(new_active);
			}
		}

		/// <summary>
		/// Lays out every child from index 0.
		/// </summary>
		public void PerformLayout()
		{
			PerformLayout(null);
		}

		public void SuspendLayout()
		{
			_SuspendLayoutCount++;
		}

		public void ResumeLayout()
		{
			_SuspendLayoutCount--;
		}

		/// <summary>
		/// Preferred size along the stacking axis is the sum of the child preferences. The other
		/// axis keeps the container's current size.
		/// </summary>
		public override SizeF GetPreferredSize()
		{
			// Example: a Vertical container 400 wide whose children prefer heights 20 and 35
			// reports (400, 55); a Free container reports (0, 0) from the base.
			if (Layout == ElementLayout.Horizontal)
			{
				float sumw = 0;
				foreach (var elem in Elements)
					sumw += elem.PreferredSize.Width;

				return new SizeF(sumw, this.Height);
			}
			else if (Layout == ElementLayout.Vertical)
			{
				float sumh = 0;
				foreach (var elem in Elements)
					sumh += elem.PreferredSize.Height;

				return new SizeF(this.Width, sumh);
			}
			else
				return base.GetPreferredSize();
		}

		/// <summary>
		/// Does nothing for Free, and throws NotFoundException for an element not in Elements. Each
		/// child from startIndex is forced to sit right after the previous child's far edge and is
		/// stretched to the container's cross size. Example, horizontal with widths 30 and 50: the
		/// children land at left 0 and 30, both as tall as the container. Stretching a child can
		/// raise its SizeChanged, which re-enters PerformLayout from that child.
		/// </summary>
		public void PerformLayout(Element affectedElement)
		{
			if (Layout == ElementLayout.Free)
				return;

			this.SuspendLayout();

			int startIndex = (affectedElement == null) ? 0 : _Elements.IndexOf(affectedElement);
			if (startIndex < 0)
				throw new NotFoundException();

			if (Layout == ElementLayout.Horizontal)
			{
				for (int i = startIndex; i < Elements.Count; i++)
				{
					float left = i > 0 ? Elements[i - 1].Right : 0;
					Elements[i].SetLocation(left, 0, true);
					Elements[i].Height = Height;
				}
			}
			else if (_Layout == ElementLayout.Vertical)
			{
				for (int i = startIndex; i < Elements.Count; i++)
				{
					float top = i > 0 ? Elements[i - 1].Bottom : 0;
					_Elements[i].SetLocation(0, top, true);
					_Elements[i].Width = Width;
				}
			}

			this.ResumeLayout();
		}

		/// <summary>
		/// A resized child shifts itself and every later sibling.
		/// </summary>
		void Element_SizeChanged(object sender, EventArgs e)
		{
			if (Layout == ElementLayout.Free)
				return;

			PerformLayout((Element)sender);
		}

		/// <summary>
		/// Re-lays out every child so stretched children follow the container's new cross size.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			PerformLayout();
		}
	}

	/// <summary>
	/// Carries the requested size into OnResizing; handlers overwrite Width and Height to change
	/// what SetSize applies.
	/// </summary>
	public class ResizingEventArgs : EventArgs
	{
		public float Width;
		public float Height;

		public ResizingEventArgs(SizeF size)
		{
			Width = size.Width;
			Height = size.Height;
		}

		public ResizingEventArgs(float width, float height)
		{
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// Read-only to public callers; the protected internal Insert and RemoveAt write to the wrapped
	/// list through Items. First and Last return null when empty.
	/// </summary>
	public class ElementCollection : System.Collections.ObjectModel.ReadOnlyCollection<Element>
	{
		public ElementCollection()
			: base(new System.Collections.Generic.List<Element>())
		{

		}

		public Element First
		{
			get { return (Items.Count > 0) ? Items[0] : null; }
		}

		public Element Last
		{
			get { return (Items.Count > 0) ? Items[Items.Count - 1] : null; }
		}

		protected internal new void Insert(int index, Element elem)
		{
			Items.Insert(index, elem);
		}

		protected internal void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}
	}
}
