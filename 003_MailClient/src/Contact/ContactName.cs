namespace MailClient.Contact;

public class ContactName
{
}
