/*
 * Registers and unregisters IMenuItem objects, each call returning a bool.
 */
namespace SystemEditor
{
    public interface IMenuStrip
    {
        bool RegisterMenuItem(IMenuItem item);
        bool UnregisterMenuItem(IMenuItem item);
    }
}
