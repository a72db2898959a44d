namespace HtmlEditorControl
{
    /// <summary>
    /// Alignment of HTML text.
    /// </summary>
    public enum HtmlTextAlignment
    {
        /// <summary>
        /// Align left.
        /// </summary>
        Left,

        /// <summary>
        /// Align right.
        /// </summary>
        Right,

        /// <summary>
        /// Align center.
        /// </summary>
        Center,

        /// <summary>
        /// Justify text.
        /// </summary>
        Justify
    }
}
