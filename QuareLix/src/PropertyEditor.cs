/*
 * Edits a property value in a drop-down property grid dialog titled with the property's name.
 * Every change made in that grid is relayed to one static event shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using QuareLix;

namespace QuareLix
{
	public class PropertyEditor : UITypeEditor 
	{
		public static event PropertyValueChangedEventHandler PropertyValueChanged;


		public PropertyEditor()
		{

		}

		public override UITypeEditorEditStyle
			GetEditStyle(ITypeDescriptorContext context)
		{	

			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, 
			IServiceProvider provider, object value)
		{
			object retValue = value;
			
			PropertyEditorForm dlg = new PropertyEditorForm();

			dlg.Text = context.PropertyDescriptor.Name;

			// A cloneable reference value is copied first, so the grid edits the copy and the
			// caller gets the copy back; any other value is handed to the grid as it is.
			if (value.GetType().IsClass)
			{
				if (value is ICloneable)
				{
					ICloneable valueCloner = value as ICloneable;
					retValue = valueCloner.Clone();
				}
			}

			dlg.propertyGrid.SelectedObject = retValue;
			dlg.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(propertyGrid_PropertyValueChanged);

			dlg.ShowDialog();

			return retValue;
		}

		private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (PropertyValueChanged != null)
			{
				PropertyValueChanged(s, e);
			}
		}
	}
}
