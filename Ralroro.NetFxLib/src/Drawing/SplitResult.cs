/*
 * Carries the two parts Split returns, plus an error code.
 */
namespace Ralroro.NetFxLib.Drawing
{
	public class SplitResult
	{
		public int ErrorCode;
		public Element Item1;
		public Element Item2;
	}
}
