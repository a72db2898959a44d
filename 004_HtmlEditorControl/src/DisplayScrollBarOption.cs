/*
 * Three choices for showing a scroll bar: always, never, or automatically.
 */
namespace HtmlEditorControl
{
    public enum DisplayScrollBarOption
    {
        Yes,
        No,
        Auto
    }
}
