/*
 * Four float edges with per-axis sums, in-place scaling and field-by-field equality.
 */
namespace Ralroro.NetFxLib.Drawing
{
	/// <summary>
	/// Padding in float units, a value type like System.Windows.Forms.Padding.
	/// </summary>
	public struct PaddingF
	{
		public static readonly PaddingF Empty = new PaddingF(0);

		public float Left, Top, Right, Bottom;

		public PaddingF(float all) : this(all, all, all, all) { }

		public PaddingF(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float Horizontal { get { return Left + Right; } }

		public float Vertical { get { return Top + Bottom; } }

		/// <summary>
		/// Mutates this value, e.g. (2,1,2,1) scaled by (1.5,2) becomes (3,2,3,2); on the readonly
		/// Empty it only changes a copy.
		/// </summary>
		public void Scale(float dx, float dy)
		{
			Left *= dx;
			Right *= dx;
			Top *= dy;
			Bottom *= dy;
		}

		public static bool operator ==(PaddingF a, PaddingF b)
		{
			return a.Left == b.Left && a.Top == b.Top && a.Right == b.Right && a.Bottom == b.Bottom;
		}

		public static bool operator !=(PaddingF a, PaddingF b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is PaddingF && this == (PaddingF)obj;
		}

		public override int GetHashCode()
		{
			// Equal paddings compare the same four fields, so they also get equal XORed hashes.
			return Left.GetHashCode() ^ Top.GetHashCode() ^ Right.GetHashCode() ^ Bottom.GetHashCode();
		}
	}
}
