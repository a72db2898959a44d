namespace HtmlEditorControl
{
    /// <summary>
    /// Ordered is 0, so an uninitialized value means an ordered list.
    /// </summary>
    public enum HtmlListType
    {
        /// <summary>
        /// Ordered list.
        /// </summary>
        Ordered,

        /// <summary>
        /// Unordered list.
        /// </summary>
        Unordered
    }
}
