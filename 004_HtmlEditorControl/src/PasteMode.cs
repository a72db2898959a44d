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
        AlwaysIntercept = Cancel,
        /// <summary>The browser pastes with the formatting of the clipboard.</summary>
        Format = System,
        /// <summary>The clipboard is pasted as HTML (the HTML of the clipboard, or its text escaped).</summary>
        Html = System,
        /// <summary>The clipboard was taken as attached files: the editor pastes nothing.</summary>
        File = Cancel,
        /// <summary>The editor pastes nothing (the paste was taken elsewhere).</summary>
        Block = Cancel,
        /// <summary>The editor pastes nothing into its content frame.</summary>
        DenyPasteIntoIframe = Cancel
    }
}
