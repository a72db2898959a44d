namespace MailClient.Storage.Application.Contact;

public class ContactDoubleClickedEventArgs : EventArgs
{
}
