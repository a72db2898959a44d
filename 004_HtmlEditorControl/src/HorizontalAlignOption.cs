/*
 * Horizontal alignment choices: a Default value plus left, center and right.
 */
namespace HtmlEditorControl
{
    public enum HorizontalAlignOption
    {
        Default,
        Left,
        Center,
        Right,
    }
}
