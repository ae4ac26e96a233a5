/*
 * Read-only property page that shows the channel plan header of a system file as pairs of captions
 * and text boxes. The header is read once in the constructor, and the stream is closed before any
 * control is built.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// The file properties page of a system file: its channel plan header.
    /// </summary>
    public class PropertyPage : UserControl, IPropertyPage
    {
        public PropertyPage(IFileItem item)
        {
            ChannelPlanHeader header;
            using (Stream stream = item.Open(AccessMode.Read))
                header = SystemDocument.GetSystemFileHeader(stream);
            // A file without a readable header leaves the page empty rather than failing.
            if (header == null)
                return;

            string[,] rows = {
                { Properties.Resources.Name, header.Name },
                { Properties.Resources.Author, header.Author },
                { Properties.Resources.ChannelsCount, header.NumChannels.ToString() },
                { Properties.Resources.Guid, header.GUID },
                { Properties.Resources.Description, header.Description },
            };
            // Each row sits 28 pixels below the last, and its box starts 2 pixels above its
            // caption, e.g. row 2 has its caption at 72 and its box at 70.
            for (int i = 0; i < rows.GetLength(0); i++)
            {
                Label caption = new Label();
                caption.Text = rows[i, 0] + ":";
                caption.SetBounds(12, 16 + i * 28, 120, 20);
                TextBox value = new TextBox();
                value.Text = rows[i, 1];
                value.ReadOnly = true;
                value.SetBounds(136, 14 + i * 28, 200, 20);
                Controls.Add(caption);
                Controls.Add(value);
            }
        }

        public string PageCaption
        {
            get { return Properties.Resources.SystemFile; }
        }

        public Control GetPropPage()
        {
            return this;
        }

        public bool ApplyChanges()
        {
            // Nothing on the page is editable, so there is nothing to store.
            return true;
        }
    }
}
