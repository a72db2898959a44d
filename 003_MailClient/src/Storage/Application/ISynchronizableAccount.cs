namespace MailClient.Storage.Application;

public interface ISynchronizableAccount
{
}
