namespace MailClient.Storage.Application;

public interface IViewProvider
{
}
