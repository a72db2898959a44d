namespace MailClient.Storage.Application;

public class ItemType
{
}
