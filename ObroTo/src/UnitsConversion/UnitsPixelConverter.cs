using System;
using System.Drawing;
using ObroTo;

namespace UnitsConversion
{
	/// <summary>
	/// Converts between a box in display units (BoundsF, whose Top is the value at the top of the
	/// display and whose Height may be negative) and pixels of a display rectangle. The integer
	/// forms are the interface's only, so pixels given as int convert as float and an empty
	/// display gives NaN, which the markers ignore.
	/// </summary>
	public class UnitsPixelConverter : IExtendedDisplayCoordinatesConverter
	{
		private AvRectangleF mBoundsF;
		private Rectangle mBounds;

		public event EventHandler Changed;

		public AvRectangleF BoundsF
		{
			get { return mBoundsF; }
			set { mBoundsF = value; OnChanged(); }
		}

		/// <summary>
		/// The units box, as its Top and Bottom are read to limit values.
		/// </summary>
		public AvRectangleF UnitsRectangle
		{
			get { return mBoundsF; }
		}

		/// <summary>
		/// The pixel rectangle of the display.
		/// </summary>
		public Rectangle Bounds
		{
			get { return mBounds; }
			set { mBounds = value; OnChanged(); }
		}

		void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public float FromXUnits(float unitValue, Rectangle displayBounds)
		{
			return UnitsConverter.ConvertX(unitValue, mBoundsF, displayBounds);
		}

		public float FromYUnits(float unitValue, Rectangle displayBounds)
		{
			return UnitsConverter.ConvertY(unitValue, mBoundsF, displayBounds);
		}

		int IDisplayCoordinatesConverter.FromXUnits(int unitValue, Rectangle displayBounds)
		{
			return (int)FromXUnits((float)unitValue, displayBounds);
		}

		int IDisplayCoordinatesConverter.FromYUnits(int unitValue, Rectangle displayBounds)
		{
			return (int)FromYUnits((float)unitValue, displayBounds);
		}

		public float ToXUnits(float pixels, Rectangle displayBounds)
		{
			return UnitsConverter.ConvertX(pixels, displayBounds, mBoundsF);
		}

		public float ToYUnits(float pixels, Rectangle displayBounds)
		{
			return UnitsConverter.ConvertY(pixels, displayBounds, mBoundsF);
		}

		int IExtendedDisplayCoordinatesConverter.ToXUnits(int pixels, Rectangle displayBounds)
		{
			return (int)ToXUnits((float)pixels, displayBounds);
		}

		int IExtendedDisplayCoordinatesConverter.ToYUnits(int pixels, Rectangle displayBounds)
		{
			return (int)ToYUnits((float)pixels, displayBounds);
		}
	}
}
