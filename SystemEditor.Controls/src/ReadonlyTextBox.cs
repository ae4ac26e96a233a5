/*
 * Borderless text box with the button-face background that clears any selection after each text
 * change and reports Ctrl+C as handled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SystemEditor.Controls
{
	public class ReadonlyTextBox : TextBox	
	{
		public ReadonlyTextBox()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			// Select(0,0) puts the caret at the start with nothing highlighted.
			Select(0,0);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if(keyData == (Keys.Control | Keys.C))
				return true;
			return base.ProcessCmdKey (ref msg, keyData);
		}
	}
}
