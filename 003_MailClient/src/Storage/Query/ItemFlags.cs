namespace MailClient.Storage.Query;

public class ItemFlags
{
}
