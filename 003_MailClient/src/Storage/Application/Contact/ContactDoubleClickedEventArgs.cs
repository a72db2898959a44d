namespace MailClient.Storage.Application.Contact;

/// <summary>
/// A contact of a list was double-clicked (opened).
/// </summary>
public class ContactDoubleClickedEventArgs : EventArgs
{
	public ContactDoubleClickedEventArgs(ContactItem contact)
	{
		Contact = contact;
	}

	public ContactItem Contact { get; }
}
