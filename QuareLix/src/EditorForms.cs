using System.Drawing;
using System.Windows.Forms;

namespace QuareLix
{
	/// <summary>
	/// The dialog of TextEditor: a multi-line text, read-only unless edition is allowed.
	/// </summary>
	public class TextEditorForm : Form
	{
		private TextBox textBox = new TextBox();

		public TextEditorForm()
		{
			ClientSize = new Size(400, 260);
			StartPosition = FormStartPosition.CenterParent;
			textBox.Multiline = true;
			textBox.ScrollBars = ScrollBars.Both;
			textBox.Dock = DockStyle.Fill;
			Controls.Add(textBox);
		}

		public bool AllowEdition
		{
			get { return !textBox.ReadOnly; }
			set { textBox.ReadOnly = !value; }
		}

		public string EditedText
		{
			get { return textBox.Text; }
			set { textBox.Text = value; }
		}
	}

	/// <summary>
	/// The dialog of PropertyEditor: a property grid over the edited object.
	/// </summary>
	public class PropertyEditorForm : Form
	{
		public PropertyGrid propertyGrid = new PropertyGrid();

		public PropertyEditorForm()
		{
			ClientSize = new Size(320, 360);
			StartPosition = FormStartPosition.CenterParent;
			propertyGrid.Dock = DockStyle.Fill;
			Controls.Add(propertyGrid);
		}
	}
}
