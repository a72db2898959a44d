namespace MailClient.Contact.Query;

public class NonDeclinedQuery
{
}
