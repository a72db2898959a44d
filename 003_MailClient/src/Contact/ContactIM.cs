namespace MailClient.Contact;

public class ContactIM
{
}
