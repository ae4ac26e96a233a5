namespace SystemEditor.SystemFile
{
    /// <summary>
    /// Modulation code of a channel that is switched off.
    /// </summary>
    public static class Modulation
    {
        public const ushort Off = 0;
    }
}
