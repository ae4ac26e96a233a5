/*
 * A circular scope background that serves as an IPolarSystem, reporting an origin and a radius.
 * Both are derived from the control's Bounds unless set explicitly. It paints the circle, optional
 * tick marks around it and an optional broken cross through the centre. Other controls can read
 * Origin and Radius to place their drawing in the same polar frame.
 */
using System;
using System.Drawing;

using ObroTo;
using ObroTo.Math;

namespace QuareLix.WindowlessControls
{
	public class VectorScope : WindowlessControl, IPolarSystem
	{
      #region Properties

      #region IPolarSystem implementation

      public float Radius
		{
         get 
         {
            float lRadius =  mRadius;

            // NegativeInfinity means no radius has been set. The radius is then half the smaller
            // side less a 35-pixel margin, floored at the minimum: Bounds of 200x150 give 75 - 35
            // = 40.
            if (lRadius == float.NegativeInfinity)
            {
               lRadius = System.Math.Min(Bounds.Width, Bounds.Height) / 2.0f;

               lRadius -= 15 + 20;

               lRadius = System.Math.Max(lRadius, mMinimumRadius);

            }

            return lRadius;
         }
			set
			{
            // Any value, NegativeInfinity included, is clamped to at least 5. Once set, the radius
            // therefore no longer follows the Bounds.
            mRadius = System.Math.Max(value, mMinimumRadius);
			}
		}

		public PointF Origin
		{
			get
			{
            PointF lOrigin = mOrigin;

            // An empty origin means the centre of Bounds. This also applies when (0,0) is set
            // explicitly.
            if (lOrigin.IsEmpty)
            {
               Rectangle lControlPosition = Bounds;

               lOrigin = new PointF(lControlPosition.Left + lControlPosition.Width / 2.0f, lControlPosition.Top + lControlPosition.Height / 2.0f);
            }

				return lOrigin;
			}
			set
			{
				mOrigin = value;
			}
		}
		public float OriginX
		{
			get { return Origin.X; }
		}
		public float OriginY
		{
			get { return Origin.Y; }
		}
      #endregion

      public bool ShowRadialScales
		{
			set { mShowScales = value; }
			get { return mShowScales; }
		}

		public bool ShowQuarterCross
		{
			set { mShowCross = value; }
			get { return mShowCross; }
		}

		public Angle RadialScaleInterval
		{
			set { mScaleInterval = value; }
			get { return mScaleInterval; }
		}

		public Angle RadialScaleStart
		{
			set { mScaleStart = value; }
			get { return mScaleStart; }
		}
		#endregion

      #region Constructor
      public VectorScope()
      {
         ForeColor = RalroroColors.GridLineColor;

      }
      #endregion





      #region Protected methods

      protected override void OnPaint(WLCPaintEventArgs e)
		{
			using (Pen lPen = new Pen(GetDrawingColor(ForeColor, false), 2))
			{

				float lRadius = Radius;
				PointF lOrigin = Origin;


				e.Graphics.DrawEllipse(lPen, (float)(lOrigin.X - lRadius), (float)(lOrigin.Y - lRadius), (float)(lRadius * 2), (float)(lRadius * 2));

				if (ShowRadialScales)
				{
					int lToothSize = 6;

					// Ticks run from RadialScaleStart in RadialScaleInterval steps while the angle
					// stays below 360 degrees. The defaults of 0 and 10 give 36 ticks.
					for (Angle lScaleAngle = RadialScaleStart; lScaleAngle.Degrees < Angle.ThreeSixty.Degrees; lScaleAngle = lScaleAngle + RadialScaleInterval)
					{
						// Each tick is 6 pixels long and centred on the circle. A radius of 40
						// gives a tick from 37 to 43.
						float lRadiusInf = lRadius - lToothSize / 2f;
						float lRadiusSup = lRadius + lToothSize / 2f;

						PointF p1 = Trigo.GetPolarCartesianPosition(lScaleAngle, lRadiusInf);
						PointF p2 = Trigo.GetPolarCartesianPosition(lScaleAngle, lRadiusSup);


						e.Graphics.DrawLine(lPen, Cartesian.GetOffsetedGraphicalPosition(p1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(p2, lOrigin));
					}
				}

				if (ShowQuarterCross)
				{
					{
						// These are fractions of the radius. Each arm has a stub from the centre
						// to 0.083R, a gap, then a line from 0.277R to 1.055R that reaches just
						// past the circle. With R = 100, that is 0 to 8.3 and 27.7 to 105.5
						// pixels.
						const float space = 0.083f;
						const float lineStart = 0.277f;
						const float lineEnd = 1.055f;

						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y, lOrigin.X + space * Radius, lOrigin.Y);
						e.Graphics.DrawLine(lPen, lOrigin.X + lineStart * Radius, lOrigin.Y, lOrigin.X + lineEnd * Radius, lOrigin.Y);

						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y, lOrigin.X, lOrigin.Y + space * Radius);
						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y + lineStart * Radius, lOrigin.X, lOrigin.Y + lineEnd * Radius);

						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y, lOrigin.X - space * Radius, lOrigin.Y);
						e.Graphics.DrawLine(lPen, lOrigin.X - lineStart * Radius, lOrigin.Y, lOrigin.X - lineEnd * Radius, lOrigin.Y);

						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y, lOrigin.X, lOrigin.Y - space * Radius);
						e.Graphics.DrawLine(lPen, lOrigin.X, lOrigin.Y - lineStart * Radius, lOrigin.X, lOrigin.Y - lineEnd * Radius);

					}

				}
			}

			base.OnPaint(e);
		}
      #endregion

      #region Private members

      private bool mShowScales = true;
      private Angle mScaleInterval = new Angle(10);
      private Angle mScaleStart = new Angle(0);

      private bool mShowCross = true;

      /// <summary>
      /// Lower bound for both the automatic and the explicitly set radius.
      /// </summary>
      private const float mMinimumRadius = 5;
      private float mRadius = float.NegativeInfinity;

      private PointF mOrigin = PointF.Empty;
      #endregion
   }
}
