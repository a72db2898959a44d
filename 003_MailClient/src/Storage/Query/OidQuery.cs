namespace MailClient.Storage.Query;

public class OidQuery
{
}
