/*
 * Special folder ids with explicit values; Unknown is -1, so default(SpecialFolder) is Desktop,
 * not Unknown.
 */
namespace SystemEditor.FileService
{
    public enum SpecialFolder
    {
        Unknown = -1,
        Desktop = 0,

        DesktopDirectory = 0x10,
        MyComputer = 0x11, 
        MyDocuments = 5,

        ControlPanel = 3,
        RecycleBin = 10,
        Network = 18,
        UserProfile = 40,
    }
}
