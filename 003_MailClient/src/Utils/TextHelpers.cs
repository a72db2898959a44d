using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.Utils;

/// <summary>
/// Text helpers of the editors: the HTML of the clipboard, images as data addresses, prefixes.
/// </summary>
public static class TextHelpers
{
	private static readonly Regex StyleRegex = new Regex(@"<style[^>]*>(.*?)</style>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex UnwantedRegex = new Regex(@"<(script|style|head|title|meta|link|xml|object|embed)\b[^>]*>(.*?</\1\s*>)?|<!--(?!\s*\[if).*?-->", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex EventAttributeRegex = new Regex(@"\s+on\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	/// <summary>
	/// The HTML of the clipboard data (its fragment of the "HTML Format"), without scripts, style
	/// sheets, head elements, comments and event handlers; the style sheets of the copied page
	/// come out in <paramref name="styleSheet"/>. Empty when the data holds no HTML.
	/// </summary>
	/// <param name="pasteContext">The element the HTML is pasted into ("pre": the text is kept as text).</param>
	/// <param name="editorStyles">The style sheet of the editor; rules it has already are not repeated.</param>
	public static string GetFilteredHtmlFromDataObject(IDataObject dataObject, string pasteContext, string editorStyles, out string styleSheet)
	{
		styleSheet = string.Empty;
		if (dataObject.GetData(DataFormats.Html) is not string clipboardHtml || clipboardHtml.Length == 0)
			return string.Empty;

		string document = GetHtmlDocument(clipboardHtml);
		string fragment = GetFragment(clipboardHtml, document);

		var styles = new StringBuilder();
		foreach (Match match in StyleRegex.Matches(document))
		{
			string css = match.Groups[1].Value.Replace("<!--", string.Empty).Replace("-->", string.Empty).Trim();
			if (css.Length > 0 && (string.IsNullOrEmpty(editorStyles) || !editorStyles.Contains(css)))
				styles.AppendLine(css);
		}
		styleSheet = styles.ToString();

		string html = UnwantedRegex.Replace(fragment, string.Empty);
		html = EventAttributeRegex.Replace(html, string.Empty);
		if (string.Equals(pasteContext, "pre", StringComparison.OrdinalIgnoreCase))
			html = HtmlConversion.HtmlConversion.HtmlEscape(Regex.Replace(html, "<[^>]*>", string.Empty));
		return html;
	}

	/// <summary>
	/// The HTML document of "HTML Format" data (after its header of offsets).
	/// </summary>
	private static string GetHtmlDocument(string clipboardHtml)
	{
		int start = ReadOffset(clipboardHtml, "StartHTML:");
		int end = ReadOffset(clipboardHtml, "EndHTML:");
		if (start >= 0 && end > start && end <= clipboardHtml.Length)
			return clipboardHtml.Substring(start, end - start);
		int tag = clipboardHtml.IndexOf('<');
		return tag >= 0 ? clipboardHtml.Substring(tag) : clipboardHtml;
	}

	private static string GetFragment(string clipboardHtml, string document)
	{
		const string startMarker = "<!--StartFragment-->";
		const string endMarker = "<!--EndFragment-->";
		int start = document.IndexOf(startMarker, StringComparison.OrdinalIgnoreCase);
		int end = document.IndexOf(endMarker, StringComparison.OrdinalIgnoreCase);
		if (start >= 0 && end > start)
			return document.Substring(start + startMarker.Length, end - start - startMarker.Length);
		int fragmentStart = ReadOffset(clipboardHtml, "StartFragment:");
		int fragmentEnd = ReadOffset(clipboardHtml, "EndFragment:");
		if (fragmentStart >= 0 && fragmentEnd > fragmentStart && fragmentEnd <= clipboardHtml.Length)
			return clipboardHtml.Substring(fragmentStart, fragmentEnd - fragmentStart);
		Match body = Regex.Match(document, @"<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		return body.Success ? body.Groups[1].Value : document;
	}

	private static int ReadOffset(string clipboardHtml, string name)
	{
		Match match = Regex.Match(clipboardHtml, Regex.Escape(name) + @"\s*(-?\d+)");
		return match.Success && int.TryParse(match.Groups[1].Value, out int value) ? value : -1;
	}

	/// <summary>
	/// Appends an img element that holds the image as a data address ("data:image/png;base64,...").
	/// </summary>
	public static void AppendDataURIImage(StringBuilder builder, Image image, ImageFormat format)
	{
		using var stream = new MemoryStream();
		using (var copy = new Bitmap(image))
			copy.Save(stream, format);
		string mimeType = format.Equals(ImageFormat.Jpeg) ? "image/jpeg" : format.Equals(ImageFormat.Gif) ? "image/gif" : format.Equals(ImageFormat.Bmp) ? "image/bmp" : "image/png";
		builder.Append("<img src=\"data:").Append(mimeType).Append(";base64,").Append(Convert.ToBase64String(stream.ToArray())).Append("\" />");
	}

	/// <summary>
	/// The text without the prefix (compared without regard to case), or the text itself.
	/// </summary>
	public static string RemovePrefix(string text, string prefix) =>
		text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ? text.Substring(prefix.Length) : text;
}
