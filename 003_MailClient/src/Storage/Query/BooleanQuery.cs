namespace MailClient.Storage.Query;

public class BooleanQuery
{
}
