using SystemEditor.Core;
using SystemEditor.SystemFile.Views;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// Int32 was added for signed values; the other integer kinds are unsigned.
    /// </summary>
    public enum FieldType
    {
        Unknown,
        Boolean,
        Byte,
        UInt,
        UInt16,
        UInt32,
        UInt64,
        Float,
        String,
        /// <summary>
        /// 增加对负数的支持
        /// </summary>
        Int32
    }

    public delegate void FieldChangedHandler(object sender,object value);

}
