using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.UI.Controls.ControlMessageDetail;

namespace MailClient.UI.Mail;

/// <summary>
/// Shows a part as it is: text bodies (plain or HTML) as text, decoded to UTF-8 when processed,
/// any other part with its own content and type.
/// </summary>
public class GenericHandler : IDisplayHandler
{
	public IDisplayInformation GetDisplayInformation(IMimePart part, bool process)
	{
		var type = part.ContentType;
		if (process && type.Type == "text" && (type.Subtype == "plain" || type.Subtype == "html"))
			return new TextDisplayInformation(part);
		return new PartDisplayInformation(part);
	}

	private sealed class PartDisplayInformation : IDisplayInformation
	{
		private readonly IMimePart part;

		public PartDisplayInformation(IMimePart part) => this.part = part;

		public string ContentType => part.ContentType.ToString();

		public Stream ContentStream => part.ContentStream;
	}
}

/// <summary>
/// A plain or HTML body as UTF-8 text. The PGP blocks written inline in the text can be replaced
/// as the content is read.
/// </summary>
public class TextDisplayInformation : IHtmlOrPlaintextDisplayInformation, IInlinePgpDisplayInformation
{
	private const string PgpBegin = "-----BEGIN PGP MESSAGE-----";
	private const string PgpEnd = "-----END PGP MESSAGE-----";

	private readonly IMimePart part;

	public TextDisplayInformation(IMimePart part) => this.part = part;

	public bool IsPlain => part.ContentType.Subtype == "plain";

	public string ContentType => (IsPlain ? "text/plain" : "text/html") + "; charset=utf-8";

	public Stream ContentStream => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(ReadText()), false);

	public Stream GetContentStreamAndPgpBlocks(Func<string, Task<string>> replacePgpBlock)
	{
		string text = ReadText();
		var result = new System.Text.StringBuilder(text.Length);
		int position = 0;
		while (true)
		{
			int begin = text.IndexOf(PgpBegin, position, StringComparison.Ordinal);
			int end = begin < 0 ? -1 : text.IndexOf(PgpEnd, begin, StringComparison.Ordinal);
			if (end < 0)
				break;
			end += PgpEnd.Length;
			result.Append(text, position, begin - position);
			result.Append(replacePgpBlock(text.Substring(begin, end - begin)).GetAwaiter().GetResult());
			position = end;
		}
		result.Append(text, position, text.Length - position);
		return new MemoryStream(System.Text.Encoding.UTF8.GetBytes(result.ToString()), false);
	}

	private string ReadText()
	{
		using Stream content = part.ContentStream;
		using var reader = new StreamReader(content, CharsetEncoding.GetEncoding(part.ContentType.CharSet), true);
		return reader.ReadToEnd();
	}
}
