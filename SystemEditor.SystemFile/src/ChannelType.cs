/*
 * Enumerates channel kinds; Analog is zero, so Digital and Other follow.
 */
namespace SystemEditor.SystemFile
{
    public enum ChannelType
    {
        Analog = 0,
        Digital,
        Other
    }
}
