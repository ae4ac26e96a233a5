/*
 * Opaque windowless control filled with the shared background colour.
 */
namespace QuareLix.WindowlessControls
{
    public class Background : WindowlessControl
    {
        public Background()
        {
            BackColor = ObroTo.RalroroColors.Background;
            Transparent = false;
        }
    }
}
