namespace MailClient.Storage.Application.Contact;

public class ContactItem
{
}
