/*
 * Numbers the stages an upgrade passes through, from uploading and reconnecting to success.
 */
namespace SystemEditor.AT2500Comm.GUI
{
    public enum UpgradeStatus
    {
        Uploading = 0,
        Uploaded = 1,
        Reconnecting = 2,
        Success = 3,
        Nomore = 4,
    }
}
