/*
 * Phases passed to IOperationIndicator.ReportStatus(OperStatus) while an operation runs.
 */
namespace SystemEditor.FileService
{
    public enum OperStatus
    {
        PrepareToMove,
        PrepareToCopy,
        DeleteingFiles
    }
}
