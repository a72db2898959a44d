using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Mail;

/// <summary>Content to display with its content type; the stream is made anew on every read.</summary>
public class DisplayInformation : IDisplayInformation
{
	private readonly Func<Stream> openStream;

	public DisplayInformation(string contentType, Func<Stream> openStream)
	{
		ContentType = contentType;
		this.openStream = openStream;
	}

	public string ContentType { get; }

	public Stream ContentStream => openStream();
}
