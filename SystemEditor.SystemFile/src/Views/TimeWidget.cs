using System;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views {
  /// <summary>
  /// HH:mm:ss Widget.
  /// </summary>
  public class TimeWidget : Widget {

    //================================================================================
    // Constants
    //================================================================================

    private const int DEF_YEAR = 2000;
    /// <summary>
    /// Only the time part is shown, so the date just has to be a fixed valid day.
    /// </summary>
    private const int DEF_MONTH = 1;
    private const int DEF_DAY = 1;

    private const int DEF_HOUR = 0;
    private const int DEF_MINUTE = 0;
    private const int DEF_SECOND = 0;

    //================================================================================
    // Members
    //================================================================================

    /// <summary>
    /// A DateTimePicker control.
    /// </summary>
    protected DateTimePicker DateTimePicker;

    //================================================================================
    // Constructors
    //================================================================================

    /// <summary>
    /// Constructor.
    /// </summary>
    public TimeWidget(Field field) : base(field) { this.DateTimePicker.Value = Initialize(field.Constraint); }

    //================================================================================
    // Methods
    //================================================================================

    /// <summary>
    /// Initialize the control based on its constraint.
    /// </summary>
    /// <param name="c">The constraint object.</param>
    /// <returns>A DateTime containing the initialized time.</returns>
    protected DateTime Initialize(Constraint c) { return StringToDate(c.Default); }

    /// <summary>
    /// The base constructor is expected to call Create before the TimeWidget constructor body runs,
    /// because that body uses DateTimePicker.
    /// </summary>
    protected override Control Create() {
      this.DateTimePicker = new DateTimePicker();
      this.DateTimePicker.Format = DateTimePickerFormat.Custom;
      this.DateTimePicker.ShowUpDown = true;
      this.DateTimePicker.CustomFormat = "HH:mm:ss";

      // Validated fires only when focus leaves the picker, so stepping with the arrows does not
      // raise ValueChanged until then.
      this.DateTimePicker.Validated += new EventHandler(OnTextChanged);

      // return the control to the base.
      return DateTimePicker;
    }

    /// <summary>
    /// Convert a string to a DateTime object.
    /// </summary>
    /// <param name="data">The string to convert.</param>
    /// <returns>A DateTime object.</returns>
    private DateTime StringToDate(string data) {

      int hour = 0;
      int min = 0;
      int sec = 0;

      // Text without exactly three colon-separated parts falls back to 00:00:00. Parts that fail
      // to parse each become 0.
      string[] s = (data ?? string.Empty).Split(':');

      if ( s.Length == 3) {
        int.TryParse(s[0],out hour);
        int.TryParse(s[1],out min);
        int.TryParse(s[2],out sec);
      }

      // Out-of-range parts such as "25:00:00" fall back to 00:00:00.
      if ( hour < 0 || hour > 23 || min < 0 || min > 59 || sec < 0 || sec > 59 ) {
        hour = DEF_HOUR;
        min = DEF_MINUTE;
        sec = DEF_SECOND;
      }
      DateTime date = new DateTime(DEF_YEAR, DEF_MONTH, DEF_DAY, hour, min, sec);

      // return a new date.
      return date;
    }

    //================================================================================
    // Properties
    //================================================================================

    /// <summary>
    /// Property to get or set the value of this control.
    /// </summary>
    public override string Value {
      get { return DateTimePicker.Text; }
      set {
        // _OldValue is the picker's formatted text. Example: setting "1:2:3" shows "01:02:03",
        // which differs from the raw value, so setting the same raw value again raises the event
        // again.
        if ( _OldValue != value ) {
          DateTimePicker.Value = StringToDate(value);
          _OldValue = DateTimePicker.Text;
          // The raw value passed in is raised here, not the formatted text.
          OnValueChanged(this, new ValueChangedArgs(value));
        }
      }
    }

    public override bool Validate(ref string error, ref bool cancel) { return true; }

    protected void OnTextChanged(object sender, EventArgs e) {
      // This raises the event only when the displayed text really changed, so setting Value does
      // not raise it a second time.
      if ( _OldValue != DateTimePicker.Text ) {
        _OldValue = DateTimePicker.Text;
        OnValueChanged(this, new ValueChangedArgs(this.Value));
      }
    }
  }
}
