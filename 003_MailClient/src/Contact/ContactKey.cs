namespace MailClient.Contact;

public class ContactKey
{
}
