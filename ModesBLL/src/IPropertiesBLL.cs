using System.Windows.Forms;

namespace ModesBLL
{
    /// <summary>
    /// Interface for PropertyGrid-ready BLL classes. These are typically used in reports.
    /// </summary>
    public interface IPropertiesBLL
    {
        /// <summary>
        /// Gives the panel the control showing it, so that Refresh can repaint it.
        /// </summary>
        void HookToControl(Control parent);
        /// <summary>
        /// Written into each report table's "Show" column.
        /// </summary>
        bool ShouldBeShown { get; }
        void Refresh();
    }
}
