/*
 * Shows a message box through MessageDialog. The MsgBoxButtons value becomes an ordered array of
 * MsgBoxResult values, and each result gets its button caption from resources. The dialog's
 * 1-based button number is then mapped back to a result through that same array. The icon becomes
 * a bitmap of a system icon, or none.
 */
using System.Drawing;
using System.Windows.Forms;
using SystemEditor.Controls.Properties;

namespace SystemEditor.Controls
{
    /// <summary>
    /// Message box on MessageDialog, with the button sets of MsgBoxButtons.
    /// </summary>
    public static class MsgBox
    {
        /// <summary>
        /// Makes the first button the default and proposes no width.
        /// </summary>
        public static MsgBoxResult Show(IWin32Window owner, string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, 1, 0);
        }

        /// <summary>
        /// defaultButton is 1-based; width, when positive, is the proposed text width.
        /// </summary>
        public static MsgBoxResult Show(IWin32Window owner, string text, string caption, MsgBoxButtons buttons, MsgBoxIcon icon, int defaultButton, int width)
        {
            // The order of this array is the order of the buttons, and the returned result is
            // looked up by position in it.
            MsgBoxResult[] results = Results(buttons);
            string[] texts = new string[results.Length];
            for (int i = 0; i < results.Length; i++)
                texts[i] = ButtonText(results[i]);

            using (MessageDialog dialog = new MessageDialog(text, caption, IconOf(icon), texts))
            {
                dialog.DefaultButton = defaultButton;
                // Only a width is proposed; the height is passed as 0.
                if (width > 0)
                    dialog.ProposedSize = new Size(width, 0);
                // The dialog is cancelable when there is a Cancel button or only one button;
                // YesNo, for example, is not.
                bool cancelable = System.Array.IndexOf(results, MsgBoxResult.Cancel) >= 0 || results.Length == 1;
                dialog.Cancelable = cancelable;

                int selected = dialog.ShowDialog(owner);
                // A value of 0 or below names no button. With several buttons including Cancel it
                // gives Cancel; otherwise it gives the last button's result, so OK alone gives OK
                // and YesNo gives No.
                if (selected <= 0)
                    return cancelable && results.Length > 1 ? MsgBoxResult.Cancel : results[results.Length - 1];
                return results[selected - 1];
            }
        }

        /// <summary>
        /// Any value not listed, OK among them, gives the single OK button.
        /// </summary>
        static MsgBoxResult[] Results(MsgBoxButtons buttons)
        {
            switch (buttons)
            {
                case MsgBoxButtons.OKCancel: return new[] { MsgBoxResult.OK, MsgBoxResult.Cancel };
                case MsgBoxButtons.AbortRetryIgnore: return new[] { MsgBoxResult.Abort, MsgBoxResult.Retry, MsgBoxResult.Ignore };
                case MsgBoxButtons.YesNoCancel: return new[] { MsgBoxResult.Yes, MsgBoxResult.No, MsgBoxResult.Cancel };
                case MsgBoxButtons.YesNo: return new[] { MsgBoxResult.Yes, MsgBoxResult.No };
                case MsgBoxButtons.RetryCancel: return new[] { MsgBoxResult.Retry, MsgBoxResult.Cancel };
                case MsgBoxButtons.YesAllNo: return new[] { MsgBoxResult.Yes, MsgBoxResult.YesToAll, MsgBoxResult.No };
                case MsgBoxButtons.YesNoAll: return new[] { MsgBoxResult.Yes, MsgBoxResult.No, MsgBoxResult.NoToAll };
                case MsgBoxButtons.YesAllNoAll: return new[] { MsgBoxResult.Yes, MsgBoxResult.YesToAll, MsgBoxResult.No, MsgBoxResult.NoToAll };
                case MsgBoxButtons.YesAllNoCancel: return new[] { MsgBoxResult.Yes, MsgBoxResult.YesToAll, MsgBoxResult.No, MsgBoxResult.Cancel };
                case MsgBoxButtons.YesNoAllCancel: return new[] { MsgBoxResult.Yes, MsgBoxResult.No, MsgBoxResult.NoToAll, MsgBoxResult.Cancel };
                case MsgBoxButtons.YesAllNoAllCancel: return new[] { MsgBoxResult.Yes, MsgBoxResult.YesToAll, MsgBoxResult.No, MsgBoxResult.NoToAll, MsgBoxResult.Cancel };
                default: return new[] { MsgBoxResult.OK };
            }
        }

        /// <summary>
        /// Results not listed, OK among them, fall back to the OK caption.
        /// </summary>
        static string ButtonText(MsgBoxResult result)
        {
            switch (result)
            {
                case MsgBoxResult.Yes: return Resources.YesButton;
                case MsgBoxResult.No: return Resources.NoButton;
                case MsgBoxResult.Cancel: return Resources.CancelButton;
                case MsgBoxResult.Abort: return Resources.AbortButton;
                case MsgBoxResult.Retry: return Resources.RetryButton;
                case MsgBoxResult.Ignore: return Resources.IgnoreButton;
                case MsgBoxResult.YesToAll: return Resources.YesToAllButton;
                case MsgBoxResult.NoToAll: return Resources.NoToAllButton;
                default: return Resources.OKButton;
            }
        }

        /// <summary>
        /// Each call makes a new bitmap from the system icon; other values give null, and the
        /// dialog then gets no image.
        /// </summary>
        static Image IconOf(MsgBoxIcon icon)
        {
            switch (icon)
            {
                case MsgBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                case MsgBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                case MsgBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                case MsgBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                default: return null;
            }
        }
    }
}
