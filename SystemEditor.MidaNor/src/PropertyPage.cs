/*
 * Supplies a property page captioned with the MidaNor resource string whose control is the page
 * itself; ApplyChanges returns false and stores nothing.
 */
using System.Windows.Forms;
using SystemEditor.FileService;

namespace SystemEditor.MidaNor
{
	public partial class PropertyPage : UserControl, IPropertyPage
	{
        public PropertyPage()
        {
            InitializeComponent();
        }

        #region IPropertyPage Members

        string IPropertyPage.PageCaption
        {
            get { return Properties.Resources.MidaNor; }
        }

        Control IPropertyPage.GetPropPage()
        {
            return this;
        }

        bool IPropertyPage.ApplyChanges()
        {
            return false;
        }

        #endregion
    }
}
