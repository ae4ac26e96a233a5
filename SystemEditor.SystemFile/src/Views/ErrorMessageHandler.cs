
/*
 * Declares the handler signature for error messages raised by a Widget.
 */
namespace SystemEditor.SystemFile.Views
{
    public delegate void ErrorMessageHandler(Widget sender, ErrorMessageArgs e);

}
