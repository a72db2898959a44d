namespace MailClient.Storage.Query;

public class GetMailsQuery
{
}
