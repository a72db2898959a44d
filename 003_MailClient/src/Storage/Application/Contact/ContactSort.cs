namespace MailClient.Storage.Application.Contact;

public static class ContactSort
{
}
