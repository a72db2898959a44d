using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// HTML helpers of the views: pictures written into a page as data: URIs, and HTML taken from the
/// clipboard (or a drop) made safe to paste.
/// </summary>
public static class TextHelpers
{
	private static readonly Regex Script = new(@"<script\b[^>]*>.*?</script\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex Head = new(@"<head\b[^>]*>.*?</head\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex Unwanted = new(@"</?(?:html|body|meta|link|base|iframe|object|embed|frame|frameset)\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex EventAttribute = new(@"\s+on\w+\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex ScriptUrl = new(@"(href|src)\s*=\s*([""']?)\s*javascript:[^""'>\s]*\2", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex FragmentComment = new(@"<!--\s*(?:StartFragment|EndFragment)\s*-->", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex SourceUrl = new(@"^SourceURL:(?<url>\S+)", RegexOptions.Multiline | RegexOptions.Compiled);

	/// <summary>Appends an image element whose picture is the image itself, as a data: URI in the format.</summary>
	public static void AppendDataURIImage(StringBuilder builder, Image image, ImageFormat format)
	{
		if (builder == null || image == null)
			return;
		format ??= ImageFormat.Png;
		using var stream = new MemoryStream();
		image.Save(stream, format);
		string mime = format.Equals(ImageFormat.Jpeg) ? "image/jpeg" : format.Equals(ImageFormat.Gif) ? "image/gif" : format.Equals(ImageFormat.Bmp) ? "image/bmp" : "image/png";
		builder.Append("<img src=\"data:").Append(mime).Append(";base64,")
			.Append(Convert.ToBase64String(stream.ToArray()))
			.Append("\" width=\"").Append(image.Width).Append("\" height=\"").Append(image.Height).Append("\" alt=\"\" />");
	}

	/// <summary>
	/// The HTML of the data object ("HTML Format") without what must not be pasted: scripts, the
	/// head, frames and embedded objects, event handlers and script links. Relative links are
	/// made absolute against <paramref name="baseUrl"/> (or the source address the clipboard
	/// gives). Without HTML, the text of the data object (or <paramref name="fallbackText"/>) is
	/// returned escaped.
	/// </summary>
	/// <param name="dataObject">The clipboard content or the dropped data.</param>
	/// <param name="baseUrl">The address relative links are resolved against, or empty.</param>
	/// <param name="fallbackText">The text used when the data has neither HTML nor text.</param>
	/// <param name="sourceUrl">The address the HTML was copied from, or empty.</param>
	public static string GetFilteredHtmlFromDataObject(IDataObject dataObject, string baseUrl, string fallbackText, out string sourceUrl)
	{
		sourceUrl = string.Empty;
		if (dataObject == null)
			return HtmlEscapeText(fallbackText);

		if (dataObject.GetDataPresent("HTML Format") && dataObject.GetData("HTML Format") is string raw)
		{
			var match = SourceUrl.Match(raw);
			if (match.Success)
				sourceUrl = match.Groups["url"].Value.Trim();
		}

		string html = ClipboardHelper.GetHtmlFromDataObject(dataObject);
		if (html == null)
		{
			string text = dataObject.GetDataPresent(DataFormats.UnicodeText) ? dataObject.GetData(DataFormats.UnicodeText) as string
				: dataObject.GetDataPresent(DataFormats.Text) ? dataObject.GetData(DataFormats.Text) as string
				: null;
			return HtmlEscapeText(text ?? fallbackText);
		}

		html = FragmentComment.Replace(html, string.Empty);
		html = Script.Replace(html, string.Empty);
		html = Head.Replace(html, string.Empty);
		html = Unwanted.Replace(html, string.Empty);
		html = EventAttribute.Replace(html, string.Empty);
		html = ScriptUrl.Replace(html, "$1=\"#\"");

		string resolveAgainst = !string.IsNullOrEmpty(baseUrl) ? baseUrl : sourceUrl;
		if (!string.IsNullOrEmpty(resolveAgainst) && Uri.TryCreate(resolveAgainst, UriKind.Absolute, out var baseUri))
		{
			html = Regex.Replace(html, @"(?<attr>href|src)\s*=\s*(?<q>[""'])(?<url>[^""']*)\k<q>", m =>
			{
				string url = m.Groups["url"].Value;
				if (url.Length == 0 || url.StartsWith("#", StringComparison.Ordinal) || Uri.TryCreate(url, UriKind.Absolute, out _))
					return m.Value;
				return Uri.TryCreate(baseUri, url, out var absolute)
					? m.Groups["attr"].Value + "=" + m.Groups["q"].Value + absolute.AbsoluteUri + m.Groups["q"].Value
					: m.Value;
			}, RegexOptions.IgnoreCase);
		}
		return html.Trim();
	}

	private static string HtmlEscapeText(string text)
		=> string.IsNullOrEmpty(text) ? string.Empty : MailClient.HtmlConversion.HtmlConversion.HtmlEscape(text).Replace("\r\n", "\n").Replace("\n", "<br>");
}
