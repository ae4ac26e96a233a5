using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Check box of a limit row whose enable state the user does not toggle: the select-all box
    /// and the limit widgets leave such rows alone.
    /// </summary>
    public class CustomCheckBox : CheckBox
    {
    }
}
