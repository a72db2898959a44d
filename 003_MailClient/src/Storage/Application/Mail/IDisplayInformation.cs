namespace MailClient.Storage.Application.Mail;

/// <summary>
/// The part of a mail to display: its content and content type.
/// </summary>
public interface IDisplayInformation
{
	string ContentType { get; }

	Stream ContentStream { get; }
}
