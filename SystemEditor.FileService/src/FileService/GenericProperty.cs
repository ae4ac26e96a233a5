/*
 * Builds a read-only general page from a file item. Each row is a caption label beside a
 * borderless, read-only text box. GetPropPage hands back the control itself, and ApplyChanges
 * always reports success.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.FileService
{
	/// <summary>
	/// The general page of a file or folder: name, type, location, size and modified date.
	/// Read only, so ApplyChanges has nothing to save.
	/// </summary>
	public class GenericProperty : UserControl, IPropertyPage
	{
		public GenericProperty(IFileItem item)
		{
			string location = item.Parent != null ? item.Parent.Path : string.Empty;
			// Folders show an empty size instead of a formatted number.
			string size = item.IsFolder ? string.Empty : LocalFileSystem.FormatFileSize(item.Size, true);
			string[,] rows = {
				{ "Name:", item.Name },
				{ "Type:", item.Type },
				{ "Location:", location },
				{ "Size:", size },
				{ "Modified:", item.ModifyDate.ToString() },
			};

			for (int i = 0; i < rows.GetLength(0); i++)
			{
				Label caption = new Label();
				caption.Text = rows[i, 0];
				// Row i sits at 16 + 28 * i pixels, so the fifth row, Modified, is at 128.
				caption.Location = new Point(12, 16 + i * 28);
				caption.AutoSize = true;
				TextBox value = new TextBox();
				value.Text = rows[i, 1];
				value.ReadOnly = true;
				value.BorderStyle = BorderStyle.None;
				value.Location = new Point(90, 16 + i * 28);
				value.Width = 250;
				// The right anchor lets the value boxes widen with the page.
				value.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				Controls.Add(caption);
				Controls.Add(value);
			}
		}

		public string PageCaption
		{
			get { return "General"; }
		}

		public Control GetPropPage()
		{
			return this;
		}

		public bool ApplyChanges()
		{
			return true;
		}
	}
}
