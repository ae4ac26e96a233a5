/*
 * A draggable line marker defined by a start point (MarkerPosition) and an offset to its end
 * (MarkerSize), drawn as a square at the start and a circle at the end. Mouse handling records in
 * CurrentPoint which handle is under the cursor. The MarkerPosition setter uses that value to
 * decide whether a drag moves the whole line or only its end. The geometry helpers classify the
 * line as mostly horizontal or vertical and extend it to the control's edges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ObroTo;

namespace QuareLix.WindowlessControls.Markers
{
	public class TiltMarker : Marker
	{

		#region Constructor

		public TiltMarker()
		{
			ForeColor = RalroroColors.MarkerColor;
			// HitOffset is the half-width of the square grab zone around each handle. With 5, a
			// cursor up to 4 pixels away on each axis still hits.
			HitOffset = 5;
		}
		#endregion

		#region Overrides

		public virtual Size MarkerSize
		{
			set
			{
				// A size of zero on both axes is ignored and the previous offset is kept, so the
				// end never collapses onto the start.
				if (value.Height != 0 || value.Width != 0)
				{
					mEndPoint = value;
					Refresh();
				}
			}
			get
			{
				return mEndPoint;
			}
		}

		protected override Rectangle GetMarkerRectangle(Point MarkerPosition)
		{
			return Bounds;
		}
		public virtual Point EndMarkerPosition
		{
			set
			{
				// Stores the end as an offset from the start. For example, start (10,20) and end
				// (40,5) give MarkerSize (30,-15).
				Size lSize = new Size(value.X - MarkerPosition.X, value.Y - MarkerPosition.Y);
				MarkerSize = lSize;
			}
			get
			{
				Point lP;

				{
					Point p = MarkerPosition;
					lP = new Point(p.X + MarkerSize.Width, MarkerPosition.Y + MarkerSize.Height);
				}


				return lP;
			}
		}


		/// <summary>
		/// Picks EndPoint when the cursor lies strictly within HitOffset of the end on both axes.
		/// Anything else counts as StartPoint, including a cursor that is near neither handle.
		/// </summary>
		private TiltPoints GetTiltPoint(MouseEventArgs e)
		{


			if (e.Y < EndMarkerPosition.Y + HitOffset && e.Y > EndMarkerPosition.Y - HitOffset
					&& e.X < EndMarkerPosition.X + HitOffset && e.X > EndMarkerPosition.X - HitOffset)
			{
				return TiltPoints.EndPoint;
			}
			else
			{
				return TiltPoints.StartPoint;
			}
		}

		protected override bool HitTest(Point cursorCoordinates)
		{
			bool lHits = false;

			if (base.HitTest(cursorCoordinates))
			{
				// Strict comparisons form an open square of side 2*HitOffset around each handle. A
				// cursor lying on the line between the handles does not hit.
				bool lHitBegin = cursorCoordinates.Y < MarkerPosition.Y + HitOffset && cursorCoordinates.Y > MarkerPosition.Y - HitOffset
						&& cursorCoordinates.X < MarkerPosition.X + HitOffset && cursorCoordinates.X > MarkerPosition.X - HitOffset;

				bool lHitEnd = cursorCoordinates.Y < EndMarkerPosition.Y + HitOffset && cursorCoordinates.Y > EndMarkerPosition.Y - HitOffset
						&& cursorCoordinates.X < EndMarkerPosition.X + HitOffset && cursorCoordinates.X > EndMarkerPosition.X - HitOffset;


				lHits = lHitBegin || lHitEnd;
			}

			return lHits;
		}
		public override Cursor Cursor
		{
			get
			{
				Cursor lCursor = null;

				// The cursor shape follows the handle under the mouse. The setter forwards to
				// base, but the getter never reads that value back.
				switch (CurrentPoint)
				{
					case TiltPoints.StartPoint:
						lCursor = Cursors.Cross;
						break;
					case TiltPoints.EndPoint:
						lCursor = Cursors.Hand;
						break;
				}

				return lCursor;
			}
			set
			{
				base.Cursor = value;
			}
		}
		#endregion

		#region Utilities

		protected MarkerOrientation GetMarkerOrientation(Point StartPoint, Size SizeOfMarker)
		{

			// A zero width or height settles the orientation directly and keeps the slope below
			// from dividing by zero.
			if (SizeOfMarker.Width == 0)
			{
				return MarkerOrientation.Vertical;
			}
			else if (SizeOfMarker.Height == 0)
			{
				return MarkerOrientation.Horizontal;
			}
			else
			{
				Point lpOrig;
				{
					Point p = StartPoint;

					// Takes the left-hand endpoint as the origin, so the slope is followed
					// rightward from it.
					lpOrig = SizeOfMarker.Width > 0 ? p : new Point(p.X + SizeOfMarker.Width, p.Y + SizeOfMarker.Height);
				}

				double lSlope = (double)SizeOfMarker.Height / (double)SizeOfMarker.Width;
				Point lpExtended = new Point();

				// Extends the line leftward to the left edge. If the origin is already at or left
				// of that edge, lpExtended stays at (0,0).
				if (lpOrig.X > ClientRectangle.Left)
				{
					lpExtended.X = ClientRectangle.Left;
					lpExtended.Y = (int)(lpOrig.Y - (lpOrig.X - ClientRectangle.Left) * lSlope);
				}

				// If the extended line leaves through the top or bottom before reaching the left
				// edge, the line is steep and counts as Vertical. Example, with the client area at
				// (0,0): start (50,50) and size (10,40) give slope 4 and Y = 50 - 50*4 = -150, so
				// Vertical.
				if (lpExtended.Y < ClientRectangle.Top || lpExtended.Y > Height)
				{
					return MarkerOrientation.Vertical;
				}
				else
				{
					return MarkerOrientation.Horizontal;
				}
			}
		}
		/// <summary>
		/// Extends the segment to the control's edges while keeping its slope: left to right for a
		/// horizontal line, top to bottom for a vertical one. Example with Width 100: start (20,30)
		/// and size (10,5) are horizontal with slope 0.5, so Org = (0,20) and End = (100, 35 +
		/// 70*0.5) = (100,70).
		/// </summary>
		protected void GetStartStopPoints(Point StartPoint, Size SizeOfMarker, out Point Org, out Point End)
		{
			Point lEndPoint;
			{
				Point p = StartPoint;
				lEndPoint = new Point(p.X + SizeOfMarker.Width, p.Y + SizeOfMarker.Height);
			}

			if (GetMarkerOrientation(StartPoint, SizeOfMarker) == MarkerOrientation.Horizontal)
			{

				Point lpOrigin = SizeOfMarker.Width > 0 ? StartPoint : lEndPoint;
				Point lpEnd = SizeOfMarker.Width < 0 ? StartPoint : lEndPoint;

				Org = lpOrigin;
				End = lpEnd;

				// Width is nonzero here, because GetMarkerOrientation returns Vertical for a zero
				// width.
				double lSlope = (double)SizeOfMarker.Height / (double)SizeOfMarker.Width;

				if (lpOrigin.X > 0)
				{
					Org.X = 0;
					Org.Y = (int)(lpOrigin.Y - lpOrigin.X * lSlope);
				}

				if (lpEnd.X < Width)
				{
					End.X = Width;
					End.Y = (int)(lpEnd.Y + ((Width - lpEnd.X)) * lSlope);
				}
			}
			else
			{
				Point lpOrigin = SizeOfMarker.Height > 0 ? StartPoint : lEndPoint;
				Point lpEnd = SizeOfMarker.Height < 0 ? StartPoint : lEndPoint;

				Org = lpOrigin;
				End = lpEnd;

				double lSlopeInverse = (double)SizeOfMarker.Width / (double)SizeOfMarker.Height;

				if (lpOrigin.Y > 0)
				{
					Org.X = (int)(lpOrigin.X - lpOrigin.Y * lSlopeInverse);
					Org.Y = 0;
				}

				if (lpEnd.Y < Height)
				{
					End.X = (int)(lpEnd.X + (Height - lpEnd.Y) * lSlopeInverse);
					End.Y = Height;
				}

			}
		}

		protected override void GetStartStopPoints(Point MarkerValue, out Point Org, out Point End)
		{
			GetStartStopPoints(MarkerValue, MarkerSize, out Org, out End);
		}
		/// <summary>
		/// Computes the extended line for a candidate size from the current start, without changing
		/// MarkerSize.
		/// </summary>
		protected void GetStartStopPoints(Size LocalMarkerSize, out Point Org, out Point End)
		{
			GetStartStopPoints(MarkerPosition, LocalMarkerSize, out Org, out End);
		}
		#endregion

		#region Paint
		protected override void OnPaint(WLCPaintEventArgs e)
		{
			// While the start point lies outside the window nothing is drawn, not even the base
			// painting.
			if (PointInWindow(MarkerPosition))
			{

				int dim = 3;

				e.Graphics.DrawRectangle(Pens.Red, MarkerPosition.X - dim, MarkerPosition.Y - dim, 2 * dim, 2 * dim);
				e.Graphics.DrawEllipse(Pens.Red, EndMarkerPosition.X - dim, EndMarkerPosition.Y - dim, 2 * dim, 2 * dim);

				base.OnPaint(e);

			}
		}
		#endregion

		#region Mouse

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// During a drag the handle chosen at mouse-down is kept, so passing over the other
			// handle does not switch the drag target.
			if (!IsDragging)
			{
				CurrentPoint = GetTiltPoint(e);
			}

			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			CurrentPoint = GetTiltPoint(e);
			base.OnMouseDown(e);
		}
		public override Point MarkerPosition
		{
			set
			{

				// Moving the start shifts the whole line, because the end is stored as an offset.
				// The move is undone if the end would then fall outside Bounds.
				if (CurrentPoint == TiltPoints.StartPoint)
				{
					Point lLastValue = base.MarkerPosition;
					base.MarkerPosition = value;

					if (!Bounds.Contains(EndMarkerPosition))
					{
						base.MarkerPosition = lLastValue;
						return;
					}

				}
				else
				{
					// Dragging the end changes only MarkerSize and leaves the start where it is.
					EndMarkerPosition = value;
				}
			}
			get
			{
				return base.MarkerPosition;
			}
		}

		#endregion

		#region Enums

		protected enum MarkerOrientation
		{
			Horizontal,
			Vertical
		}

		private enum TiltPoints
		{
			StartPoint,
			EndPoint
		}
		#endregion

		#region Private members
		/// <summary>
		/// Offset from start to end. The initial (1,0) makes the marker a one-pixel horizontal
		/// line.
		/// </summary>
		private Size mEndPoint = new Size(1, 0);
		private TiltPoints CurrentPoint = TiltPoints.StartPoint;

		#endregion


	}
}
