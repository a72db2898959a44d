namespace MailClient;

public interface IAccountConfiguration
{
}
