using System.Linq;
using MailClient.Accounts;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI;

/// <summary>
/// The members of a chat channel changed: who joined and who left, in which channel of which
/// account.
/// </summary>
public class IMChannelMembersChangedEventArgs : EventArgs
{
	public IMChannelMembersChangedEventArgs(IIMAccount account, ContactItem channel, IEnumerable<ContactItem> addedMembers, IEnumerable<ContactItem> removedMembers)
	{
		Account = account;
		Channel = channel;
		AddedMembers = (addedMembers ?? Enumerable.Empty<ContactItem>()).ToList();
		RemovedMembers = (removedMembers ?? Enumerable.Empty<ContactItem>()).ToList();
	}

	public IIMAccount Account { get; }

	/// <summary>The channel (as a contact).</summary>
	public ContactItem Channel { get; }

	public IReadOnlyList<ContactItem> AddedMembers { get; }

	public IReadOnlyList<ContactItem> RemovedMembers { get; }
}
