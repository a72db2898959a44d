namespace HtmlEditorControl
{
    /// <summary>
    /// Values start at 1 to match the heading level. default(HtmlHeadingType) is 0, which names no
    /// member.
    /// </summary>
    public enum HtmlHeadingType
    {
        /// <summary>
        /// H1 tag.
        /// </summary>
        H1 = 1,

        /// <summary>
        /// H2 tag.
        /// </summary>
        H2 = 2,

        /// <summary>
        /// H3 tag.
        /// </summary>
        H3 = 3,

        /// <summary>
        /// H4 tag.
        /// </summary>
        H4 = 4,

        /// <summary>
        /// H5 tag.
        /// </summary>
        H5 = 5
    }
}
