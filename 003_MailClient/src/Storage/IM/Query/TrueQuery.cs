namespace MailClient.Storage.IM.Query;

public class TrueQuery
{
}
