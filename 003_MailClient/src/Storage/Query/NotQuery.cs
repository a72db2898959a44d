namespace MailClient.Storage.Query;

public class NotQuery
{
}
