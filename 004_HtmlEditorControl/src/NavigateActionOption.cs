/*
 * Where navigation opens: a default choice, a new window, or the same window.
 */
namespace HtmlEditorControl
{
    public enum NavigateActionOption
    {
        Default,
        NewWindow,
        SameWindow
    }
}
