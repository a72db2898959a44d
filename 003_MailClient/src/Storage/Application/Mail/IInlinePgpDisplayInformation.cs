namespace MailClient.Storage.Application.Mail;

public interface IInlinePgpDisplayInformation
{
}
