namespace MailClient.Storage.Application.Mail;

public interface IDisplayInformation
{
}
