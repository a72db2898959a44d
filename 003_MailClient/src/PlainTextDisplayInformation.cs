using System.Text;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient;

/// <summary>
/// A plain text shown as an HTML page: every line a "plain_line" block inside a "plain" block, the
/// mail styles on top when given, and each inline PGP block replaced by what the caller makes of it.
/// </summary>
public class PlainTextDisplayInformation : IInlinePgpDisplayInformation
{
	private readonly string text;
	private readonly string? css;

	public PlainTextDisplayInformation(string text, string? css)
	{
		this.text = text;
		this.css = css;
	}

	/// <summary>The text of a part, decoded with its charset.</summary>
	public static string ReadText(IMimePart part)
	{
		using var stream = part.ContentStream;
		using var reader = new StreamReader(stream, CharsetEncoding.GetEncoding(part.ContentType.CharSet));
		return reader.ReadToEnd();
	}

	public string ContentType => "text/html; charset=utf-8";

	public Stream ContentStream => GetContentStreamAndPgpBlocks(block => Task.FromResult(HtmlLines(block)));

	public Stream GetContentStreamAndPgpBlocks(Func<string, Task<string>> replacePgpBlock)
	{
		var html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\">");
		if (!string.IsNullOrEmpty(css))
			html.Append("<style>").Append(css).Append("</style>");
		html.Append("</head><body><div class=\"plain\">");

		string[] lines = text.Replace("\r\n", "\n").Split('\n');
		var plain = new StringBuilder();
		for (int i = 0; i < lines.Length; i++)
		{
			string? end = lines[i].StartsWith("-----BEGIN PGP MESSAGE-----", StringComparison.Ordinal) ? "-----END PGP MESSAGE-----"
				: lines[i].StartsWith("-----BEGIN PGP SIGNED MESSAGE-----", StringComparison.Ordinal) ? "-----END PGP SIGNATURE-----"
				: null;
			int last = end == null ? -1 : Array.FindIndex(lines, i + 1, l => l.StartsWith(end, StringComparison.Ordinal));
			if (last < 0)
			{
				plain.Append(lines[i]).Append('\n');
				continue;
			}
			html.Append(HtmlLines(plain.ToString()));
			plain.Clear();
			html.Append(replacePgpBlock(string.Join("\n", lines, i, last - i + 1)).GetAwaiter().GetResult());
			i = last;
		}
		html.Append(HtmlLines(plain.ToString()));
		html.Append("</div></body></html>");
		return new MemoryStream(Encoding.UTF8.GetBytes(html.ToString()));
	}

	private static string HtmlLines(string text)
	{
		if (text.Length == 0)
			return string.Empty;
		var html = new StringBuilder();
		foreach (string line in text.TrimEnd('\n').Split('\n'))
			html.Append("<div class=\"plain_line\">").Append(line.Length == 0 ? "<br>" : line.HtmlEscape()).Append("</div>");
		return html.ToString();
	}
}
