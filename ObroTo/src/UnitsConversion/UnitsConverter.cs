/*
 * Maps coordinates linearly from a source rectangle to a destination rectangle. For example, with
 * a source Top of 0 and Height of 100 and a destination Top of 200 and Height of 50, y 40 maps to
 * 200 + 40 * 50 / 100 = 220.
 */
using System.Drawing;

namespace UnitsConversion
{
	/// <summary>
	/// Summary description for UnitsConverter.
	/// </summary>
	public class UnitsConverter
	{		
		public static float ConvertY(float y, RectangleF srcBounds, RectangleF dstBounds)
		{
			double dbl = (double)(y - srcBounds.Top) / (double)srcBounds.Height;
			return (float)(dbl * dstBounds.Height + dstBounds.Top);
		}
		
		public static int ConvertY(int y, Rectangle srcBounds, Rectangle dstBounds)
		{
			// Multiplies before dividing, so integer truncation happens once at the end; a zero
			// source height throws DivideByZeroException.
			return (dstBounds.Top + (y - srcBounds.Top) * dstBounds.Height/ srcBounds.Height);
		}

		public static long ConvertY(long y, Rectangle srcBounds, Rectangle dstBounds)
		{
			// Widened to long before multiplying, so the product has more range than in the int
			// overload.
			long dstTop = dstBounds.Top;
			long srcTop = srcBounds.Top;
			long dstHeight = dstBounds.Height;
			long srcHeight = srcBounds.Height;
			return (dstTop + (y - srcTop) * dstHeight / srcHeight);
		}

		public static int ConvertX(int x, Rectangle srcBounds, Rectangle dstBounds)
		{
			return (dstBounds.Left + (x - srcBounds.Left) * dstBounds.Width/ srcBounds.Width);
		}

		public static float ConvertX(float x, RectangleF srcBounds, RectangleF dstBounds)
		{
			// A zero source width gives infinity or NaN rather than an exception.
			double dbl = (x - srcBounds.Left) / srcBounds.Width;
			return (float)(dbl * dstBounds.Width + dstBounds.Left);
		}

		public long ConvertX(long x, Rectangle srcBounds, Rectangle dstBounds)
		{
			long dstLeft = dstBounds.Left;
			long srcLeft = srcBounds.Left;
			long dstWidth = dstBounds.Width;
			long srcWidth = srcBounds.Width;
			return (dstLeft + (x - srcLeft) * dstWidth / srcWidth);
		}

		
		public static PointF ConvertPointF(PointF src, RectangleF srcBounds, RectangleF dstBounds)
		{
			return new PointF(ConvertX(src.X, srcBounds, dstBounds),
				ConvertY(src.Y, srcBounds, dstBounds));
		}

		
		/// <summary>
		/// Returns a new array of the same length; the source array is left unchanged.
		/// </summary>
		public static PointF[] ConvertPointFArray(PointF[] src, RectangleF srcBounds, RectangleF dstBounds)
		{
			PointF[] resultPointF = new PointF[src.Length];
			for (int i = 0; i < src.Length; i++)
			{
				resultPointF[i] = ConvertPointF(src[i], srcBounds, dstBounds);
			}
			return resultPointF;
		}
	}
}
