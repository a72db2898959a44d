using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace MailClient.UI;

/// <summary>
/// Reads HTML from a text reader or a stream and gives it back (as UTF-8) without what could run or
/// load code: script, style, frame, object, embed, applet and form elements, event handler
/// attributes (onclick=...) and javascript:/vbscript: links. The text and the remaining markup stay.
/// </summary>
public class HtmlFilterStream : Stream
{
	private static readonly Regex ActiveElements = new Regex(
		@"<\s*(script|style|iframe|frame|frameset|object|embed|applet|form|noscript)\b[^>]*>.*?<\s*/\s*\1\s*>",
		RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);

	private static readonly Regex LoneActiveTags = new Regex(
		@"<\s*/?\s*(script|style|iframe|frame|frameset|object|embed|applet|form|noscript|meta|link|base)\b[^>]*>",
		RegexOptions.IgnoreCase | RegexOptions.Compiled);

	private static readonly Regex EventAttributes = new Regex(
		@"\s+on[a-z]+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)",
		RegexOptions.IgnoreCase | RegexOptions.Compiled);

	private static readonly Regex ScriptUrls = new Regex(
		@"(href|src|action|background|lowsrc|dynsrc)\s*=\s*([""']?)\s*(javascript|vbscript|livescript)\s*:[^""'\s>]*\2",
		RegexOptions.IgnoreCase | RegexOptions.Compiled);

	private readonly TextReader reader;
	private MemoryStream? filtered;

	/// <summary>Filters the HTML the reader gives.</summary>
	public HtmlFilterStream(TextReader reader)
	{
		this.reader = reader ?? throw new ArgumentNullException(nameof(reader));
	}

	/// <summary>Filters the HTML of the stream (its encoding is detected from a byte order mark, else UTF-8); the stream is closed with this one.</summary>
	public HtmlFilterStream(Stream stream)
		: this(new StreamReader(stream ?? throw new ArgumentNullException(nameof(stream)), Encoding.UTF8, true))
	{
	}

	/// <summary>The HTML without its active content.</summary>
	public static string Filter(string html)
	{
		if (string.IsNullOrEmpty(html))
			return html ?? string.Empty;
		html = ActiveElements.Replace(html, string.Empty);
		html = LoneActiveTags.Replace(html, string.Empty);
		html = EventAttributes.Replace(html, string.Empty);
		html = ScriptUrls.Replace(html, "$1=\"#\"");
		return html;
	}

	private MemoryStream Filtered
	{
		get
		{
			if (filtered == null)
			{
				string html = reader.ReadToEnd();
				filtered = new MemoryStream(new UTF8Encoding(false).GetBytes(Filter(html)), false);
			}
			return filtered;
		}
	}

	public override bool CanRead => true;

	public override bool CanSeek => false;

	public override bool CanWrite => false;

	public override long Length => Filtered.Length;

	public override long Position
	{
		get => Filtered.Position;
		set => throw new NotSupportedException();
	}

	public override int Read(byte[] buffer, int offset, int count) => Filtered.Read(buffer, offset, count);

	public override void Flush()
	{
	}

	public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

	public override void SetLength(long value) => throw new NotSupportedException();

	public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			reader.Dispose();
			filtered?.Dispose();
		}
		base.Dispose(disposing);
	}
}
