using System;

namespace SystemEditor.Controls
{
    /// <summary>
    /// The text before and after a change.
    /// </summary>
    public class TextChangedEventArgs : EventArgs
    {
        public readonly string OldText;
        public readonly string NewText;

        public TextChangedEventArgs(string oldText, string newText)
        {
            OldText = oldText;
            NewText = newText;
        }
    }
}
