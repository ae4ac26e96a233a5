using System.IO;
using System.Text;

namespace SystemEditor.SystemFile {


  /// <summary>
  /// A class to assist writing data to a binary file.
  /// </summary>
  public class Writer : BinaryWriter {

    //================================================================================
    // Members
    //================================================================================

    /// <summary>
    /// Variable to hold our encoding value
    /// </summary>
    private Encoding _encoding;

    //================================================================================
    // Constructors
    //================================================================================

    /// <summary>
    /// Used to construct a base instance of the SystemFileWriter 
    /// </summary>
    /// <param name="output">A Stream containing the contents of the SystemFile.</param>
    /// <remarks>Default encoding is UTF-16</remarks>
    public Writer(Stream output) : base(output, Encoding.Unicode) { _encoding = Encoding.Unicode; }

    /// <summary>
    /// Used to construct a base instance of the SystemFileWriter 
    /// </summary>
    /// <param name="output">A Stream containing the contents of the SystemFile.</param>
    /// <param name="enc">An object describing the encoding type.</param>
    public Writer(Stream output, Encoding enc) : base(output, enc) { _encoding = enc; }

    //================================================================================
    // Methods
    //================================================================================

    /// <summary>
    /// Writes out a string padded to a given length.
    /// </summary>
    /// <param name="value">The value to write out.</param>
    /// <param name="count">The length of the string to write.</param>
    public void Write( string value, int count ) {
      // The output is always exactly count bytes, so every fixed-width field keeps its offset
      // whatever the string length. Example: count 8 and "AB" in UTF-16 gives 4 data bytes
      // followed by 4 zero bytes.
      byte[] b = new byte[count];
      if (value == null) value = string.Empty;
      // A null value is written the same as an empty string, so the field comes out as count zero
      // bytes.
      byte[] temp = _encoding.GetBytes(value);
      // Longer input is cut at count bytes, and the cut can fall inside a multi-byte character.
      // With UTF-16 an odd count keeps only the first byte of the last character.
      int length = System.Math.Min(count, temp.Length);
      System.Array.Copy(temp, 0, b, 0, length);
      // This calls the byte[] overload, so no length prefix is written, unlike
      // BinaryWriter.Write(string).
      Write(b);
    }
  }
}
