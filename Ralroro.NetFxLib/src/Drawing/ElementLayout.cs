/*
 * Layout modes for elements; Free and Queue are aliases of Absolute and Vertical.
 */
namespace Ralroro.NetFxLib.Drawing
{
	public enum ElementLayout
	{
		Absolute = 0x00,
		Horizontal = 0x01,
		Vertical = 0x02,
		Free = Absolute,
		Queue = Vertical
	}
}
