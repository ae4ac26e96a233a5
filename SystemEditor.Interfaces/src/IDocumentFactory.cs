/*
 * Describes how one kind of document is created, opened and saved, and adds a list type that
 * groups several factories.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace SystemEditor
{
    public class DocumentFactories : List<IDocumentFactory>
    {
        public DocumentFactories() : base() { }
    }

    public interface IDocumentFactory
    {
        string Name { get; }
        string Description { get; }
        bool CanCreate { get; }
        bool CanSave { get; }

        TemplateInfo[] Templates { get; }
        string OpenFilters { get; }
        string SaveFilters { get; }
        bool IsSupported(string extension);

        IDocument CreateDocument();
        /// <summary>
        /// Takes a template name and the document to store; Templates returns TemplateInfo entries
        /// with name, description and path.
        /// </summary>
        bool SaveAsTemplate(string name, IDocument doc);
    }
}
