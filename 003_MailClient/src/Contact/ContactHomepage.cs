namespace MailClient.Contact;

public class ContactHomepage
{
}
