/*
 * Bit flags for paste formats that can be combined; the last four names are aliases for earlier
 * values.
 */
using System;

namespace HtmlEditorControl
{
    [Flags]
    public enum PasteFormat
    {
        None = 0,
        Html = 1,
        Plain = 2,
        Image = 4,
        Quote = 8,
        WithoutFormat = 16,
        Formatted = Html,
        WithFormat = Html,
        AsQuote = Quote,
        Text = Plain
    }
}
