/*
 * Border options: none, or a single solid border.
 */
namespace Ralroro.NetFxLib.Drawing
{
	public enum BorderStyle
	{
		None = 0x00,
		Solid = 0x01
	}
}
