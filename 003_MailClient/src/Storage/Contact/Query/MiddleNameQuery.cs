namespace MailClient.Storage.Contact.Query;

public class MiddleNameQuery
{
}
