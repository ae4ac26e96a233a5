namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// Setup ids of the RealView table columns whose data type is fixed (the field ids of the
    /// RLVW table in the configuration).
    /// </summary>
    public enum SetupType : ushort
    {
        DeviceRackId = 5122,
        TableRealTimeType = 5123,
        TableRealTimeAotoEn = 5124,
    }
}
