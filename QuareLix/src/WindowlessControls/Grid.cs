/*
 * Draws evenly spaced horizontal and vertical lines across a windowless control, with each outer
 * edge optional, and remembers where it drew them for InRegion. Every layout setter that changes a
 * value repaints through OnGridPropertyChanged. OnPaint rebuilds the two coordinate lists from
 * scratch each time, so InRegion answers against the most recent paint and returns 0 before the
 * first one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using ObroTo;

namespace QuareLix.WindowlessControls
{
	/// <summary>
	/// Implements a WindowlessControl
	/// </summary>
	public class Grid : WindowlessControl, IGridRegion
	{
		#region Private fields
        private byte				mVerticalDivisions;
        private byte				mHorizontalDivisions;
		private bool				mDrawTop;
		private bool				mDrawBottom;
		private bool				mDrawLeft;
		private bool				mDrawRight;
		
		private DashStyle		mLineStyle;
		private int				mLineTickness;

        //IN DRAWING COORINATES
        private ArrayList mArrayListX = new ArrayList();
        /// <summary>
        /// In both lists the first two entries are the control's two edges, used as the extent of
        /// every line; the drawn lines' positions follow as boxed ints.
        /// </summary>
        private ArrayList mArrayListY = new ArrayList();
		#endregion

		public Grid() : base()
		{
			this.ForeColor = RalroroColors.GridLineColor;
		}

		#region Properties
		/// <summary>
		/// DefaultValue only informs the designer; the field itself starts at 0. This count spaces
		/// the horizontal lines drawn in OnPaint.
		/// </summary>
		[DefaultValue(7)]
		public virtual byte VerticalDivisions
		{
			get{ return this.mVerticalDivisions; }
			set
			{
				if(value != this.VerticalDivisions)
				{
					this.mVerticalDivisions = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

        /// <summary>
        /// Spaces the vertical lines drawn in OnPaint; as above, the field starts at 0.
        /// </summary>
        [DefaultValue(10)]
        public virtual byte HorizontalDivisions
		{
			get{ return this.mHorizontalDivisions; }
			set
			{
				if(value != this.HorizontalDivisions)
				{
					this.mHorizontalDivisions = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public bool DrawTop
		{
			get{ return this.mDrawTop; }
			set
			{
				if(value != this.DrawTop)
				{
					this.mDrawTop = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public bool DrawLeft
		{
			get{ return this.mDrawLeft; }
			set
			{
				if(value != this.DrawLeft)
				{
					this.mDrawLeft = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public bool DrawRight
		{
			get{ return this.mDrawRight; }
			set
			{
				if(value != this.DrawRight)
				{
					this.mDrawRight = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public bool DrawTopBottomLeftRight
		{
			get{ return (this.mDrawRight == this.mDrawLeft == this.mDrawBottom == this.mDrawTop); }
			set
			{
				// The assigned value turns all four edges on or off.
				this.mDrawRight = this.mDrawLeft = this.mDrawBottom = this.mDrawTop = value;
				this.OnGridPropertyChanged(EventArgs.Empty);
			}
		}

		public bool DrawBottom
		{
			get{ return this.mDrawBottom; }
			set
			{
				if(value != this.DrawBottom)
				{
					this.mDrawBottom = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Setting the dash style requests no repaint, so the change shows at the next paint.
		/// </summary>
		public DashStyle LineType
		{
			get
			{ 
				return this.mLineStyle;
			}
			set
			{ 
				this.mLineStyle = value;
			}
		}

		public int LineThickness
		{
			get
			{ 
				return this.mLineTickness;
			}
			set
			{ 
				if(value != this.LineThickness)
				{
					this.mLineTickness = value;
					this.OnGridPropertyChanged(EventArgs.Empty);
				}
			}
		}

		#endregion


		#region Events
		protected virtual void OnGridPropertyChanged(EventArgs e)
		{
			this.Refresh();
		}
		#endregion
		
		
		#region Paint code
		protected override void OnPaint(WLCPaintEventArgs e)
		{
			// The pen is disposed in the finally block, so it is released even when drawing
			// throws.
			Pen pen = new Pen(this.GetDrawingColor(this.ForeColor, false), this.LineThickness);

			pen.DashStyle = this.mLineStyle;
			
			try
			{					
                this.mArrayListY.Clear();
                this.mArrayListY.Add(WindowlessControl.ClientToDrawingY(e.DrawingOrigin, 0));
                this.mArrayListY.Add(WindowlessControl.ClientToDrawingY(e.DrawingOrigin, this.Height));

                this.mArrayListX.Clear();
                this.mArrayListX.Add(WindowlessControl.ClientToDrawingX(e.DrawingOrigin, 0));
                this.mArrayListX.Add(WindowlessControl.ClientToDrawingX(e.DrawingOrigin, this.Width));

                int line;

                // Draw horizontal lines
                byte topline = (byte)(this.DrawTop ? 0 : 1);

                // Lines fall at Height * divY / VerticalDivisions, truncated: with Height 100, 4
                // divisions and DrawTop off, divY runs 1 to 3 giving 25, 50 and 75; with DrawTop
                // on, 0 is added. A count of 0 draws nothing and never divides.
                for (byte divY = topline; divY < this.mVerticalDivisions; divY++)
                {
                    line = WindowlessControl.ClientToDrawingY(e.DrawingOrigin, (int)((float)this.Height * (float)divY / this.mVerticalDivisions));

                    e.Graphics.DrawLine(pen,
                        (int)this.mArrayListX[0], line,
                        (int)this.mArrayListX[1], line);

                    this.mArrayListY.Add(line);
                }

                // we add the last line
                if (this.DrawBottom)
                {
                    // Height - 1 puts the bottom line on the last row inside the control, 99 in
                    // the example above.
                    line = WindowlessControl.ClientToDrawingY(e.DrawingOrigin, this.Height - 1);

                    e.Graphics.DrawLine(pen,
                        (int)this.mArrayListX[0], line,
                        (int)this.mArrayListX[1], line);

                    this.mArrayListY.Add(line);
                }

                // Draw vertical lines
                byte leftline = (byte)(this.DrawLeft ? 0 : 1);

                // Same spacing across Width using HorizontalDivisions; these lines span between
                // the two edge entries of the Y list.
                for (byte divX = leftline; divX < this.mHorizontalDivisions; divX++)
                {
                    line = WindowlessControl.ClientToDrawingX(e.DrawingOrigin, (int)((float)this.Width * (float)divX / this.mHorizontalDivisions));

                    e.Graphics.DrawLine(pen,
                        line, (int)this.mArrayListY[0],
                        line, (int)this.mArrayListY[1]);

                    this.mArrayListX.Add(line);
                }

                // we add the last line
                if (this.DrawRight)
                {
                    // Width - 1 keeps the right edge line inside the control.
                    line = WindowlessControl.ClientToDrawingX(e.DrawingOrigin, this.Width - 1);

                    e.Graphics.DrawLine(pen,
                        line, (int)this.mArrayListY[0],
                        line, (int)this.mArrayListY[1]);

                    this.mArrayListX.Add(line);
                }
			}
			catch(Exception ex)
			{
				// A failure while drawing is passed as its message to LanneTro.WriteLine and not
				// rethrown, so base.OnPaint still runs.
				LanneTro.WriteLine(ex.Message);
			}
			finally
			{
				pen.Dispose();
			}

			base.OnPaint (e);
		}
		#endregion

        /// <summary>
        /// The origin is the coordinates of the wlc, so we pass
        /// x:0,y:0 for the other wlc and x:other.DrawingOrigin to
        /// this wlc.DrawingOrigin
        /// </summary>
        /// <param name="x">x coordinate to test</param>
        /// <param name="y">y coordinate to test</param>
        /// <returns>0 nothing, 1 x, 2 y</returns>
		public int InRegion(int x, int y)
		{
            // Returns 3 when both coordinates match. Matching is exact equality against the stored
            // drawing coordinates, and the edge entries count even when that edge's line is not
            // drawn.
            int ret = 0;

            // Check if x value is on the grid            
            if (this.mArrayListX.Contains(x))
            {
                ret++;
            }

            //check if y value is on the grid
            if (this.mArrayListY.Contains(y))
            {
                ret = ret + 2;
            }

		    return ret;
		}
    }
}
