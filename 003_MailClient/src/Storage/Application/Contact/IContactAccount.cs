namespace MailClient.Storage.Application.Contact;

public interface IContactAccount
{
}
