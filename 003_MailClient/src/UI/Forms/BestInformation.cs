using System.IO;
using System.Text;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// The body of a message as it is shown: the representation chosen (HTML or plain text), made
/// into a page (or kept as text) in UTF-8. The content is made once and every read of
/// <see cref="ContentStream"/> gives a new stream over it.
/// </summary>
public class BestInformation : IDisplayInformation
{
	private readonly byte[] content;

	public BestInformation(string contentType, string text, IMimePart mainPart, string mainMimePartView, string bodyText)
	{
		ContentType = contentType ?? "text/plain; charset=utf-8";
		content = Encoding.UTF8.GetBytes(text ?? string.Empty);
		MainPart = mainPart;
		MainMimePartView = mainMimePartView;
		BodyText = bodyText;
	}

	/// <summary>The type of <see cref="ContentStream"/>, with its charset ("text/html; charset=utf-8").</summary>
	public string ContentType { get; }

	/// <summary>A new stream over the content.</summary>
	public Stream ContentStream => new MemoryStream(content, false);

	/// <summary>The content as text.</summary>
	public string Content => Encoding.UTF8.GetString(content);

	/// <summary>The part of the message the body came from, or null for an empty message.</summary>
	public IMimePart MainPart { get; }

	/// <summary>Where that part is within the message (its path, as the stored body is addressed), or null.</summary>
	public string MainMimePartView { get; }

	/// <summary>The body as the part holds it (HTML markup or plain text), before it was made into a page.</summary>
	public string BodyText { get; }

	/// <summary>True when the body is plain text.</summary>
	public bool IsPlainText => MainPart != null && string.Equals(MainPart.ContentType.MediaType, "text/plain", StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// The body in its own format (HTML or plain text), or null when the part's content is not
	/// available (not downloaded).
	/// </summary>
	public string GetBestBodyInTextFormat() => BodyText;

	public override string ToString() => ContentType;
}
