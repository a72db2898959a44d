namespace MailClient.Storage.Application;

public interface ICategorizableItem
{
}
