namespace MailClient.Storage.Query;

public class SortField
{
}
