/*
 * Picks one of three calendar painting modes: standard, grayscale print or color print, each also
 * reachable through alias names.
 */
namespace MailClient.UI.Controls.Calendar
{
    internal enum CalendarPaintType
    {
        Standard,
        PrintGrayscale,
        PrintColor,
        /// <summary>
        /// Aliases share values, so Normal, External and Standard are all 0, Grayscale and
        /// GrayPrint equal PrintGrayscale (1), and Color and ColorPrint equal PrintColor (2). A
        /// switch can therefore take only one label per value.
        /// </summary>
        Normal = Standard,
        External = Standard,
        Grayscale = PrintGrayscale,
        GrayPrint = PrintGrayscale,
        Color = PrintColor,
        ColorPrint = PrintColor
    }
}
