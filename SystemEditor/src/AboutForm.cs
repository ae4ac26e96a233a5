/*
 * Builds the About dialog: a title with the application name and the executing assembly's version,
 * above a details list with one row per loaded extension showing its name, version, company and
 * description.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SystemEditor.Controls;

namespace SystemEditor
{
    /// <summary>
    /// Help > About: the program's version and the plug-ins loaded at start.
    /// </summary>
    public class AboutForm : Dialog
    {
        public AboutForm()
        {
            Text = "About " + Program.AppTitle;
            ClientSize = new Size(460, 260);
            Label title = new Label();
            title.Text = Program.AppTitle + " " + Assembly.GetExecutingAssembly().GetName().Version;
            title.SetBounds(10, 10, 440, 20);
            ListView list = new ListView();
            list.View = View.Details;
            list.SetBounds(10, 35, 440, 180);
            // Column widths add up to 430 pixels, inside the list's 440.
            list.Columns.Add("Plug-in", 120);
            list.Columns.Add("Version", 70);
            list.Columns.Add("Company", 90);
            list.Columns.Add("Description", 150);
            foreach (IExtension extension in Program.Extensions)
            {
                ListViewItem item = list.Items.Add(extension.Name);
                item.SubItems.Add(extension.Version);
                item.SubItems.Add(extension.Company);
                item.SubItems.Add(extension.Description);
            }
            Controls.Add(title);
            Controls.Add(list);
            // The single button is both AcceptButton and CancelButton, so Enter and Escape both
            // press it.
            AcceptButton = CancelButton = NewDocDialog.AddButton(this, "OK", DialogResult.OK, 375);
        }
    }
}
