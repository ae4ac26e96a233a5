/*
 * Registers and unregisters IOptionPage objects, each call returning a bool.
 */
using System.Windows.Forms;
namespace SystemEditor
{
    public interface IOptions
    {
        bool RegisterOptionPage(IOptionPage page);
        bool UnregisterOptionPage(IOptionPage page);
    }
}
