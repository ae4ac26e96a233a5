/*
 * Lets callers add or remove document factories and read the active document.
 */
namespace SystemEditor
{
    public interface IDocumentMgr
    {
        bool RegisterDocumentFactory(IDocumentFactory factory);
        bool UnregisterDocumentFactory(IDocumentFactory factory);
        IDocument ActiveDocument { get; }

    }

}
