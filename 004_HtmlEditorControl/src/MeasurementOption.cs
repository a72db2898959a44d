/*
 * Units for a size value: pixels or percent, Pixel being the default.
 */
namespace HtmlEditorControl
{
    public enum MeasurementOption
    {
        Pixel,
        Percent
    }
}
