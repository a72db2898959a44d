using MailClient.Mail;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Mail.Composing;

/// <summary>
/// One recipient of a mass mail: the address the personal copy goes to and the contact whose
/// data fills the variables of the message (null for an address without a contact).
/// </summary>
public class MassMailRecipient
{
	public MassMailRecipient(ContactItem contact, MailAddress mailAddress)
	{
		Contact = contact;
		MailAddress = mailAddress;
	}

	public ContactItem Contact { get; }

	/// <summary>The address of the copy, or null when the entry had no valid address.</summary>
	public MailAddress MailAddress { get; }

	public override string ToString() => MailAddress?.ToDisplayString() ?? Contact?.Caption ?? string.Empty;
}
