/*
 * Declares the callback used for messages the peer sends unprompted; it returns a bool to whoever
 * raises it.
 */
namespace SystemEditor.AT2500Comm.RalroroProtocol
{
    public delegate bool UnsolicitedMessageCallback(DrarorenMessage message);
}
