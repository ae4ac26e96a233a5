using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace QuareLix
{
	/// <summary>
	/// Implements an editor for textes of any length for the visual environment
	/// </summary>
	public class TextEditor : UITypeEditor
	{
		public TextEditor()
		{
		}
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			object retValue = value;
			TextEditorForm editorDlg = new TextEditorForm();
			editorDlg.Text = context.PropertyDescriptor.Name;
			// Values that are not strings are shown as a read-only message.
			editorDlg.AllowEdition = value is string;
			if (editorDlg.AllowEdition)
			{
				editorDlg.EditedText = (string)value;
			}
			else
			{
				editorDlg.EditedText = "The provided value is not a string and cannot be edited with this editor";
			}
			editorDlg.ShowDialog();

			// Only an edited string is returned; a value that is not a string stays as it was.
			if (editorDlg.AllowEdition)
			{
				retValue = editorDlg.EditedText;
			}

			return retValue;
		}

	}
}
