/*
 * Panel that docks itself to the top when constructed and keeps that docking fixed.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace SystemEditor.Dalbevik
{
    [Designer(typeof(SystemEditor.Controls.ContainerDeigner))]
    public class BodyPanel : AutoSizedOptionCtrl
    {
        public BodyPanel()
            : base()
        {
            base.Dock = DockStyle.Top;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override DockStyle Dock
        {
            get { return base.Dock; }
            // Ignores every assignment, so code and designers cannot undo the top docking.
            set
            {
                //do nothing
            }
        }
    }
}
