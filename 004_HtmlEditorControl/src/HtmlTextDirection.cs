/*
 * Text direction choices, with Unspecified as the zero default.
 */
namespace HtmlEditorControl
{
    public enum HtmlTextDirection
    {
        Unspecified,
        LeftToRight,
        RightToLeft
    }
}
