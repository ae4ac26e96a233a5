/*
 * Base window for a document; its virtual members return null or do nothing unless overridden.
 */
using System.Windows.Forms;
namespace SystemEditor
{
    public class DocumentView : Form
    {
        virtual public IDocument Document { get { return null; } }
        virtual public IMenuItem GetMenuItem() { return null; }
        virtual public void Update() { }        
    }
}
