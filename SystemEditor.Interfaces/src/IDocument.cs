using System.Windows.Forms;
using System.Drawing.Printing;
namespace SystemEditor
{
    /// <summary>
    /// A document loaded and saved through its factory; Modified and TrackChanges expose its edit
    /// state.
    /// </summary>
    public interface IDocument
    {
        /// <summary>
        /// Subscribers can set Cancel on the args to stop a save.
        /// </summary>
        event BeforeSaveHandler BeforeSave;
        event AfterSavedHandler AfterSave;
        /// <summary>
        /// Get factory object that how to create this document.
        /// </summary>
        IDocumentFactory Factory { get; }
        /// <summary>
        /// Get file name of document.
        /// </summary>
        string Filename { get; }
        bool TrackChanges { get; set; }
        /// <summary>
        /// Modified is settable as well as readable, so callers can mark the document clean or
        /// dirty.
        /// </summary>
        bool Modified { set; get; }
        // windows client view
        DocumentView View { get; }
        // it can be null
        IPrintSupport PrintSupport { get; }
        // interface for implemetation
        bool Load(string file, OpenDocFlags flags);
        // when file changed, save file name
        bool Save(string file);
    }
}
