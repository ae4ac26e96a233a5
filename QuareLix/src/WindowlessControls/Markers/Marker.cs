/*
 * Base for draggable line markers on a windowless control: subclasses supply the line's end points
 * and the rectangle used as the control's region. The position is kept in units and turned into
 * pixels through the Converter, or used directly as pixels when none is set. Each position setter
 * repaints the union of the old and new regions and then raises MarkerChangedPosition. Mouse down
 * on a hit starts a drag, mouse moves follow it inside the client area, and mouse up sets the
 * final position and ends it.
 */
using System;
using System.Drawing;
using UnitsConversion;
using ObroTo;


namespace QuareLix.WindowlessControls.Markers
{
	/// <summary>
	/// Summary description for Marker.
	/// </summary>
	public abstract class Marker : WindowlessControl, IGraphicMarker
	{
		private Color mActiveColor = Color.Empty;

		// MarkerChangedProperties event
		public event OnMarkerChangeProperties MarkerChangePropertiesEvent;

		// ActiveColorChanged event
		public event EventHandler ActiveColorChanged;

		// InactiveColorChanged event
		public event EventHandler InactiveColorChanged;

		public Marker()
		{
			Selectible = true;
			ActiveColor	= RalroroColors.HighlightedMarkerColor;
			InactiveColor = RalroroColors.MarkerColor;
		}

		#region Marker Abstract
		protected abstract void GetStartStopPoints(Point MarkerValue, out Point Org, out Point End);
		protected abstract Rectangle GetMarkerRectangle(Point MarkerValue);
		#endregion

		#region Properties
		public Color ActiveColor
		{
			get { return mActiveColor; }
			set
			{
				if(value != this.ActiveColor)
				{
					mActiveColor = value;
					OnActiveColorChanged(EventArgs.Empty);

					this.Refresh();
				}
			}
		}

		/// <summary>
		/// The inactive color is stored as ForeColor; OnForeColorChanged below turns any ForeColor
		/// change into InactiveColorChanged.
		/// </summary>
		public Color InactiveColor
		{
			get { return this.ForeColor; }
			set
			{
				if(value != this.InactiveColor)
				{
					this.ForeColor = value;
				}
			}
		}

		/// <summary>
		/// The active color is used only for a selectible marker that is selected or under the
		/// pointer; a marker that is not selectible always shows the inactive color.
		/// </summary>
		public Color CurrentMarkerColor
		{
			get
			{
				if(this.Selectible == false ||
				   (this.Selected == false && this.Pointed == false))
				{
					return this.InactiveColor;
				}

				return this.ActiveColor;
			}
		}
		#endregion

		#region Events
		protected virtual void OnActiveColorChanged(EventArgs e)
		{
			if(this.ActiveColorChanged != null)
				ActiveColorChanged(this, e);
		}

		protected virtual void OnInactiveColorChanged(EventArgs e)
		{
			if(this.InactiveColorChanged != null)
				InactiveColorChanged(this, e);
		}
		#endregion

		#region Methods
		protected bool PointInWindow(int x, int y)
		{
			return this.ClientRectangle.Contains(x, y);
		}

		protected bool PointInWindow(Point p)
		{
			return this.PointInWindow(p.X, p.Y);
		}

		protected PointF GetUnitsFromPixelPoint(Point p)
		{
			if(this.mConverter != null)
			{
				 return new PointF(	(float)this.mConverter.ToXUnits(p.X, this.ClientRectangle), 
									(float)this.mConverter.ToYUnits(p.Y, this.ClientRectangle));
			}

			// Without a converter the pixel values are returned unchanged as units.
			return new PointF((float)p.X, (float)p.Y);
		}

		/// <summary>
		/// Casting to int truncates, so a converted 12.7 becomes pixel 12.
		/// </summary>
		protected Point GetPixelPointFromUnits(PointF u)
		{
			if(this.mConverter != null)
			{
				return new Point(	(int)this.mConverter.FromXUnits(u.X, this.ClientRectangle),
									(int)this.mConverter.FromYUnits(u.Y, this.ClientRectangle));
			}

			return new Point((int)u.X,(int)u.Y);
		}
		#endregion

		#region Marker position properties

		// this properties are calculated by the functions based on the converter.
		private PointF mCurrentUnitPosition = new PointF();

		/// <summary>
		/// Changing one coordinate keeps the other; the old region is copied before UpdateRegion so
		/// the area the line left is repainted along with the new one, and Update runs before
		/// MarkerChangedPosition is raised.
		/// </summary>
		public virtual float UnitsX
		{
			get
			{
				return this.mCurrentUnitPosition.X;
			}
			set
			{
				if(this.mCurrentUnitPosition.X != value)
				{
					using(Region region = new Region(this.Region.GetRegionData()))
					{
						this.mCurrentUnitPosition = new PointF(value, this.UnitsY);

						this.UpdateRegion();

						region.Union(this.Region);
						this.Refresh(region);
						this.Update();

						this.OnMarkerChangedPosition(EventArgs.Empty);
					}
				}
			}
		}

