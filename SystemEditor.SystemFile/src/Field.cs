using SystemEditor.SystemFile.Views;

namespace SystemEditor.SystemFile
{
    /// <summary>
    /// Storage codes of a field's value (the storage attribute of a Type in the configuration,
    /// and the data type byte of setup blocks). Int32 was added for signed values; the other
    /// integer kinds are unsigned.
    /// </summary>
    public static class FieldType
    {
        public const byte Unknown = 0;
        public const byte BOOLEAN = 1;
        public const byte BYTE = 2;
        public const byte UINT = 3;
        public const byte UINT16 = 4;
        public const byte UINT32 = 5;
        public const byte UINT64 = 6;
        public const byte FLOAT = 7;
        public const byte TEXT = 8;
        /// <summary>
        /// 增加对负数的支持
        /// </summary>
        public const byte INT = 9;
        public const byte SHORT = 10;
    }

    public delegate void FieldChangedHandler(object sender,object value);

}
