/*
 * Draws a target on the IPolarSystem supplied through PolarSystem: a small cross at
 * TargetCoordinates and, when BoxVisible, corner brackets of an annular sector around it. The
 * sector's angular width comes from TargetBoxSize. Its inner and outer amplitudes come from
 * BoxStartAmplitude and BoxStopAmplitude, whose values depend on AmplitudeMode. AdjustRegion,
 * HitTest and OnPaint each rebuild these values and pass them through the optional converter
 * together with the scope radius. Region and paint also clamp them to the radius when MustFitScope
 * is set. Polar angles grow counterclockwise, so they are negated for GDI+, whose angles grow
 * clockwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms.Design;

using ObroTo;
using ObroTo.Math;

namespace QuareLix.WindowlessControls
{
	public class VectorScopeTarget : WindowlessControl
	{
		#region Properties

		/// <summary>
		/// The polar frame that supplies origin and radius. While it is null nothing is drawn, and
		/// AdjustRegion falls back to the base region.
		/// </summary>
		public IPolarSystem PolarSystem
		{
			set { mPolarSystem = value; }
			get { return mPolarSystem; }
		}

		public PolarCoordinates TargetCoordinates
		{
			set { mCenter = value; }
			get { return mCenter; }
		}

		/// <summary>
		/// Angle gives the sector's full angular width. Amplitude gives its radial depth, which is
		/// used only in PolarCentered mode.
		/// </summary>
		public PolarCoordinates TargetBoxSize
		{
			set { mBoxSize = value; }
			get { return mBoxSize; }
		}

		public bool BoxVisible
		{
			set
			{
				if (mBoxVisible != value)
				{
					mBoxVisible = value;
					Refresh();
				}
			}
			get { return mBoxVisible; }
		}

		public BoxAmplitudeMode AmplitudeMode
		{
			set { mBoxAmpMode = value; }
			get { return mBoxAmpMode; }
		}

		public float BoxStartAmplitude
		{
			set { mBoxStartAmplitude = value; }
			get
			{
				float lAmplitude = 0;

				// PolarCentered centres the radial span on the target: amplitude 50 with a box
				// amplitude of 20 gives a start of 40 and a stop of 60. StartStop returns the
				// stored value as set.
				switch (AmplitudeMode)
				{
					case BoxAmplitudeMode.PolarCentered:
						lAmplitude = TargetCoordinates.Amplitude - TargetBoxSize.Amplitude / 2;
						break;
					case BoxAmplitudeMode.StartStop:
						lAmplitude = mBoxStartAmplitude;
						break;
				}

				return lAmplitude;
			}
		}

		public float BoxStopAmplitude
		{
			set { mBoxStopAmplitude = value; }
			get
			{
				float lAmplitude = 0;

				switch (AmplitudeMode)
				{
					case BoxAmplitudeMode.PolarCentered:
						lAmplitude = TargetCoordinates.Amplitude + TargetBoxSize.Amplitude / 2;
						break;
					case BoxAmplitudeMode.StartStop:
						lAmplitude = mBoxStopAmplitude;
						break;
				}

				return lAmplitude;
			}
		}


		/// <summary>
		/// Optional mapping of amplitudes and coordinates, given the scope radius. When it is null,
		/// the values are used as they are.
		/// </summary>
		public PolarCoordinatesConverter Converter
		{
			set { mConverter = value; }
		}

		/// <summary>
		/// When set, region and paint clamp the centre and box amplitudes to the scope radius so
		/// the target stays within the circle.
		/// </summary>
		public bool MustFitScope
		{
			set { mMustFitScope = value; }
			get { return mMustFitScope; }
		}
		#endregion


		#region Constructor & Initialisation
		public VectorScopeTarget()
		{
			InitializeComponents();
		}

		private void InitializeComponents()
		{
		}
		#endregion

		#region Protected methods

		protected override void AdjustRegion(ref Region reg)
		{
			try
			{
				// The region is rebuilt from empty on every call as an annular sector: the outer
				// pie minus the inner pie.
				reg.MakeEmpty();

				using (System.Drawing.Drawing2D.GraphicsPath lGP = new System.Drawing.Drawing2D.GraphicsPath(System.Drawing.Drawing2D.FillMode.Winding))
				{

					PointF lOrigin = new PointF(PolarSystem.OriginX, PolarSystem.OriginY);
					float lPolarRadius = PolarSystem.Radius;

					PolarCoordinates lPolarCenter = new PolarCoordinates();
					PolarCoordinates LocalBoxSize;
					float lBoxAmpStart, lBoxAmpStop;

					lPolarCenter.Angle = TargetCoordinates.Angle;
					lPolarCenter.Amplitude = TargetCoordinates.Amplitude;
					LocalBoxSize = TargetBoxSize;
					lBoxAmpStart = BoxStartAmplitude;
					lBoxAmpStop = BoxStopAmplitude;

					if (mConverter != null)
					{
						lBoxAmpStart = mConverter.GetConvertedAmplitude(lBoxAmpStart, lPolarRadius);
						lBoxAmpStop = mConverter.GetConvertedAmplitude(lBoxAmpStop, lPolarRadius);

						lPolarCenter = mConverter.GetConvertedCoordinates(lPolarCenter, lPolarRadius);

					}

					if (MustFitScope)
					{
						lPolarCenter.Amplitude = System.Math.Min(lPolarRadius, lPolarCenter.Amplitude);
						lBoxAmpStart = System.Math.Min(lPolarRadius, lBoxAmpStart);
						lBoxAmpStop = System.Math.Min(lPolarRadius, lBoxAmpStop);
					}


					// Pads the region by 2 pixels radially and 1 degree on each side beyond the
					// box. Example: amplitudes 40 to 60 and angles 20 to 40 give a region from
					// radius 38 to 62 and from 19 to 41 degrees.
					lBoxAmpStart -= 2;
					lBoxAmpStop += 2;

					Angle lAngleInf = new Angle(lPolarCenter.Angle.Degrees - LocalBoxSize.Angle.Degrees / 2 - 1);
					Angle lAngleSup = new Angle(lPolarCenter.Angle.Degrees + LocalBoxSize.Angle.Degrees / 2 + 1);

					// The start angle is negated and the sweep is negative, so the pie runs
					// counterclockwise on screen from the lower angle through the box width plus 2
					// degrees.
					lGP.AddPie(lOrigin.X-lBoxAmpStop, lOrigin.Y-lBoxAmpStop, lBoxAmpStop * 2, lBoxAmpStop * 2, -lAngleInf.Degrees, (float)-(LocalBoxSize.Angle.Degrees + 2));

					reg.Union(lGP);

					lGP.Reset();

					lGP.AddPie(lOrigin.X-lBoxAmpStart, lOrigin.Y-lBoxAmpStart, lBoxAmpStart * 2, lBoxAmpStart * 2, -lAngleInf.Degrees, (float)-(LocalBoxSize.Angle.Degrees + 2));

					reg.Exclude(lGP);
				}
			}
			catch (Exception)
			{
				// Any exception while building the sector, for example from a null PolarSystem,
				// hands the region to the base implementation.
				base.AdjustRegion(ref reg);
			}

		}



		protected override bool HitTest(Point cursorCoordinates)
		{
			bool lHits = false;

			if (base.HitTest(cursorCoordinates))
			{
				// Screen Y grows downward, so the Y offset is reversed to get counterclockwise
				// polar angles that match the drawing.
				PolarCoordinates lPolarCursor = PolarCoordinates.FromCartesianCoordinates(cursorCoordinates.X - mPolarSystem.OriginX, mPolarSystem.OriginY - cursorCoordinates.Y);
				float lBoxAmpStop = BoxStopAmplitude;
				float lBoxAmpStart = BoxStartAmplitude;

				if (mConverter != null)
				{
					lBoxAmpStop = mConverter.GetConvertedAmplitude(lBoxAmpStop, mPolarSystem.Radius);
					lBoxAmpStart = mConverter.GetConvertedAmplitude(lBoxAmpStart, mPolarSystem.Radius);
				}


				// The cursor hits when its amplitude lies within the start-stop span and its angle
				// within half the box width of the target angle. The angle test uses
				// TargetCoordinates.Angle without the converter, and no MustFitScope clamp is
				// applied here.
				lHits = (lPolarCursor.Amplitude <= lBoxAmpStop && lPolarCursor.Amplitude >= lBoxAmpStart)
					&& (lPolarCursor.Angle.Degrees <= TargetCoordinates.Angle.Degrees + TargetBoxSize.Angle.Degrees / 2)
					&& (lPolarCursor.Angle.Degrees >= TargetCoordinates.Angle.Degrees - TargetBoxSize.Angle.Degrees / 2);
			}

			return lHits;
		}
		protected override void OnPaint(WLCPaintEventArgs e)
		{
			if (PolarSystem != null)
			{
				using (Pen line = new Pen(GetDrawingColor(ForeColor, false), 2))
				{

					PointF lOrigin = new PointF(PolarSystem.OriginX, PolarSystem.OriginY);
					float lPolarRadius = PolarSystem.Radius;

					PolarCoordinates lPolarCenter = new PolarCoordinates();
					PolarCoordinates LocalBoxSize;
					float lBoxAmpStart, lBoxAmpStop;

					lPolarCenter.Angle = TargetCoordinates.Angle;
					lPolarCenter.Amplitude = TargetCoordinates.Amplitude;
					LocalBoxSize = TargetBoxSize;
					lBoxAmpStart = BoxStartAmplitude;
					lBoxAmpStop = BoxStopAmplitude;

					// Start, stop and centre are converted with the scope radius before the clamp,
					// so MustFitScope limits the converted values.
					if (mConverter != null)
					{
						lBoxAmpStart = mConverter.GetConvertedAmplitude(lBoxAmpStart, lPolarRadius);
						lBoxAmpStop = mConverter.GetConvertedAmplitude(lBoxAmpStop, lPolarRadius);

						lPolarCenter = mConverter.GetConvertedCoordinates(lPolarCenter, lPolarRadius);

					}

					if (MustFitScope)
					{
						lPolarCenter.Amplitude = System.Math.Min(lPolarRadius, lPolarCenter.Amplitude);
						lBoxAmpStart = System.Math.Min(lPolarRadius, lBoxAmpStart);
						lBoxAmpStop = System.Math.Min(lPolarRadius, lBoxAmpStop);
					}

					#region Draw
					/*****************************************************/
					/* Dessin du cadre                                   */
					/*****************************************************/
					if (BoxVisible)
					{
						const float DELTA_ANGLE = 2;

						Angle lAngleInf = new Angle(lPolarCenter.Angle.Degrees - LocalBoxSize.Angle.Degrees / 2);
						Angle lAngleSup = new Angle(lPolarCenter.Angle.Degrees + LocalBoxSize.Angle.Degrees / 2);


						{
							// Radial teeth 7 pixels long at the four box corners. On each edge
							// angle, one tooth runs outward from the inner amplitude and one runs
							// inward from the outer amplitude. With amplitudes 40 and 60, the
							// teeth span 40 to 47 and 53 to 60.
							const float lToothSize = 7;

							float lAmp;
							float lAmpSup;

							PointF lP1, lP2;

							lAmp = lBoxAmpStart;
							lAmpSup = lAmp + lToothSize;

							lP1 = Trigo.GetPolarCartesianPosition(lAngleInf, lAmp);
							lP2 = Trigo.GetPolarCartesianPosition(lAngleInf, lAmpSup);
							e.Graphics.DrawLine(line, Cartesian.GetOffsetedGraphicalPosition(lP1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(lP2, lOrigin));

							lAmp = lBoxAmpStop;
							lAmpSup = lAmp - lToothSize;

							lP1 = Trigo.GetPolarCartesianPosition(lAngleInf, lAmp);
							lP2 = Trigo.GetPolarCartesianPosition(lAngleInf, lAmpSup);
							e.Graphics.DrawLine(line, Cartesian.GetOffsetedGraphicalPosition(lP1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(lP2, lOrigin));

							lAmp = lBoxAmpStart;
							lAmpSup = lAmp + lToothSize;

							lP1 = Trigo.GetPolarCartesianPosition(lAngleSup, lAmp);
							lP2 = Trigo.GetPolarCartesianPosition(lAngleSup, lAmpSup);
							e.Graphics.DrawLine(line, Cartesian.GetOffsetedGraphicalPosition(lP1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(lP2, lOrigin));

							lAmp = lBoxAmpStop;
							lAmpSup = lAmp - lToothSize;

							lP1 = Trigo.GetPolarCartesianPosition(lAngleSup, lAmp);
							lP2 = Trigo.GetPolarCartesianPosition(lAngleSup, lAmpSup);
							e.Graphics.DrawLine(line, Cartesian.GetOffsetedGraphicalPosition(lP1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(lP2, lOrigin));
						}


						// Arcs of 4 degrees (twice DELTA_ANGLE) start at each edge angle and sweep
						// into the box, completing L-shaped brackets with the teeth. Math.Max
						// keeps the bounding square at least 1 pixel wide when an amplitude is
						// zero or less.
						e.Graphics.DrawArc(line, (float)(lOrigin.X - lBoxAmpStop), (float)(lOrigin.Y - lBoxAmpStop), (float)System.Math.Max(lBoxAmpStop * 2.0, 1.0), (float)System.Math.Max(lBoxAmpStop * 2.0, 1.0), -lAngleInf.Degrees, -DELTA_ANGLE * 2);
						e.Graphics.DrawArc(line, (float)(lOrigin.X - lBoxAmpStop), (float)(lOrigin.Y - lBoxAmpStop), (float)System.Math.Max(lBoxAmpStop * 2.0, 1.0), (float)System.Math.Max(lBoxAmpStop * 2.0, 1.0), -lAngleSup.Degrees, DELTA_ANGLE * 2);
						e.Graphics.DrawArc(line, (float)(lOrigin.X - lBoxAmpStart), (float)(lOrigin.Y - lBoxAmpStart), (float)System.Math.Max(lBoxAmpStart * 2.0, 1.0), (float)System.Math.Max(lBoxAmpStart * 2.0, 1.0), -lAngleInf.Degrees, -DELTA_ANGLE * 2);
						e.Graphics.DrawArc(line, (float)(lOrigin.X - lBoxAmpStart), (float)(lOrigin.Y - lBoxAmpStart), (float)System.Math.Max(lBoxAmpStart * 2.0, 1.0), (float)System.Math.Max(lBoxAmpStart * 2.0, 1.0), -lAngleSup.Degrees, DELTA_ANGLE * 2);


					}

					{
						const float lToothSize = 7;

						float lAmp;
						float lAmpSup;

						PointF lP1, lP2;

						// The target cross starts with a radial tick 7 pixels long centred on the
						// target amplitude. An amplitude of 50 gives a tick from 53.5 to 46.5.
						lAmp = lPolarCenter.Amplitude + lToothSize / 2f;
						lAmpSup = lAmp - lToothSize;

						lP1 = Trigo.GetPolarCartesianPosition(lPolarCenter.Angle, lAmp);
						lP2 = Trigo.GetPolarCartesianPosition(lPolarCenter.Angle, lAmpSup);

						e.Graphics.DrawLine(line, Cartesian.GetOffsetedGraphicalPosition(lP1, lOrigin), Cartesian.GetOffsetedGraphicalPosition(lP2, lOrigin));


						lAmp = lPolarCenter.Amplitude;

						const float lAngleTooth = 4;

						// The crossing arc spans 4 degrees, centred on the target angle at the
						// target amplitude.
						e.Graphics.DrawArc(line, (float)(lOrigin.X - lPolarCenter.Amplitude), (float)(lOrigin.Y - lPolarCenter.Amplitude), (float)System.Math.Max(lPolarCenter.Amplitude * 2.0, 1.0), (float)System.Math.Max(lPolarCenter.Amplitude * 2.0, 1.0), -(lPolarCenter.Angle.Degrees - lAngleTooth / 2), -lAngleTooth);

					}

					#endregion
				}

			}

			// Base painting runs whether or not a PolarSystem is set.
			base.OnPaint(e);
		}

		#endregion

		#region Enums
		public enum BoxAmplitudeMode
		{
			/// <summary>
			/// La position est centrée sur la position du centre de la control
			/// Les amplitudes Start et Stop sont ignorées
			/// Les angles start et stop sont gérés par la propriété BoxSize
			/// </summary>
			PolarCentered,

			/// <summary>
			/// Les amplitudes Start et Stop sont pris comme référence
			/// La position calculé est prise comme origine
			/// </summary>
			StartStop
		}
		#endregion

		#region Private members
		private IPolarSystem mPolarSystem;
		private float mBoxStartAmplitude;
		private float mBoxStopAmplitude;
		private bool mBoxVisible = true;
		private PolarCoordinates mCenter = new PolarCoordinates();
		private PolarCoordinates mBoxSize = new PolarCoordinates();

		private PolarCoordinatesConverter mConverter;
		/// <summary>
		/// Defaults to PolarCentered, the first enum value, so the stored start and stop amplitudes
		/// are ignored until StartStop is chosen.
		/// </summary>
		private BoxAmplitudeMode mBoxAmpMode;
		private bool mMustFitScope;
		#endregion
	}
}
