using System;
using System.Windows.Forms;

namespace SystemEditor
{
    /// <summary>
    /// Menu entry for a plug-in's IMenuItem. Tag holds the item, which is how the main window
    /// finds and removes its custom entries again.
    /// </summary>
    public class CustomMenuItem : ToolStripMenuItem
    {
        IMenuItem _Item;

        public CustomMenuItem(IMenuItem item)
        {
            _Item = item;
            Tag = item;
            Text = item.Command;
            Image = item.Icon;
            Visible = item.Visible;
            Enabled = item.Enabled;
            if (item.SubItems != null)
            {
                foreach (IMenuItem sub in item.SubItems)
                    DropDownItems.Add(new CustomMenuItem(sub));
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _Item.OnInvoke(this, e);
        }
    }
}
