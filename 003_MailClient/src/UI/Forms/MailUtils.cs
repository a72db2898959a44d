using System.IO;
using MailClient.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Reads the text of messages for the forms that copy it elsewhere (a task or event made from a
/// message, for example).
/// </summary>
public static class MailUtils
{
	private static readonly string[] PlainTextFirst = { "text/plain", "text/html" };
	private static readonly string[] HtmlFirst = { "text/html", "text/plain" };

	/// <summary>
	/// The body of the message: with <paramref name="plainText"/> its text (the plain text
	/// representation when there is one, else the HTML one converted to text), otherwise the HTML
	/// representation when there is one (else the plain text one). Empty when the message has no
	/// text body.
	/// </summary>
	/// <exception cref="ArgumentException">The view has no message structure.</exception>
	public static string GetBestBody(MailView mailView, bool plainText)
	{
		if (mailView == null)
			throw new ArgumentException("No message to read.", nameof(mailView));

		IMimePart part = GetBestTextPart(mailView, plainText);
		if (part == null)
			return string.Empty;

		string text = ReadPartText(part);
		bool isHtml = string.Equals(part.ContentType.MediaType, "text/html", StringComparison.OrdinalIgnoreCase);
		if (plainText && isHtml)
			return MailClient.HtmlConversion.HtmlConversion.MakePlainText(text);
		return text;
	}

	/// <summary>The text part of the first body that fits best, or null when the message has no text body.</summary>
	public static IMimePart GetBestTextPart(MailView mailView, bool preferPlainText)
	{
		var body = mailView?.Bodies.FirstOrDefault();
		if (body == null)
			return null;
		return body.GetBestRepresentation(preferPlainText ? PlainTextFirst : HtmlFirst);
	}

	/// <summary>The text of a part, decoded with its charset (UTF-8 when it names none, ISO-8859-1 when it is unknown).</summary>
	public static string ReadPartText(IMimePart part)
	{
		if (part == null)
			return string.Empty;
		using var stream = part.ContentStream;
		using var reader = new StreamReader(stream, CharsetEncoding.GetEncoding(part.ContentType.CharSet), true);
		return reader.ReadToEnd();
	}
}
