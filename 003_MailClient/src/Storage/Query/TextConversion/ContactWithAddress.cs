namespace MailClient.Storage.Query.TextConversion;

public class ContactWithAddress
{
}
