namespace MailClient.Storage.Application.Mail;

public interface IDisplayInformationSource
{
}
