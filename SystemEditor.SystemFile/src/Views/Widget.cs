/*
 * Provides the base editor for one configuration field, built around a single WinForms control
 * that holds the widget in its Tag. Each check goes through the subclass's Validate, which returns
 * validity and fills in a message and a cancel request. IsValid runs this check silently. The
 * control's Validating event runs it too, raises ErrorOccured and can keep focus. CheckOverFlow
 * lets subclasses bound numeric input by the field's storage code, and the layout properties pass
 * straight through to the control.
 */
using System.Windows.Forms;
using SystemEditor.SystemFile;

namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Subclasses raise this through OnValueChanged; nothing in this class raises it on its own.
    /// </summary>
    public delegate void ValueChangedHandler(Widget sender, ValueChangedArgs e);

    /// <summary>
    /// Directions a widget can ask the editor to move in.
    /// </summary>
    /// <summary>
    /// Editor of one configuration field, wrapping one control (Control.Tag is the widget). The
    /// constructor calls Create before the subclass constructor body runs. When the control is
    /// validated, Validate runs and ErrorOccured reports its message, empty when the value is
    /// good.
    /// </summary>
    public abstract class Widget
    {
        Field _Field;
        Control _Control;
        string _LastError = string.Empty;
        protected string _OldValue;

        public event ValueChangedHandler ValueChanged;
        public event ErrorMessageHandler ErrorOccured;

        /// <summary>
        /// Create runs here, so it cannot depend on anything the subclass constructor body assigns.
        /// </summary>
        protected Widget(Field field)
        {
            _Field = field;
            _Control = Create();
            _Control.Tag = this;
            // Without this subscription, leaving the control would never run Validate or raise
            // ErrorOccured.
            _Control.Validating += new System.ComponentModel.CancelEventHandler(OnValidating);
        }

        protected abstract Control Create();

        public abstract string Value { get; set; }

        /// <summary>
        /// Returns true when the value is acceptable; on failure, error holds the message, and
        /// cancel set to true asks to keep focus on the control.
        /// </summary>
        public abstract bool Validate(ref string error, ref bool cancel);

        public Field Field
        {
            get { return _Field; }
        }

        public Control Control
        {
            get { return _Control; }
        }

        /// <summary>
        /// Runs Validate and keeps its message in LastError.
        /// </summary>
        public bool IsValid
        {
            // Unlike OnValidating, this raises no event and never cancels focus.
            get
            {
                string error = string.Empty;
                bool cancel = false;
                bool valid = Validate(ref error, ref cancel);
                _LastError = valid ? string.Empty : error;
                return valid;
            }
        }

        public string LastError
        {
            get { return _LastError; }
        }

        public int Left { get { return _Control.Left; } set { _Control.Left = value; } }
        public int Top { get { return _Control.Top; } set { _Control.Top = value; } }
        public int Width { get { return _Control.Width; } set { _Control.Width = value; } }
        public int Height { get { return _Control.Height; } set { _Control.Height = value; } }
        public int Bottom { get { return _Control.Bottom; } }
        public Control Parent { get { return _Control.Parent; } set { _Control.Parent = value; } }
        public bool Visible { get { return _Control.Visible; } set { _Control.Visible = value; } }
        public bool Enabled { get { return _Control.Enabled; } set { _Control.Enabled = value; } }

        /// <summary>
        /// A text box stays readable; other controls are disabled.
        /// </summary>
        public bool ReadOnly
        {
            // For non-text controls, reading this reports the inverse of Enabled, so it also
            // reflects a control that was disabled directly.
            get { return _Control is TextBoxBase ? ((TextBoxBase)_Control).ReadOnly : !_Control.Enabled; }
            set
            {
                if (_Control is TextBoxBase) ((TextBoxBase)_Control).ReadOnly = value;
                else _Control.Enabled = !value;
            }
        }

        public void Move(int x, int y)
        {
            _Control.Location = new System.Drawing.Point(x, y);
        }

        protected void OnValueChanged(Widget sender, ValueChangedArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(sender, e);
        }

        protected void OnErrorOccured(Widget sender, ErrorMessageArgs e)
        {
            if (ErrorOccured != null)
                ErrorOccured(sender, e);
        }

        /// <summary>
        /// The message for a stored value outside the range of its storage type, or "" when it
        /// fits.
        /// </summary>
        protected string CheckOverFlow(double value)
        {
            // BOOLEAN shares the byte range and UINT shares the uint range. FLOAT, TEXT and
            // Unknown reach the default and are never flagged. For example, SHORT storage with a
            // value of 40000 exceeds 32767 and yields the Max message with 32767.
            double min = 0, max = 0;
            switch (_Field.Constraint.Storage)
            {
                case FieldType.BOOLEAN:
                case FieldType.BYTE: min = byte.MinValue; max = byte.MaxValue; break;
                case FieldType.UINT16: min = ushort.MinValue; max = ushort.MaxValue; break;
                case FieldType.UINT:
                case FieldType.UINT32: min = uint.MinValue; max = uint.MaxValue; break;
                case FieldType.UINT64: min = ulong.MinValue; max = ulong.MaxValue; break;
                case FieldType.INT: min = int.MinValue; max = int.MaxValue; break;
                case FieldType.SHORT: min = short.MinValue; max = short.MaxValue; break;
                default: return string.Empty;
            }
            if (value > max)
                return string.Format(Properties.Resources.BeyondValue, Properties.Resources.Max, max);
            if (value < min)
                return string.Format(Properties.Resources.BeyondValue, Properties.Resources.Min, min);
            return string.Empty;
        }

        void OnValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string error = string.Empty;
            bool cancel = false;
            bool valid = Validate(ref error, ref cancel);
            _LastError = valid ? string.Empty : error;
            // This is raised on every validation, so a valid value sends an empty message that
            // subscribers can use to clear a shown error.
            OnErrorOccured(this, new ErrorMessageArgs(_LastError));
            // An invalid value with cancel left false still reports its error but lets focus move
            // on.
            e.Cancel = !valid && cancel;
        }
    }

    public enum NavigateDirection
    {
        Back,
        Forward,
        Up
    }
}
