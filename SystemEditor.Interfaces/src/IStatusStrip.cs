/*
 * Registers a ToolStripStatusLabel under a name; unregistering needs only that name.
 */
using System.Windows.Forms;

namespace SystemEditor
{
    public interface IStatusStrip
    {
        bool RegisterStatusText(string name, ToolStripStatusLabel label);
        bool UnregisterStatusText(string name);
    }
}
