/*
 * Gives access to the currently selected channel plan and channel, both settable.
 */
using SystemFile.ChannelPlan;

namespace SystemFile
{
    public interface IAvSystemFileSupplier
    {
        AvChannelPlan CurrentChannelPlan { get; set; }
        AvChannel CurrentChannel { get; set; }
    }
}
