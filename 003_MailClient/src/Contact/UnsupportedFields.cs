namespace MailClient.Contact;

public class UnsupportedFields
{
}
