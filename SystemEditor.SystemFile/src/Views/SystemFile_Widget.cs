/*
 * Windows Forms widgets that each edit one configuration field, driven by the field's constraint.
 * Each widget builds its control in Create and fills it from the constraint default in its
 * constructor. It converts between the stored text form (Value) and what the control shows, and
 * raises ValueChanged through the base class when the shown value changes. Validate checks the
 * current entry and reports an error message on failure. ComplexSetup groups child widgets made by
 * WidgetFactory into one panel and re-raises their events.
 */
#region ʹúռ
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;

using SystemEditor.Controls;
using SystemEditor.SystemFile.Properties;
#endregion

namespace SystemEditor.SystemFile.Views
{
	//========================================
	// IntegerWidget
	//========================================
	#region IntegerWidget
	public class IntegerWidget : Widget
	{
		/// <summary>
		/// Rate scales the stored integer to the displayed number (shown = stored / Rate), and
		/// Precision sets how many decimals are shown. Max and Min are in displayed units.
		/// </summary>
		protected TextBox TextCtrl;
		protected double Rate;
		protected double Precision;
		protected int Max;
		protected int Min;

		public IntegerWidget(Field field)
			: base(field)
		{
			// TextCtrl is assigned in Create and must already exist when the base constructor
			// returns.
			TextCtrl.Text = Initialize(field.Constraint);
		}

		protected string Initialize(Constraint c)
		{
			int data = 0;

			// Helper returns 0 for unparsable text, so a bad or zero Rate or Precision falls back
			// to 1. A zero Precision would also never reach 1 in PrecisionConvert.
			Rate = c.Rate.Length > 0 ? Helper.ToDouble(c.Rate) : 1;
			if (Rate == 0)
			{
				Rate = 1;
			}

			Precision = c.Precision.Length > 0 ? Helper.ToDouble(c.Precision) : 1;
			if (Precision == 0)
			{
				Precision = 1;
			}

			// Limits are divided by Rate and truncated to int; without a limit, the full int range
			// is allowed. The initial value is the default, else Min, else Max, else 0.
			Max = c.Max.Length > 0 ? (int)(Helper.ToInt32(c.Max) / Rate) : Int32.MaxValue;
			Min = c.Min.Length > 0 ? (int)(Helper.ToInt32(c.Min) / Rate) : Int32.MinValue;
			if (c.Default.Length > 0)
			{
				data = (int)(Helper.ToInt32(c.Default) / Rate);
			}
			else if (c.Min.Length > 0)
			{
				data = Min;
			}
			else if (c.Max.Length > 0)
			{
				data = Max;
			}
			return ToString<int>(data);
		}

		/// <summary>
		/// Counts decimals by multiplying by 10 until the value reaches 1. Precision 0.1 gives 1,
		/// and any Precision of 1 or more gives 0.
		/// </summary>
		private int PrecisionConvert(double data)
		{
			int ret = 0;
			for (;data < 1.0;data *= 10.0)
			{
				ret++;
			}
			return ret;
		}

		private string ToString<T>(T data)
		{
			int precision = PrecisionConvert(Precision);
			// The doubled braces escape, so precision 1 builds the format "{0:f1}".
			string format = string.Format("{{0:f{0}}}", precision);
			return string.Format(format, data);
		}

		protected override Control Create()
		{
			TextCtrl = new TextBox();
			TextCtrl.Validated += OnTextChanged;
			TextCtrl.KeyPress += OnKeyPress;
			return TextCtrl;
		}

