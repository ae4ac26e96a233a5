/*
 * Fills a list with one entry per template of each factory that can create documents, or one blank
 * entry for a factory without templates. The selected entry's description is shown below the list.
 * OK is enabled only while an entry is selected, and a double click on an entry closes the dialog
 * as OK. After the dialog closes, DocumentService and Template give the selected factory and
 * template; Template is null for a blank entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor
{
    /// <summary>
    /// File > New: the templates of each factory that can create documents (a factory without
    /// templates gets one entry for a blank document).
    /// </summary>
    public class NewDocDialog : Dialog
    {
        /// <summary>
        /// Pairs a factory with one of its templates. Template stays null for a blank entry.
        /// ToString gives the list text, such as "Name (Blank)" or "Name: Template".
        /// </summary>
        class Entry
        {
            public IDocumentFactory Factory;
            public TemplateInfo Template;

            public override string ToString()
            {
                return Template == null ? Factory.Name + " (Blank)" : Factory.Name + ": " + Template.Name;
            }
        }

        ListBox List = new ListBox();
        Label Description = new Label();

        public NewDocDialog()
        {
            Text = "New";
            ClientSize = new Size(400, 300);
            List.SetBounds(10, 10, 380, 200);
            Description.SetBounds(10, 215, 380, 40);
            Controls.Add(List);
            Controls.Add(Description);
            AcceptButton = AddButton(this, "OK", DialogResult.OK, 234);
            CancelButton = AddButton(this, "Cancel", DialogResult.Cancel, 315);

            foreach (IDocumentFactory factory in DocumentManager.Factories)
            {
                if (!factory.CanCreate) continue;
                if (factory.Templates == null || factory.Templates.Length == 0)
                {
                    Entry blank = new Entry();
                    blank.Factory = factory;
                    List.Items.Add(blank);
                    continue;
                }
                foreach (TemplateInfo info in factory.Templates)
                {
                    Entry entry = new Entry();
                    entry.Factory = factory;
                    entry.Template = info;
                    List.Items.Add(entry);
                }
            }
            List.SelectedIndexChanged += new EventHandler(OnSelectedChanged);
            List.DoubleClick += new EventHandler(OnDoubleClick);
            if (List.Items.Count > 0) List.SelectedIndex = 0;
            // This direct call covers an empty list, where no selection event fires, so OK starts
            // disabled there. When the list has items, the handler has already run once from the
            // selection event above.
            OnSelectedChanged(this, EventArgs.Empty);
        }

        internal static Button AddButton(Form form, string text, DialogResult result, int x)
        {
            Button button = new Button();
            button.Text = text;
            button.DialogResult = result;
            // The button is placed 33 pixels above the bottom of the client area, so ClientSize
            // must be set before this call. With a height of 300 the button sits at y 267.
            button.SetBounds(x, form.ClientSize.Height - 33, 75, 23);
            form.Controls.Add(button);
            return button;
        }

        Entry Selected
        {
            get { return List.SelectedItem as Entry; }
        }

        public IDocumentFactory DocumentService
        {
            get { return Selected == null ? null : Selected.Factory; }
        }

        public TemplateInfo Template
        {
            get { return Selected == null ? null : Selected.Template; }
        }

        void OnSelectedChanged(object sender, EventArgs e)
        {
            ((Button)AcceptButton).Enabled = Selected != null;
            Description.Text = Selected == null ? string.Empty
                : Selected.Template != null ? Selected.Template.Description : Selected.Factory.Description;
        }

        void OnDoubleClick(object sender, EventArgs e)
        {
            if (Selected != null) DialogResult = DialogResult.OK;
        }
    }
}
