/*
 * Size constraint mode choosing between an exact size and a minimum size.
 */
namespace Ralroro.NetFxLib.Drawing
{
	public enum SizeMode
	{
		Exactly = 0x00,
		AtLeast = 0x01
	}
}
