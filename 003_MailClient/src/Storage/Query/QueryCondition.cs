namespace MailClient.Storage.Query;

public class QueryCondition
{
}
