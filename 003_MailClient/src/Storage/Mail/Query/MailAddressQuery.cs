namespace MailClient.Storage.Mail.Query;

public class MailAddressQuery
{
}
