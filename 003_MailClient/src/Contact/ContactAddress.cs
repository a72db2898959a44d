namespace MailClient.Contact;

public class ContactAddress
{
}
