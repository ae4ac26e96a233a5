/*
 * Mutable float rectangle stored as public Location and Size fields, and implicitly convertible to
 * and from System.Drawing.RectangleF.
 */
using System.Drawing;

namespace ObroTo
{
	/// <summary>
	/// Summary description for AvRectangleF.
	/// </summary>
	public struct AvRectangleF
	{
		public AvRectangleF( float x, float y, float w, float h )
		{
			this.Location = new PointF( x, y );
			this.Size = new SizeF( w, h );
		}

		public float X
		{
			get{ return Location.X; }
			// This assignment changes the field in place because Location is a field of this
			// struct. Changing a copy of an AvRectangleF leaves the original unchanged.
			set{ Location.X = value; }
		}

		public float Y
		{
			get{ return Location.Y; }
			set{ Location.Y = value; }
		}

		public float Width
		{
			get{ return Size.Width; }
			set{ Size.Width = value; }
		}

		public float Height
		{
			get{ return Size.Height; }
			set{ Size.Height = value; }
		}

		public float Top
		{
			get{ return Location.Y; }
		}

		public float Left
		{
			get{ return Location.X; }
		}

		/// <summary>
		/// Derived value. For example, Y 10 with Height 5 gives Bottom 15, and a negative height
		/// gives a Bottom above Top.
		/// </summary>
		public float Bottom
		{
			get{ return Top + Height; }
		}

		public float Right
		{
			get{ return Left + Width; }
		}

		public PointF Location;
		public SizeF Size;

		public static implicit operator System.Drawing.RectangleF( AvRectangleF rect )
		{
			System.Drawing.RectangleF cnvRect = new System.Drawing.RectangleF( rect.X, rect.Y, rect.Width, rect.Height );
			return cnvRect;
		}

		public static implicit operator AvRectangleF( System.Drawing.RectangleF rect )
		{
			AvRectangleF cnvRect = new AvRectangleF( rect.X, rect.Y, rect.Width, rect.Height );
			return cnvRect;
		}
	}
}
