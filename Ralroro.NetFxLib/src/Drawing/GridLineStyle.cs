/*
 * Grid line flags; VerticalAndHorizontal equals Vertical and Horizontal combined (0x1 | 0x2).
 */
namespace Ralroro.NetFxLib.Drawing
{
	public enum GridLineStyle
	{
		None = 0x0,
		Vertical = 0x1,
		Horizontal = 0x2,
		VerticalAndHorizontal = 0x3,
	}
}
