namespace MailClient.Storage.Query;

public class ItemFlagsQuery
{
}
