using MailClient.Accounts;
using MailClient.Contact;
using MailClient.Storage.Application.Contact;

namespace MailClient.IM;

/// <summary>A chat contact's presence changed.</summary>
public class IMContactAndStatusEventArgs : EventArgs
{
	public IMContactAndStatusEventArgs(IIMAccount account, ContactItem contact, ExtendedOnlineStatus status, ContactIM? contactIM = null)
	{
		Account = account;
		Contact = contact;
		Status = status;
		ContactIM = contactIM;
	}

	public IIMAccount Account { get; }

	public ContactItem Contact { get; }

	/// <summary>The identity whose presence changed; null when not known.</summary>
	public ContactIM? ContactIM { get; }

	public ExtendedOnlineStatus Status { get; }
}
