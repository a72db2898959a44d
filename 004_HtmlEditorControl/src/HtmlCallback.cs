namespace HtmlEditorControl;

/// <summary>
/// Receives a string read from the page by script.
/// </summary>
public delegate void HtmlCallback(string value);
