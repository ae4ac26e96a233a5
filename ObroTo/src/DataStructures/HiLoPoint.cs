/*
 * Plain value holding one X position with a Min and Max.
 */
namespace ObroTo.DataStructures
{
	public struct HiLoPoint
	{
		public float X;
		public float Min;
		public float Max;
	}
}