		public override string Value
		{
			get
			{
				try
				{
					// Converts back to the stored form: shown text 12.5 with Rate 10 gives "125".
					// Text that does not parse yields an empty string.
					return string.Format("{0}", (int)Math.Round(double.Parse(TextCtrl.Text) * Rate));
				}
				catch (System.Exception /*ex*/)
				{
				}
				return string.Empty;
			}
			set
			{
				try
				{
					// Example: stored "125" with Rate 10 and Precision 0.1 shows "12.5". Nothing
					// changes or fires when the formatted text equals the last known value, and a
					// conversion failure leaves the control as it is.
					double data = Helper.ToInt32(value) / Rate;
					string newValue = ToString<double>(data);
					if (_OldValue != newValue)
					{
						TextCtrl.Text = newValue;
						_OldValue = newValue;
						OnValueChanged(this, new ValueChangedArgs(Value));
					}
				}
				catch (System.Exception /*ex*/)
				{
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			if (!TextCtrl.Enabled)
			{
				return true;
			}

			// An empty box or a lone minus sign becomes 0 rather than failing to parse.
			if (TextCtrl.Text == string.Empty || TextCtrl.Text == "-") //block blank and '-'
			{
				TextCtrl.Text = "0";
			}

			double newValue;
			double tempData;

			try
			{
				// The key filter allows digits and a leading "-" only, but the text may carry
				// Precision decimals. The text is then reformatted to Precision decimals.
				newValue = double.Parse(TextCtrl.Text);
				TextCtrl.Text = ToString<double>(newValue);
				// tempData is the value in stored form; it is checked for overflow before the
				// displayed value is compared with Max and Min.
				tempData = newValue * Rate;
			}
			catch(OverflowException)
			{
				error = string.Format("{0} {1}.", Resources.OverflowMessage, "integer");
				return false;
			}
			catch (System.Exception /*ex*/)
			{
				error = "unknown error.";
				return false;
			}

			//Numeric overflow check
			string ret = CheckOverFlow(tempData);
			if (ret != string.Empty)
			{
				error = ret;
				return false;
			}

			if (newValue > Max)
			{
				error = string.Format(Resources.BeyondValue, Resources.Max, Max);
				return false;
			}

			if (newValue < Min)
			{
				error = string.Format(Resources.BeyondValue, Resources.Min, Min);
				return false;
			}

			return true;
		}

		#region Events Handler
		protected void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			// A minus sign is allowed only at the start of the text. Other non-digits are blocked,
			// except backspace (char 8).
			if (e.KeyChar == '-' && TextCtrl.SelectionStart == 0)
			{
				return;
			}

			if (e.KeyChar > '9' || e.KeyChar < '0')
			{
				if (e.KeyChar != 8)
				{
					e.Handled = true;
				}
			}
		}

		protected void OnTextChanged(object sender, EventArgs e)
		{
			// Wired to Validated, so ValueChanged fires when focus leaves, and only if the text
			// differs from the last known value.
			if (_OldValue != TextCtrl.Text)
			{
				_OldValue = TextCtrl.Text;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
		#endregion

		#region Helper
		private static class Helper
		{
			public static double ToDouble(string val)
			{
				try
				{
					return System.Convert.ToDouble(val);
				}
				catch (System.Exception /*ex*/)
				{
					return 0;
				}
			}

			public static int ToInt32(string val)
			{
				try
				{
					return System.Convert.ToInt32(val);
				}
				catch (System.Exception /*ex*/)
				{
					return 0;
				}
			}
		}
		#endregion
	}
	#endregion

	//========================================
	// Ipv4Widget
	//========================================
	#region Ipv4Widget
	public class Ipv4Widget : Widget
	{
		protected IpAddressCtrl IpAddrCtrl;

		public Ipv4Widget(Field field)
			: base(field)
		{
			// An empty default shows 0.0.0.0. A dotted address is normalized through IPAddress,
			// and any other text is handed to UInt32ToIp as a numeric form.
			if (field.Constraint.Default == "")
			{
				IpAddrCtrl.Text = "0.0.0.0";
				return;
			}

			string tmpVal;
			IPAddress ip;
			if (IPAddress.TryParse(field.Constraint.Default, out ip))
			{
				tmpVal = ip.ToString();
			}
			else
			{
				tmpVal = IpAddressCtrl.UInt32ToIp(field.Constraint.Default);
			}
			IpAddrCtrl.Text = tmpVal;
		}

		protected override Control Create()
		{
			IpAddrCtrl = new IpAddressCtrl();
			IpAddrCtrl.Validated += OnTextChanged;
			return IpAddrCtrl;
		}

		public override string Value
		{
			get
			{
				// The stored form is the numeric text from IpToUInt32, while the control shows a
				// dotted address.
				return IpAddressCtrl.IpToUInt32(IpAddrCtrl.Text);
			}
			set
			{
				string val = IpAddressCtrl.UInt32ToIp(value);
				// ValueChanged fires only when the converted address differs from the shown one.
				if (IpAddrCtrl.Text != val)
				{
					IpAddrCtrl.Text = val;
					OnValueChanged(this, new ValueChangedArgs(Value));
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			if (IpAddrCtrl.IsBlank)
			{
				error = string.Format("Ip address is not intact.");
				return false;
			}
			return true;
		}

		#region Events Handler
		protected void OnTextChanged(object sender, EventArgs e)
		{
			// Unlike the integer and text widgets, this fires on every validation, even when the
			// address did not change.
			OnValueChanged(this, new ValueChangedArgs(Value));
		}
		#endregion
	}
	#endregion

	//========================================
	// ComplexSetup
	//========================================
	#region ComplexSetup
	/// <summary>
	/// Checkbox and Up/Down widget
	/// </summary>
	internal class ComplexSetup : Widget
	{
		protected Panel Container;
		public event ErrorMessageHandler LimitErrorOccured;
		public event ValueChangedHandler LimitValueChanged;

		/// <summary>
		/// Child widgets by role; any of them stays null when the field has no item of that role.
		/// </summary>
		private Widget _SelectedWidget;
		private Widget _MaxWidget;
		private Widget _MinWidget;
		private Widget _ToleranceWidget;
		private System.Windows.Forms.Label _Unit;
		public string Id;

		public ComplexSetup(Field field)
			: base(field)
		{}

		// public 
		//------------------------
		public bool Enabled
		{
			get
			{
				return Container.Enabled;
			}
			set
			{
				// Disables or enables the panel and each direct child control too.
				Container.Enabled = value;
				foreach (Control ctrl in Container.Controls)
				{
					ctrl.Enabled = value;
				}
			}
		}

		public Widget SelectedWidget
		{
			get
			{
				return _SelectedWidget;
			}
		}

		public Widget MaxWidget
		{
			get
			{
				return _MaxWidget;
			}
		}
		public Widget MinWidget
		{
			get
			{
				return _MinWidget;
			}
		}
		public Widget ToleranceWidget
		{
			get
			{
				return _ToleranceWidget;
			}
		}

		public Label Unit
		{
			get
			{
				return _Unit;
			}
		}

		public bool Valid
		{
			get
			{
				// Reports the enabled state of the first child present, in the order selected,
				// max, min, tolerance, unit label.
				if (_SelectedWidget != null)
				{
					return _SelectedWidget.Control.Enabled;
				}
				if (_MaxWidget != null)
				{
					return _MaxWidget.Control.Enabled;
				}
				if (_MinWidget != null)
				{
					return _MinWidget.Control.Enabled;
				}
				if (_ToleranceWidget != null)
				{
					return _ToleranceWidget.Control.Enabled;
				}
				if (_Unit != null)
				{
					return _Unit.Enabled;
				}
				return true;
			}
			set
			{
				if (_SelectedWidget != null)
				{
					_SelectedWidget.Control.Enabled = value;
				}
				if (_MaxWidget != null)
				{
					_MaxWidget.Control.Enabled = value;
				}
				if (_MinWidget != null)
				{
					_MinWidget.Control.Enabled = value;
				}
				if (_ToleranceWidget != null)
				{
					_ToleranceWidget.Control.Enabled = value;
				}
				if (_Unit != null)
				{
					_Unit.Enabled = value;
				}
			}
		}

		// protected functions
		protected override Control Create()
		{
			Container = new Panel();

			Fields fs = null;
			Id = Field.Id;
			// A ComplexField contributes its items; a plain field becomes a one-item list, so the
			// same loop handles both.
			if (Field is ComplexField)
			{
				fs = (Field as ComplexField).Items;
			}
			else
			{
				fs = new Fields();
				fs.Add(Field);
			}

			Widget wf;
			foreach (Field f in fs)
			{
				wf = WidgetFactory.Create(f);
				wf.ErrorOccured += OnLimitErrorOccured;
				wf.ValueChanged += OnLimitValueChanged;
				wf.Width = 85;
				// Roles come from the child's constraint type "bool" or its tag max, min or
				// tolerance, and a later child with the same role replaces an earlier one. The
				// checkbox shows the parent field's label, and its Tag points back to this widget.
				if (f.Constraint.Type == "bool")
				{
					_SelectedWidget = wf;
					wf.Control.Text = Field.Label;
					wf.Control.Tag = this;
				}
				else if (f.Tag == "max")
				{
					_MaxWidget = wf;
				}
				else if (f.Tag == "min")
				{
					_MinWidget = wf;
				}
				else if (f.Tag == "tolerance")
				{
					_ToleranceWidget = wf;
				}

				// Only the first child that has a unit creates the label.
				if (f.Constraint.Unit != string.Empty && _Unit == null)
				{
					_Unit = new System.Windows.Forms.Label();
					_Unit.Text = f.Constraint.Unit;
					_Unit.Top = 3;
					_Unit.AutoSize = true;
					_Unit.Parent = Container;
				}

				wf.Parent = Container;
			}

			return Container;
		}

		// virtual function
		public override string Value
		{
			get
			{
				throw new System.Exception("The method or operation is not implemented.");
			}
			set
			{
				throw new System.Exception("The method or operation is not implemented.");
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			Widget w;
			foreach (Control ctrl in Container.Controls)
			{
				// Checks enabled controls whose Tag is a Widget and stops at the first failure. A
				// tag holding a ComplexSetup, as set on the checkbox, is skipped.
				if (ctrl.Enabled && ctrl.Tag is Widget)
				{
					w = ctrl.Tag as Widget;
					if (w is ComplexSetup)
					{//Only Single widget need validating.
						continue;
					}
					bool retVal = w.Validate(ref error, ref cancel);
					if (!retVal)
					{
						return false;
					}
				}
			}

			return true;
		}

		protected void OnLimitValueChanged(Widget sender, ValueChangedArgs e)
		{
			// Child events are re-raised with this group as the sender, so listeners see the group
			// rather than the child.
			if (LimitValueChanged != null)
			{
				LimitValueChanged(this, e);
			}
		}

		protected void OnLimitErrorOccured(Widget sender, ErrorMessageArgs e)
		{
			if (LimitErrorOccured != null)
			{
				LimitErrorOccured(this, e);
			}
		}
	}
	#endregion

	//========================================
	// MacAddressWidget
	//========================================
	#region MacAddressWidget
	public class MacAddressWidget : Widget
	{
		protected MacAddressCtrl MacAddrCtrl;

		public MacAddressWidget(Field field)
			: base(field)
		{
			MacAddrCtrl.Text = field.Constraint.Default;
		}

		protected override Control Create()
		{
			MacAddrCtrl = new MacAddressCtrl();
			MacAddrCtrl.Validated += OnTextChanged;
			return MacAddrCtrl;
		}

		public override string Value
		{
			get
			{
				return MacAddrCtrl.Text;
			}
			set
			{
				// The address is uppercased before the comparison, so a value that differs from
				// the shown text only in case raises no event.
				string newValue = value.ToUpper();
				if (MacAddrCtrl.Text != newValue)
				{
					MacAddrCtrl.Text = newValue;
					OnValueChanged(this, new ValueChangedArgs(Value));
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			return true;
		}

		#region Events Handler
		protected void OnTextChanged(object sender, EventArgs e)
		{
			OnValueChanged(this, new ValueChangedArgs(Value));
		}
		#endregion
	}
	#endregion

	//========================================
	// TextWidget
	//========================================
	#region TextWidget
	public class TextWidget : Widget
	{
		protected TextBox TextCtrl;
		protected uint  Max;
		protected uint  Min;

		public TextWidget(Field field)
			: base(field)
		{
			TextCtrl.Text = Initialize(field.Constraint);
		}

		protected string Initialize(Constraint c)
		{
			// A parsed Max also limits typing through MaxLength; an unparsable Max means no length
			// limit. Min defaults to 0 and is clamped to Max.
			if (!uint.TryParse(c.Max, out Max))
			{
				Max = uint.MaxValue;
			}
			else
			{
				TextCtrl.MaxLength = (int)Max;
			}

			if (!uint.TryParse(c.Min, out Min))
			{
				Min = 0;
			}
			else if (Min > Max)
			{
				Min = Max;
			}
			return c.Default;
		}

		protected override Control Create()
		{
			TextCtrl = new TextBox();
			TextCtrl.Validated += OnTextChanged;
			if (this.Field.Constraint.Type == "password")
			{
				// Fields of constraint type "password" are masked.
				TextCtrl.PasswordChar = '*';
			}
			return TextCtrl;
		}

		public override string Value
		{
			get
			{
				return TextCtrl.Text;
			}
			set
			{
				if (_OldValue != value)
				{
					TextCtrl.Text = value;
					// _OldValue takes the control's text after assignment, which is the value
					// OnTextChanged compares against, so a later Validated without edits raises
					// nothing.
					_OldValue = TextCtrl.Text;
					OnValueChanged(this, new ValueChangedArgs(value));
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			if (!TextCtrl.Enabled)
			{
				return true;
			}

			try
			{
				Constraint _Constraint = this.Field.Constraint;
				// Limits count characters: with Max 8, a nine-character entry fails.
				if (TextCtrl.Text.Length > Max)
				{
					error = string.Format(Resources.BeyondLength, Resources.Max, Max);
					return false;
				}

				if (TextCtrl.Text.Length < Min)
				{
					error = string.Format(Resources.BeyondLength, Resources.Min, Min);
					return false;
				}
			}
			catch (System.Exception /*ex*/)
			{
				error = "unknown error.";
				return false;
			}

			return true;
		}

		#region Events Handler
		protected void OnTextChanged(object sender, EventArgs e)
		{
			if (_OldValue != TextCtrl.Text)
			{
				_OldValue = TextCtrl.Text;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
		#endregion
	}
	#endregion
}
