namespace ModesBLL
{
    /// <summary>
    /// This is currently used to identify controlled tasks in reporting and preview controls.
    /// </summary>
    public enum ModeIdentifiers
    {
        /// <summary>
        /// Used by reporting and preview controls to tell tasks apart.
        /// </summary>
        Unknown,
        VideoWaveForm,
        VideoVectorScope,
    }
}
