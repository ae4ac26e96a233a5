/*
 * Split directions; AtMargin is an alias with the same value as Vertically.
 */
namespace Ralroro.NetFxLib.Drawing
{
	public enum SplitMode
	{
		Vertically = 0x00,
		Horizontaly = 0x01,
		AtMargin = Vertically,
	}
}
