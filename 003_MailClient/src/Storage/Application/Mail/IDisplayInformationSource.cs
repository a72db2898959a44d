namespace MailClient.Storage.Application.Mail;

/// <summary>
/// Something that can tell which part of a mail to display.
/// </summary>
public interface IDisplayInformationSource
{
	bool TryGetDisplayInformation(out IDisplayInformation? information);
}
