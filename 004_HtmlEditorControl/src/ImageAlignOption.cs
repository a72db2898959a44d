/*
 * Nine image alignment choices, with AbsBottom as the zero default.
 */
namespace HtmlEditorControl
{
    public enum ImageAlignOption
    {
        AbsBottom,
        AbsMiddle,
        Baseline,
        Bottom,
        Left,
        Middle,
        Right,
        TextTop,
        Top,
    }
}
