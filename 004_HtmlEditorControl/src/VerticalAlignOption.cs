/*
 * Vertical alignment choices: Default, top or bottom.
 */
namespace HtmlEditorControl
{
    public enum VerticalAlignOption
    {
        Default,
        Top,
        Bottom
    }
}
