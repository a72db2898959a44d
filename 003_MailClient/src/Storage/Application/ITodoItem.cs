namespace MailClient.Storage.Application;

public interface ITodoItem
{
}
