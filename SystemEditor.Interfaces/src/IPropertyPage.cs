/*
 * A property page supplies a caption, builds its Control and applies edits through ApplyChanges;
 * PropertyPages holds a list of them.
 */
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Collections.Generic;
namespace SystemEditor
{
    public class PropertyPages : List<IPropertyPage>
    {
        public PropertyPages() : base() { }
    }

    public interface IPropertyPage
    {
        string PageCaption { get; }
        Control GetPropPage();
        bool ApplyChanges();
    }
}
