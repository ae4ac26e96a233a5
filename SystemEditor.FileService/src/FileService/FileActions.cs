/*
 * Lists file actions; None is 0, so it is the enum's default value.
 */
namespace SystemEditor.FileService
{
    public enum FileActions
    {
        None,
        Move,
        Copy,
        Paste
    }
}
