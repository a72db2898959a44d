namespace MailClient;

public interface IDisplayHandler
{
}
