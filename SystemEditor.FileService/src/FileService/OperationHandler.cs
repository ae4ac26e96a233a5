/*
 * Signature for running an operation on items into destFolder while reporting through indicator.
 */
namespace SystemEditor.FileService
{
    public delegate void OperationHandler(FileItems items, IFolderItem destFolder, IOperationIndicator indicator);
}
