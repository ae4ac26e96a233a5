using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

namespace QuareLix.Validation
{
	/// <summary>
	/// Summary description for AvValidation.
	/// </summary>
	/// <remarks>
	///		Class for validation process of input data on a windows form.
	///		Invalid data is marked with a standard error icon and a message
	///		is presented in the given text control.
	///		
	///		<example>
	///			An instance of an <see cref="AvValidation"/> object is created
	///			in the <c>Form_Load</c> event of a windows form like this.
	///			
	///			<code>
	///			public class MyDialog : System.Windows.Forms.Form
	///			{
	///				private QuareLix.Validation.AvValidation m_validationHlpr;
	///
	///				private void MyDialog_Load(object sender, System.EventArgs e)
	///				{
	///					this.m_validationHlpr =
	///						new AvValidation(this);
	///					this.m_validationHlpr.SetErrorTextControl(this.m_txtError);
	///				}
	///			}
	///			</code>
	///		
	///		Now we can perform data validations dependent on the type of the
	///		used control again from within our form like this
	///		
	///		<code>
	///		private bool validateDlgData()
	///		{
	///			if (this.m_validationHlpr.ValidateDecimalRange(
	///					this.m_txtDecimalTextBox, 0m, 100m) == false)
	///				return false;
	///
	///			return true;
	///		}
	///		</code>
	///		
	///		</example>
	/// </remarks>
	public class AvValidation
	{
		#region Constructor

		public AvValidation(ContainerControl formParent)
		{
			mRes = new NordeBex();
			mMsgControl = null;
			
			mErrorItems = new ErrorProvider(formParent);
			mErrorItems.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		}

		#endregion

		#region Public Methods

		public void SetErrorTextControl(Control	msgControl)
		{
			mMsgControl = msgControl;			
		}

		public bool ValidateDecimalRange(Control cont, decimal limitLow, decimal limitHigh)
		{
			decimal value;
			bool bRes = false;

			// Reversed limits are swapped so callers may give them in either order.
			if (limitLow > limitHigh)
			{
				decimal tmp = limitHigh;
				limitHigh   = limitLow;
				limitLow	= tmp;
			}
			
			try
			{
				// Parse failures land in the catch, and the exception message is shown in place of
				// the range message.
				value = Decimal.Parse(cont.Text);
				if ((value < limitLow) || (value > limitHigh))
				{
					string strFormat = string.Format(mRes.Mgr.GetString("ErrOutOfRange"), limitLow, limitHigh);
					SetError(cont, strFormat);
				}
				else
				{
					bRes = true;
				}
			}
			catch (Exception exc)
			{
				string.Format(mRes.Mgr.GetString("ErrOutOfRange"), limitLow, limitHigh);
				SetError(cont, exc.Message);
			}

			return bRes;
		}

		public bool ValidateUInt32Range(Control cont, UInt32 limitLow, UInt32 limitHigh)
		{
			uint value;
			bool bRes = false;

			if (limitLow > limitHigh)
			{
				uint tmp = limitHigh;
				limitHigh   = limitLow;
				limitLow	= tmp;
			}
			
			try
			{
				value = UInt32.Parse(cont.Text);
				if ((value < limitLow) || (value > limitHigh))
				{
					string strFormat = string.Format(mRes.Mgr.GetString("ErrOutOfRange"), limitLow, limitHigh);
					SetError(cont, strFormat);
				}
				else
				{
					bRes = true;
				}
			}
			catch (Exception exc)
			{
				string.Format(mRes.Mgr.GetString("ErrIntOutOfRange"), limitLow, limitHigh);
				SetError(cont, exc.Message);
			}

			return bRes;
		}

		public bool ValidateRadioSelection(Control parent, RadioButton[] radioBtns)
		{
			bool bSelected = false;
			foreach (RadioButton btn in radioBtns)
			{
				if (btn.Checked) 
				{
					bSelected = true;
					break;
				}
			}

			if (!bSelected)
			{
				string strError = mRes.Mgr.GetString("ErrNoSelection");
				SetError(parent, strError);
			}

			return bSelected;
		}

		public bool ValidateFileExists(Control ctrl)
		{
			bool bRes;
			string strPath = ctrl.Text;
		
			bRes = File.Exists(strPath);
			if (!bRes)
			{
				string strError = mRes.Mgr.GetString("ErrFileNotExist");
				SetError(ctrl, strError);
			}
			return bRes;
		}

		public bool ValidatePathCharacters(Control ctrl)
		{
			bool bRes;
			string strPath = ctrl.Text;
		
			// Text containing any of the characters listed in Path.InvalidPathChars fails.
			bRes = (strPath.IndexOfAny(Path.InvalidPathChars) < 0);
			if (!bRes)
			{
				string strError = mRes.Mgr.GetString("errInvalidCharactersInPath");
				SetError(ctrl, strError);
			}
			return bRes;
		}

		public bool ValidateControlNotEmpty(Control ctrl)
		{
			// Whitespace-only text counts as not empty.
			bool bRes = (ctrl.Text != null) && (ctrl.Text.Length > 0);
			if (!bRes)
			{
				string strError = mRes.Mgr.GetString("ErrNoValue");
				SetError(ctrl, strError);
			}
			return bRes;
		}
		public bool ValidateComboSelection(ComboBox cb)
		{
			bool bRes = cb.SelectedIndex >= 0;
			if (!bRes)
			{
				string strError = mRes.Mgr.GetString("ErrNoSelection");
				SetError(cb, strError);
			}
			return bRes;
		}

		public bool ValidateRegexp(Control ctrl, string regexp, string errMsg)
		{
			bool bRes;
			// The pattern is compiled on every call, and IsMatch succeeds when any substring
			// matches unless the pattern is anchored.
			Regex validator = new Regex(regexp);

			bRes = validator.IsMatch(ctrl.Text);

			if (!bRes)
			{
				SetError(ctrl, errMsg);
			}

			return bRes;
		}

		public void ResetError(Control ctrl)
		{
			SetError(ctrl, null);
		}

		public void SetError(Control cont, string textValue)
		{
			// The icon is placed at the top right and pulled 10 pixels inward, overlapping the
			// control's edge.
			mErrorItems.SetIconPadding(cont, -10);
			mErrorItems.SetIconAlignment(cont, ErrorIconAlignment.TopRight);
			mErrorItems.SetError(cont, textValue);

			if (mMsgControl != null) 
			{
				if (textValue == null)
					mMsgControl.Text = "";
				else
				{
					// Only the first error is shown: later messages do not overwrite text already
					// present, and a null message clears it.
					if (mMsgControl.Text.Length == 0)
						mMsgControl.Text = textValue;
				}
			}
		}

		#endregion

		#region Private Members

		public	NordeBex					mRes; // public for easy access from the form used
		public	Control						mMsgControl;
		// holds the list of form controls that have errors 
		// and the error message for the control
		private ErrorProvider				mErrorItems;
		#endregion
	}
}
