using MailClient.Mail;
using MailClient.Storage.Application.Contact;

namespace MailClient.Storage.Query.TextConversion;

/// <summary>
/// An address to send to, with the contact it belongs to (if any).
/// </summary>
public class ContactWithAddress
{
	public ContactWithAddress(ContactItem? contact, MailAddress address)
	{
		Contact = contact;
		Address = address;
	}

	public ContactItem? Contact { get; }

	public MailAddress Address { get; }
}
