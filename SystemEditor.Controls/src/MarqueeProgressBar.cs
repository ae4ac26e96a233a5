using System.Windows.Forms;

namespace SystemEditor.Controls
{
    /// <summary>
    /// A progress bar that shows activity of unknown length: it runs as a marquee.
    /// </summary>
    public class MarqueeProgressBar : ProgressBar
    {
        public MarqueeProgressBar()
        {
            Style = ProgressBarStyle.Marquee;
        }
    }
}
