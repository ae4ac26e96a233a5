using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Stand-in for the Win32 animation control, whose AVI clips live in a native resource DLL
    /// that Mono cannot load: while a clip plays it shows a marquee bar instead.
    /// </summary>
    public class AnimateControl : Control
    {
        ProgressBar bar = new ProgressBar();

        public AnimateControl()
        {
            bar.Style = ProgressBarStyle.Marquee;
            bar.Dock = DockStyle.Bottom;
            bar.Height = 8;
            bar.Visible = false;
            Controls.Add(bar);
        }

        /// <summary>
        /// Selects clip resId of the resource DLL; here only remembered.
        /// </summary>
        public bool Open(string dll, int resId)
        {
            Tag = resId;
            return true;
        }

        public void Play(int from, int to, int repeat)
        {
            bar.Visible = true;
        }

        public void Close()
        {
            bar.Visible = false;
        }
    }
}
