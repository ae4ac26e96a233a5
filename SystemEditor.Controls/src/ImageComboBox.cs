using System;
using System.Drawing;
using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// An entry of ImageComboBox: its text, the index of its image, how far it is indented, and
    /// the object it stands for.
    /// </summary>
    public class ImageComboBoxItem
    {
        public string Text;
        public int ImageIndex;
        public int Indent;
        public object Tag;

        public ImageComboBoxItem(string text, int imageIndex, int indent, object tag)
        {
            Text = text;
            ImageIndex = imageIndex;
            Indent = indent;
            Tag = tag;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// A combo box of indented entries, such as a folder path; the images come from a system
    /// image list given by its handle (not drawn where the handle is no Win32 image list).
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        const int IndentWidth = 10;

        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public IntPtr ImageListHandle { get; set; }

        public int TextImageIndex { get; set; }

        /// <summary>
        /// Sets the text once the events now being handled are done (a selection change would
        /// otherwise put the entry's text back).
        /// </summary>
        public void LaterSetText(string text)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(delegate { Text = text; }));
            else
                Text = text;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                ImageComboBoxItem item = Items[e.Index] as ImageComboBoxItem;
                int indent = (item != null && (e.State & DrawItemState.ComboBoxEdit) == 0) ? item.Indent * IndentWidth : 0;
                Rectangle bounds = new Rectangle(e.Bounds.X + indent, e.Bounds.Y, e.Bounds.Width - indent, e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), e.Font, bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }
}
