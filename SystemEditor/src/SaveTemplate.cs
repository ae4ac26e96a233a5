/*
 * Asks for a template name and, on OK, has the document's own factory save the document as a
 * template under the trimmed name. The dialog closes as OK only when that save succeeds. A failure
 * shows an error and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor
{
    /// <summary>
    /// File > Save As Template: asks for a name and has the document's factory store the
    /// document as a template under it.
    /// </summary>
    public class SaveTemplate : Dialog
    {
        IDocument _Document;
        TextBox NameBox = new TextBox();

        public SaveTemplate(IDocument doc)
        {
            _Document = doc;
            Text = "Save As Template";
            ClientSize = new Size(320, 90);
            Label label = new Label();
            label.Text = "Template name:";
            label.SetBounds(10, 14, 90, 20);
            NameBox.SetBounds(100, 10, 210, 20);
            Controls.Add(label);
            Controls.Add(NameBox);
            // DialogResult.None stops OK from closing the dialog by itself, so OnOK decides
            // whether it closes.
            Button ok = NewDocDialog.AddButton(this, "OK", DialogResult.None, 154);
            ok.Click += new EventHandler(OnOK);
            AcceptButton = ok;
            CancelButton = NewDocDialog.AddButton(this, "Cancel", DialogResult.Cancel, 235);
        }

        void OnOK(object sender, EventArgs e)
        {
            string name = NameBox.Text.Trim();
            // An empty name, or one made only of spaces, is ignored and the dialog stays open.
            if (name.Length == 0) return;
            if (_Document.Factory.SaveAsTemplate(name, _Document))
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(this, "The template could not be saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
