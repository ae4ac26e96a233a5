namespace SystemEditor.SystemFile.Views
{
    /// <summary>
    /// The page for non-supported features.
    /// </summary>
    internal class NonSupported : SectionPage
    {
        /// <summary>
        /// Initializes a new instance of <see cref="NonSupported"/> class.
        /// </summary>
        public NonSupported()
        {

        }
    }
}
