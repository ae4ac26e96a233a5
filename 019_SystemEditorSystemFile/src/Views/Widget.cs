using System.Windows.Forms;
using SystemEditor.SystemFile;

namespace SystemEditor.SystemFile.Views
{
    public delegate void ValueChangedHandler(Widget sender, ValueChangedArgs e);

    /// <summary>
    /// Directions a widget can ask the editor to move in.
    /// </summary>
    public enum NavigateDirection
    {
        Back,
        Forward,
        Up
    }
}
