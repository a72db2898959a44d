/*
 * Extension methods on TextWriter: four hand text to the HtmlConversion escaping writers, as
 * element content or as an attribute value, and one writes a line formatted with the invariant
 * culture, so numbers and dates do not follow the user's locale.
 */
using System.Globalization;

namespace MailClient;

public static class TextWriterExtensions
{
	/// <summary>
	/// A null string is passed on as an empty span rather than failing.
	/// </summary>
	public static void WriteAsHtmlEscapedString(this TextWriter writer, string? text)
		=> HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(writer, (text ?? string.Empty).AsSpan());

	public static void WriteAsHtmlEscapedString(this TextWriter writer, ReadOnlySpan<char> text)
		=> HtmlConversion.HtmlConversion.WriteAsHtmlEscapedString(writer, text);

	public static void WriteAsEscapedHtmlAttributeValue(this TextWriter writer, string? text)
		=> HtmlConversion.HtmlConversion.WriteAsEscapedHtmlAttributeValue(writer, (text ?? string.Empty).AsSpan());

	public static void WriteAsEscapedHtmlAttributeValue(this TextWriter writer, ReadOnlySpan<char> text)
		=> HtmlConversion.HtmlConversion.WriteAsEscapedHtmlAttributeValue(writer, text);

	/// <summary>Writes the formatted line (invariant culture).</summary>
	public static void WriteLineF(this TextWriter writer, string format, params object?[] args)
		=> writer.WriteLine(string.Format(CultureInfo.InvariantCulture, format, args));
}
