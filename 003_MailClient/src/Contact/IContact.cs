namespace MailClient.Contact;

public interface IContact
{
}
