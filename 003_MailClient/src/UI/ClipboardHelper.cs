using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.UI;

/// <summary>
/// HTML on the clipboard in the "HTML Format" (CF_HTML) layout: a header with byte offsets of the
/// HTML and of the fragment, followed by the UTF-8 document.
/// </summary>
public static class ClipboardHelper
{
	private const string HtmlFormat = "HTML Format";

	private const string StartFragmentComment = "<!--StartFragment-->";

	private const string EndFragmentComment = "<!--EndFragment-->";

	private static readonly Regex offsetRegex = new Regex(@"^(?<name>StartHTML|EndHTML|StartFragment|EndFragment):(?<value>-?\d+)", RegexOptions.Multiline | RegexOptions.CultureInvariant);

	/// <summary>
	/// Puts an HTML fragment and its plain-text form on the clipboard.
	/// </summary>
	public static void CopyToClipboard(string html, string text)
	{
		var data = new DataObject();
		data.SetData(HtmlFormat, ToClipboardFormat(html ?? string.Empty));
		if (!string.IsNullOrEmpty(text))
		{
			data.SetData(DataFormats.UnicodeText, text);
			data.SetData(DataFormats.Text, text);
		}
		Clipboard.SetDataObject(data, true);
	}

	/// <summary>
	/// The HTML fragment of the "HTML Format" data of a data object, or null when it has none.
	/// </summary>
	public static string? GetHtmlFromDataObject(IDataObject dataObject)
	{
		if (dataObject == null || !dataObject.GetDataPresent(HtmlFormat))
			return null;

		string? raw = dataObject.GetData(HtmlFormat) switch
		{
			string s => s,
			MemoryStream ms => Encoding.UTF8.GetString(ms.ToArray()).TrimEnd('\0'),
			_ => null,
		};
		if (raw == null)
			return null;

		var offsets = new Dictionary<string, int>();
		foreach (Match m in offsetRegex.Matches(raw))
			offsets[m.Groups["name"].Value] = int.Parse(m.Groups["value"].Value, CultureInfo.InvariantCulture);

		// The offsets count UTF-8 bytes.
		byte[] bytes = Encoding.UTF8.GetBytes(raw);
		if (TryGetRange(offsets, "StartFragment", "EndFragment", bytes.Length, out int start, out int end)
			|| TryGetRange(offsets, "StartHTML", "EndHTML", bytes.Length, out start, out end))
			return Encoding.UTF8.GetString(bytes, start, end - start);

		// Without a header the text is taken as HTML as it is.
		int begin = raw.IndexOf('<');
		return begin < 0 ? raw : raw.Substring(begin);
	}

	private static bool TryGetRange(Dictionary<string, int> offsets, string startName, string endName, int length, out int start, out int end)
	{
		start = end = 0;
		if (!offsets.TryGetValue(startName, out start) || !offsets.TryGetValue(endName, out end))
			return false;
		return start >= 0 && end >= start && end <= length;
	}

	/// <summary>
	/// Wraps a fragment into the CF_HTML layout.
	/// </summary>
	private static string ToClipboardFormat(string fragment)
	{
		const string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
		string pre = "<html><body>\r\n" + StartFragmentComment;
		string post = EndFragmentComment + "\r\n</body></html>";

		int headerLength = Encoding.UTF8.GetByteCount(string.Format(CultureInfo.InvariantCulture, header, 0, 0, 0, 0));
		int startHtml = headerLength;
		int startFragment = startHtml + Encoding.UTF8.GetByteCount(pre);
		int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
		int endHtml = endFragment + Encoding.UTF8.GetByteCount(post);

		return string.Format(CultureInfo.InvariantCulture, header, startHtml, endHtml, startFragment, endFragment) + pre + fragment + post;
	}
}
