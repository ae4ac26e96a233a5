using System;
using System.Drawing;
using System.Windows.Forms;
using DockingLibrary;

namespace SystemEditor
{
    /// <summary>
    /// Main window base with one dock station: a panel docked at a side of the client area with
    /// a splitter, or floated in a FloatWindow. The station hides when its panel leaves it.
    /// </summary>
    public class FrameWindow : Form
    {
        protected Splitter _Splitter = new Splitter();
        protected Panel _DockStation = new Panel();

        public FrameWindow()
        {
            _DockStation.Visible = _Splitter.Visible = false;
            _DockStation.Size = new Size(240, 240);
            _DockStation.ControlRemoved += new ControlEventHandler(OnDockStationControlRemoved);
            Controls.Add(_Splitter);
            Controls.Add(_DockStation);
        }

        /// <summary>
        /// Docks the control at the given side and stores the side in the settings.
        /// </summary>
        public void Dock(Control control, DockStyle style)
        {
            _DockStation.Dock = _Splitter.Dock = style;
            _Splitter.Visible = _DockStation.Visible = true;
            control.Dock = DockStyle.Fill;
            control.Parent = _DockStation;
            Settings.DockPosition = style;
        }

        public void FloatAt(Control control, Rectangle bounds)
        {
            FloatWindow window = new FloatWindow(control, bounds);
            window.Owner = this;
            window.Show();
        }

        void OnDockStationControlRemoved(object sender, ControlEventArgs e)
        {
            if (_DockStation.Controls.Count == 0)
                _DockStation.Visible = _Splitter.Visible = false;
        }
    }
}
