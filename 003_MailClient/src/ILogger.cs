namespace MailClient;

public interface ILogger<T>
{
}
