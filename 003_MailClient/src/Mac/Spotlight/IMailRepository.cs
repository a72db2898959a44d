namespace MailClient.Mac.Spotlight;

public interface IMailRepository
{
}
