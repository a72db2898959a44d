namespace MailClient.Storage.IM.Query;

public class ThreadQuery
{
}