		public virtual float UnitsY
		{
			get
			{
				return this.mCurrentUnitPosition.Y;
			}
			set
			{
				if(this.mCurrentUnitPosition.Y != value)
				{
					using(Region region = new Region(this.Region.GetRegionData()))
					{
						this.mCurrentUnitPosition = new PointF(this.UnitsX, value);
						this.UpdateRegion();

						region.Union(this.Region);
						this.Refresh(region);
						this.Update();

						this.OnMarkerChangedPosition(EventArgs.Empty);
					}
				}
			}
		}

		public virtual Point MarkerPosition
		{
			get
			{
				return GetPixelPointFromUnits(this.mCurrentUnitPosition);
			}
			set
			{
                PointF newPosition = GetUnitsFromPixelPoint(value);

				// Positions whose conversion yields NaN are ignored, as are ones equal to the
				// current units.
				if (newPosition != this.mCurrentUnitPosition && !float.IsNaN(newPosition.X) && !float.IsNaN(newPosition.Y))
				{
					using(Region region = new Region(this.Region.GetRegionData()))
					{
						this.mCurrentUnitPosition = newPosition;
						this.UpdateRegion();
					
						region.Union(this.Region);
						this.Refresh(region);
						this.Update();
					
						this.OnMarkerChangedPosition(EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Sets units directly, skipping the converter.
		/// </summary>
		public virtual PointF MarkerUnitsPosition
		{
			get
			{
				return this.mCurrentUnitPosition;
			}
			set
			{
				if(this.mCurrentUnitPosition != value)
				{
					using(Region region = new Region(this.Region.GetRegionData()))
					{
						this.mCurrentUnitPosition = value;
						this.UpdateRegion();
					
						region.Union(this.Region);
						this.Refresh(region);
						this.Update();
					
						this.OnMarkerChangedPosition(EventArgs.Empty);
					}
				}
			}
		}
		#endregion

		#region Unit to pixel conversion
		private UnitsPixelConverter mConverter = null;

		/// <summary>
		/// Replacing the converter neither moves nor repaints the marker; the stored units are read
		/// through the new converter at the next paint or position read.
		/// </summary>
		public UnitsPixelConverter Converter
		{
			get
			{
				return this.mConverter;
			}
			set
			{
				this.mConverter = value;
			}
		}
		#endregion

		#region Drawing

		protected override void OnPaint(WLCPaintEventArgs e)
		{
			// Nothing is drawn when the marker's pixel position falls outside the client
			// rectangle.
			if(this.PointInWindow(MarkerPosition))
			{
				Point Org;
				Point End;

				this.GetStartStopPoints(MarkerPosition, out Org, out End);

				// Draw marker
				using(Pen pen = new Pen(this.GetDrawingColor(this.CurrentMarkerColor, false)))
				{
					e.Graphics.DrawLine(pen, Org, End);
				}
			}

			base.OnPaint (e);
		}

		#endregion

		#region Events Implementation

		/// <summary>
		/// Repaints so CurrentMarkerColor can switch between active and inactive.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);

			this.Refresh();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			this.Refresh();
		}

		protected override void OnSelectedChanged(EventArgs e)
		{
			base.OnSelectedChanged (e);

			this.Refresh();
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			base.OnForeColorChanged (e);

			this.OnInactiveColorChanged(e);
		}
		#endregion

		#region Region Updating

		/// <summary>
		/// Rebuilds the region as just the subclass's marker rectangle at the current pixel
		/// position; a null region is left as is.
		/// </summary>
		protected override void AdjustRegion(ref Region reg)
		{
			if(reg != null)
			{
				reg.MakeEmpty();

				reg.Union(this.GetMarkerRectangle(this.MarkerPosition));
			}
		}
		#endregion

		#region Dragging Events
		/// <summary>
		/// True from a mouse down that hit the marker until the next mouse up.
		/// </summary>
		protected bool IsDragging = false;

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if(this.IsDragging == true && this.PointInWindow(e.X, e.Y))
			{
				this.MarkerPosition = new Point(e.X, e.Y);
			}
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// The click point becomes the marker position at once, so the line jumps to the cursor
			// within the hit band before dragging.
			if(this.IsDragging == false &&
			   this.HitTest(new Point(e.X, e.Y)) == true &&
			   this.PointInWindow(e.X, e.Y))
			{
				this.MarkerPosition = new Point(e.X, e.Y);
				this.IsDragging = true;
			}
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);

			if(this.IsDragging == true)
			{
				// A release outside the client area keeps the last in-window position but still
				// ends the drag.
				if(this.PointInWindow(e.X, e.Y))
				{
					this.MarkerPosition = new Point(e.X, e.Y);
				}

				this.IsDragging = false;
			}
		}

		#endregion

		#region Marker Position changed event
		
		// MarkerChangedPosition event
		public event EventHandler MarkerChangedPosition;

		protected virtual void OnMarkerChangedPosition(EventArgs e)
		{
			if(MarkerChangedPosition != null)
				MarkerChangedPosition(this, e);
		}
		#endregion
	}
}
