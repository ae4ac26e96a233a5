/*
 * Paints an array of high/low points as filled bars whose top is each point's Max and bottom its
 * Min. The pixel mapping comes from the Converter property. Assigning a different Data array
 * updates the region, raises DataChanged and repaints.
 */
using System;
using System.Drawing;

using QuareLix;
using QuareLix.WindowlessControls;
using UnitsConversion;
using ObroTo.DataStructures;

namespace QuareLix.WindowlessControls.Trace
{
	/// <summary>
	/// Summary description for HighLowTrace.
	/// </summary>
	public class HighLowTrace : BaseTrace
	{
		public event System.EventHandler		DataChanged;

		private HiLoPoint[]						mData;
		private UnitsPixelConverter				mConverter;

		public HighLowTrace() : base()
		{
		}

		public HiLoPoint[] Data
		{
			get
			{
				return mData;
			}
			set
			{
				// Compares references, so changing elements inside the same array raises nothing.
				if (this.Data != value)
				{
					mData = value;
					UpdateRegion();
					this.OnDataChanged(EventArgs.Empty);
					base.Refresh();
				}
			}
		}

		public UnitsPixelConverter Converter
		{
			get
			{
				return mConverter;
			}
			set
			{
				mConverter = value;
			}
		}

		protected virtual void OnDataChanged(EventArgs e)
		{
			if (DataChanged != null)
				DataChanged(this, e);
		}

		protected override void OnPaint(WLCPaintEventArgs e)
		{
			if (mData != null)
			{
				using ( Brush br = new SolidBrush(GetDrawingColor(CurrentTraceColor, false)))
				{
					int iDataCount = mData.Length;
					UnitsPixelConverter conv = Converter;
					

					Point	pt = new Point(ClientRectangle.Left, 0);
					Size	sz = new Size();
					Rectangle rect = new Rectangle(pt.X, pt.Y, sz.Width, sz.Height);

					// Each bar spans from point i to point i+1, so the last point only sets the
					// right edge of the bar before it; fewer than two points draw nothing.
					for (int i = 0; i < iDataCount - 1; i++)
					{
						pt.X = rect.Location.X + rect.Width;
						if (conv != null)
						{
							pt.X = (int)conv.FromXUnits(mData[i].X, this.ClientRectangle);
							pt.Y = (int)conv.FromYUnits(mData[i].Max, this.ClientRectangle);
							float dY = conv.FromYUnits(mData[i].Min, this.ClientRectangle);

							// Height is Min's pixel Y minus Max's, e.g. Max at y 20 and Min at y
							// 60 give a 40-pixel bar.
							sz.Height = (int)(dY - pt.Y);
							sz.Width  = (int)(conv.FromXUnits(mData[i + 1].X, this.ClientRectangle) - pt.X);
						}
						rect.Location = pt;
						rect.Size = sz;

						e.Graphics.FillRectangle(br, WindowlessControl.ClientToDrawing(e.DrawingOrigin, rect));
					}
				}
			}

			base.OnPaint (e);
		}
	}
}
