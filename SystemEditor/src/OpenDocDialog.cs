/*
 * Lists every registered document factory, selects the first, and enables OK only while a factory
 * is selected. DocumentService then gives the chosen factory, or null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor
{
    /// <summary>
    /// Asks which document type opens a file whose extension no factory claims.
    /// </summary>
    public class OpenDocDialog : Dialog
    {
        ListBox List = new ListBox();

        public OpenDocDialog()
        {
            Text = "Open With";
            ClientSize = new Size(320, 220);
            List.SetBounds(10, 10, 300, 165);
            // The list items are factory objects, so DisplayMember makes the list show each one's
            // Name property.
            List.DisplayMember = "Name";
            Controls.Add(List);
            AcceptButton = NewDocDialog.AddButton(this, "OK", DialogResult.OK, 154);
            CancelButton = NewDocDialog.AddButton(this, "Cancel", DialogResult.Cancel, 235);
            foreach (IDocumentFactory factory in DocumentManager.Factories)
                List.Items.Add(factory);
            List.SelectedIndexChanged += new EventHandler(OnSelectedChanged);
            if (List.Items.Count > 0) List.SelectedIndex = 0;
            // Runs once directly so that OK is disabled when no factory exists and no selection
            // event fires.
            OnSelectedChanged(this, EventArgs.Empty);
        }

        public IDocumentFactory DocumentService
        {
            get { return List.SelectedItem as IDocumentFactory; }
        }

        void OnSelectedChanged(object sender, EventArgs e)
        {
            ((Button)AcceptButton).Enabled = DocumentService != null;
        }
    }
}
