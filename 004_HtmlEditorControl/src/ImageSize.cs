namespace HtmlEditorControl
{
    /// <summary>
    /// Size of an HTML image.
    /// </summary>
    public enum ImageSize
    {
        /// <summary>
        /// Small image.
        /// </summary>
        Small,

        /// <summary>
        /// Medium-sized image.
        /// </summary>
        Medium,

        /// <summary>
        /// Large image.
        /// </summary>
        Large,

        /// <summary>
        /// Original-sized image.
        /// </summary>
        Default,

        /// <summary>
        /// Custom sized image.
        /// </summary>
        Custom
    }
}
