namespace MailClient;

public interface IImageHandler
{
}
