namespace HtmlEditorControl
{
    /// <summary>
    /// User is 0, yet PasteNeededEventArgs starts with System.
    /// </summary>
    public enum PasteMode
    {
        User,
        System,
        SystemNoFormat,
        Cancel,
        PasteDependant = System,
        PasteUnformatted = SystemNoFormat,
        Handled = Cancel,
        AlwaysIntercept = Cancel
    }
}
