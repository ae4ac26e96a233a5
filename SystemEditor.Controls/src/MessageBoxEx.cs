/*
 * Option sets for an extended message box, including yes-to-all and no-to-all button combinations.
 */
using System.Windows.Forms;

namespace SystemEditor.Controls
{
	public enum MsgBoxButtons
	{
		OK,
		OKCancel,
		AbortRetryIgnore,
		YesNoCancel,
		YesNo,
		RetryCancel,
		YesAllNo,
		YesNoAll,
		YesAllNoAll,
		YesAllNoCancel,
		YesNoAllCancel,
		YesAllNoAllCancel
	}

	public enum MsgBoxIcon
	{
		/// <summary>
		/// Several names share one value, so Error, Hand and Stop are interchangeable, and
		/// converting a value back to text yields only one of them.
		/// </summary>
		None        = 0x00,
		Asterisk    = 0x40,
		Error       = 0x10,
		Hand        = 0x10,
		Stop        = 0x10,
		Question    = 0x20,
		Exclamation = 0x30,
		Warning     = 0x30,
		Information = 0x40
	}
	
	public enum MsgBoxResult
	{
		OK       = 0x00,
		Yes      = 0x01,
		No       = 0x02,
		Cancel   = 0x03,
		Abort    = 0x04,
		Retry    = 0x05,
		Ignore   = 0x06,
		YesToAll = 0x07,
		NoToAll  = 0x08
	}
}
