using System;
using System.Windows.Forms;

namespace SystemEditor.Dalbevik
{
    /// <summary>
    /// The kinds of files the server keeps; the values follow the upload dialog's type list.
    /// </summary>
    public enum FileTypes
    {
        StartPage = 0,
        SystemFiles = 1,
        Firmware = 2,
        TestResults = 3
    }

    /// <summary>
    /// A panel whose height follows its shown children (they are docked to the top), so panes
    /// stacked in it grow and shrink as options are shown or hidden.
    /// </summary>
    public class AutoSizedPanel : Panel
    {
        private int _Suspended;

        public void SunpendAutoLayout()
        {
            _Suspended++;
            SuspendLayout();
        }

        public void ResumeAutoLayout()
        {
            _Suspended--;
            ResumeLayout(true);
            FitHeight(this, _Suspended);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            FitHeight(this, _Suspended);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            PerformLayout();
        }

        // While the control is hidden its children all read as hidden, so nothing is measured.
        internal static void FitHeight(Control control, int suspended)
        {
            if (suspended > 0 || !control.Visible)
                return;
            int bottom = control.Padding.Top;
            foreach (Control child in control.Controls)
            {
                if (child.Visible)
                    bottom = Math.Max(bottom, child.Bottom);
            }
            int height = bottom + control.Padding.Bottom + (control.Height - control.ClientSize.Height);
            if (control.Height != height)
                control.Height = height;
        }
    }

    /// <summary>
    /// The base of the search pane's option controls: as AutoSizedPanel, its height follows its
    /// shown children.
    /// </summary>
    public class AutoSizedOptionCtrl : UserControl
    {
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            AutoSizedPanel.FitHeight(this, 0);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            PerformLayout();
        }
    }

    /// <summary>
    /// The search options for firmware: the model and the version (which may start with a
    /// comparison such as ">=").
    /// </summary>
    public class FirmwareOptions : AutoSizedOptionCtrl
    {
        private ComboBox TypeBox = new ComboBox();
        private TextBox VersionBox = new TextBox();

        public FirmwareOptions()
        {
            Controls.Add(VersionBox);
            Controls.Add(new Label { Text = Properties.Resources.VersionLabel, Dock = DockStyle.Top, Height = 17 });
            Controls.Add(TypeBox);
            Controls.Add(new Label { Text = Properties.Resources.TypeLabel, Dock = DockStyle.Top, Height = 17 });
            TypeBox.Items.AddRange(new object[] { "AT1800", "CM2000" });
            TypeBox.Dock = VersionBox.Dock = DockStyle.Top;
        }

        public string Type
        {
            get { return TypeBox.Text; }
        }

        public string Version
        {
            get { return VersionBox.Text; }
        }
    }
}
