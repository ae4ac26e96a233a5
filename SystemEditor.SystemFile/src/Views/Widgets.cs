/*
 * Editors for single setup fields, each set up from its Field's Constraint. Each widget makes its
 * control in Create, and the constructors use that control at once, so Create has already run in
 * the base constructor. Value is text in stored form, Validate fills in an error message, and
 * ValueChanged is raised only when the value differs from _OldValue. SingleSetup puts any editor
 * from WidgetFactory on a labelled row and re-raises its events.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SystemEditor.SystemFile.Properties;

namespace SystemEditor.SystemFile.Views
{
	//========================================
	// SingleSetup
	//========================================
	#region SingleSetup
	/// <summary>
	/// A field's name label and its editor (Setup, from WidgetFactory) on one row. The editor's
	/// events are passed on with the editor as sender.
	/// </summary>
	public class SingleSetup : Widget
	{
		/// <summary>
		/// Pixels between the label column and the editor.
		/// </summary>
		const int Gap = 6;
		Panel _Container;
		Label _Label;
		Widget _Setup;

		public SingleSetup(Field field)
			: base(field)
		{
		}

		protected override Control Create()
		{
			_Container = new Panel();
			_Label = new Label();
			_Label.AutoSize = true;
			_Label.Location = new Point(10, 3);
			_Label.Text = Field.Label + ":";
			_Setup = WidgetFactory.Create(Field);
			_Setup.ValueChanged += delegate(Widget sender, ValueChangedArgs e) { OnValueChanged(sender, e); };
			_Setup.ErrorOccured += delegate(Widget sender, ErrorMessageArgs e) { OnErrorOccured(sender, e); };
			_Container.Controls.Add(_Label);
			_Setup.Parent = _Container;
			// The row is as tall as the taller of editor and label plus 2 pixels, and a fixed 520
			// wide.
			_Container.Height = Math.Max(_Setup.Height, _Label.PreferredHeight) + 2;
			_Container.Width = 520;
			// Until a caller sets another margin, the editor follows this row's own label: label
			// left 10 with preferred width 80 gives LabelWidth 90 and editor left 96.
			SetupMargin = LabelWidth;
			return _Container;
		}

		public Widget Setup
		{
			get { return _Setup; }
		}

		public string Label
		{
			get { return _Label.Text; }
			set { _Label.Text = value; }
		}

		public int LabelWidth
		{
			get { return _Label.Left + _Label.PreferredWidth; }
		}

		/// <summary>
		/// The left edge of the editor column, so that editors of several rows line up.
		/// </summary>
		public int SetupMargin
		{
			set { _Setup.Left = value + Gap; }
		}

		public override string Value
		{
			get { return _Setup.Value; }
			set { _Setup.Value = value; }
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			return _Setup.Validate(ref error, ref cancel);
		}
	}
	#endregion

	//========================================
	// CheckWidget
	//========================================
	#region CheckWidget
	/// <summary>
	/// A check box; its value is "1" when checked, else "0".
	/// </summary>
	public class CheckWidget : Widget
	{
		protected CheckBox CheckCtrl;

		public CheckWidget(Field field)
			: base(field)
		{
			// Only "1" or "true" in any case checks the box, so an empty default leaves it
			// unchecked; _OldValue is then synced.
			CheckCtrl.Checked = IsTrue(field.Constraint.Default);
			_OldValue = Value;
		}

		static bool IsTrue(string value)
		{
			return value == "1" || string.Compare(value, "true", true) == 0;
		}

		protected override Control Create()
		{
			CheckCtrl = new CheckBox();
			CheckCtrl.AutoSize = true;
			CheckCtrl.CheckedChanged += OnCheckedChanged;
			return CheckCtrl;
		}

		public override string Value
		{
			get { return CheckCtrl.Checked ? "1" : "0"; }
			set { CheckCtrl.Checked = IsTrue(value); }
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			return true;
		}

		void OnCheckedChanged(object sender, EventArgs e)
		{
			if (_OldValue != Value)
			{
				_OldValue = Value;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
	}
	#endregion

	//========================================
	// FloatWidget
	//========================================
	#region FloatWidget
	/// <summary>
	/// A decimal number. As in IntegerWidget, the stored value is the shown value times Rate
	/// (rounded when stored as a whole number), and Precision is the shown step.
	/// </summary>
	public class FloatWidget : Widget
	{
		protected TextBox TextCtrl;
		/// <summary>
		/// Stored value divided by shown value; a missing, unparsable or zero Rate stays 1, which
		/// keeps the divisions below defined.
		/// </summary>
		protected double Rate = 1;
		protected int Decimals;
		protected double Max = double.MaxValue;
		protected double Min = double.MinValue;

		public FloatWidget(Field field)
			: base(field)
		{
			Constraint c = field.Constraint;
			double d;
			if (double.TryParse(c.Rate, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d != 0) Rate = d;
			// Decimals counts how often Precision is multiplied by 10 until it reaches 1: 0.1 and
			// 0.5 give 1 decimal, a precision of 1 or more gives none.
			if (double.TryParse(c.Precision, NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d > 0)
				for (; d < 1.0; d *= 10.0) Decimals++;
			// The limits are converted to shown units since Validate checks the typed text: Max
			// 1000 with Rate 10 allows at most 100.
			if (double.TryParse(c.Max, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) Max = d / Rate;
			if (double.TryParse(c.Min, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) Min = d / Rate;
			Value = c.Default.Length > 0 ? c.Default : "0";
		}

		protected override Control Create()
		{
			TextCtrl = new TextBox();
			// Validated fires after focus validation, so a change is reported when focus leaves
			// the box, not on each keystroke.
			TextCtrl.Validated += OnTextChanged;
			return TextCtrl;
		}

		string Format(double shown)
		{
			return shown.ToString("F" + Decimals, CultureInfo.InvariantCulture);
		}

		public override string Value
		{
			get
			{
				double d;
				// Unparsable text gives an empty value; Validate is what reports it.
				if (!double.TryParse(TextCtrl.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return string.Empty;
				// Shown 2.5 with Rate 10 is stored as 25. Whole-number storage rounds halves to
				// even: shown 0.25 with Rate 10 gives 2.5, stored 2.
				d *= Rate;
				// Whole-number storage gets a whole number.
				if (Field.Constraint.Storage != FieldType.FLOAT && Field.Constraint.Storage != FieldType.TEXT)
					d = Math.Round(d);
				return d.ToString(CultureInfo.InvariantCulture);
			}
			set
			{
				double d;
				// The setter takes a stored value and shows it divided by Rate: 25 with Rate 10
				// and Decimals 1 shows "2.5". Non-numbers are ignored.
				if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
					return;
				string text = Format(d / Rate);
				// _OldValue holds the shown text here, so setting the same value twice raises
				// ValueChanged once.
				if (_OldValue != text)
				{
					TextCtrl.Text = text;
					_OldValue = text;
					OnValueChanged(this, new ValueChangedArgs(Value));
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			if (!TextCtrl.Enabled)
				return true;
			double d;
			if (!double.TryParse(TextCtrl.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				error = Resources.InputNumber;
				return false;
			}
			if (d > Max)
			{
				error = string.Format(Resources.BeyondFloatValue, Resources.Max, Max);
				return false;
			}
			if (d < Min)
			{
				error = string.Format(Resources.BeyondFloatValue, Resources.Min, Min);
				return false;
			}
			return true;
		}

		void OnTextChanged(object sender, EventArgs e)
		{
			// Also compares shown text, so a value set through the setter is not reported again on
			// leaving the box.
			if (_OldValue != TextCtrl.Text)
			{
				_OldValue = TextCtrl.Text;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
	}
	#endregion

	//========================================
	// ChoiceWidget
	//========================================
	#region ChoiceWidget
	/// <summary>
	/// A drop-down list of the field's items; the value is the chosen item's value as text.
	/// </summary>
	public class ChoiceWidget : Widget
	{
		protected ComboBox ComboCtrl;

		public ChoiceWidget(Field field)
			: base(field)
		{
			// Items appear by their Text; ItemValue decides which one matches a value.
			foreach (EnumItem item in field.Constraint.Values)
				ComboCtrl.Items.Add(item);
			ComboCtrl.DisplayMember = "Text";
			Value = field.Constraint.Default;
			// A default matching no item falls back to the first; with no items, Value stays
			// empty.
			if (ComboCtrl.SelectedIndex < 0 && ComboCtrl.Items.Count > 0)
				ComboCtrl.SelectedIndex = 0;
			_OldValue = Value;
		}

		protected override Control Create()
		{
			ComboCtrl = new ComboBox();
			ComboCtrl.DropDownStyle = ComboBoxStyle.DropDownList;
			ComboCtrl.SelectedIndexChanged += OnSelectedChanged;
			return ComboCtrl;
		}

		/// <summary>
		/// Turns an item into Value text, used both to read the selection and to find the item to
		/// select.
		/// </summary>
		protected virtual string ItemValue(EnumItem item)
		{
			return item.Value.ToString();
		}

		public override string Value
		{
			get
			{
				EnumItem item = ComboCtrl.SelectedItem as EnumItem;
				return item == null ? string.Empty : ItemValue(item);
			}
			set
			{
				// The first matching item wins; a value matching none leaves the selection as it
				// was.
				foreach (EnumItem item in ComboCtrl.Items)
				{
					if (ItemValue(item) == value)
					{
						ComboCtrl.SelectedItem = item;
						return;
					}
				}
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			return true;
		}

		void OnSelectedChanged(object sender, EventArgs e)
		{
			// A null _OldValue suppresses the event; the constructor sets _OldValue only after the
			// default is chosen.
			if (_OldValue != null && _OldValue != Value)
			{
				_OldValue = Value;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
	}

	/// <summary>
	/// A drop-down list whose items carry string values (EnumItem2).
	/// </summary>
	public class ChoiceWidget2 : ChoiceWidget
	{
		public ChoiceWidget2(Field field)
			: base(field)
		{
		}

		protected override string ItemValue(EnumItem item)
		{
			// An EnumItem2 is matched by its string Value, any other item by its Text.
			EnumItem2 item2 = item as EnumItem2;
			return item2 != null ? item2.Value : item.Text;
		}
	}
	#endregion

	//========================================
	// DateWidget
	//========================================
	#region DateWidget
	/// <summary>
	/// A date, as text yyyy-MM-dd.
	/// </summary>
	public class DateWidget : Widget
	{
		const string DateFormat = "yyyy-MM-dd";
		protected DateTimePicker DatePicker;

		public DateWidget(Field field)
			: base(field)
		{
			DateTime date;
			// The default must be exactly yyyy-MM-dd; otherwise the picker keeps the date it
			// starts with.
			if (DateTime.TryParseExact(field.Constraint.Default, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
				DatePicker.Value = date;
			_OldValue = Value;
		}

		protected override Control Create()
		{
			DatePicker = new DateTimePicker();
			DatePicker.Format = DateTimePickerFormat.Custom;
			DatePicker.CustomFormat = DateFormat;
			DatePicker.Validated += OnTextChanged;
			return DatePicker;
		}

		public override string Value
		{
			get { return DatePicker.Value.ToString(DateFormat, CultureInfo.InvariantCulture); }
			set
			{
				DateTime date;
				if (DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
					DatePicker.Value = date;
			}
		}

		public override bool Validate(ref string error, ref bool cancel)
		{
			return true;
		}

		void OnTextChanged(object sender, EventArgs e)
		{
			if (_OldValue != Value)
			{
				_OldValue = Value;
				OnValueChanged(this, new ValueChangedArgs(Value));
			}
		}
	}
	#endregion
}
