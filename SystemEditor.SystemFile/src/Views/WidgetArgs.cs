using System;
using System.Windows.Forms;

namespace SystemEditor.SystemFile.Views {
  /// <summary>
  /// Error and Warning messages for widget.
  /// </summary>
  public class ErrorMessageArgs : EventArgs {

    //================================================================================
    // Members
    //================================================================================

    /// <summary>
    /// Error text.
    /// </summary>
    public string Message;

    //================================================================================
    // Constructors
    //================================================================================

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="error">Error text.</param>
    public ErrorMessageArgs(string error) { this.Message = error; }
  }

  /// <summary>
  /// Provides a Value represented as a string so that any controls can use this args object.
  /// </summary>
  public class ValueChangedArgs : EventArgs {

    //================================================================================
    // Members
    //================================================================================

    /// <summary>
    /// Value.
    /// </summary>
    public string Value;

    //================================================================================
    // Constructors
    //================================================================================

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="val">The changed value.</param>
    public ValueChangedArgs(string val) {
      // The value is stored as text, so one args type serves every widget kind.
      this.Value = val;
    }
  }
}
