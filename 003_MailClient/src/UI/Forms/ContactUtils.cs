using MailClient.Accounts;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// Helpers of the forms for keeping contacts.
/// </summary>
public static class ContactUtils
{
	/// <summary>
	/// The name of the contact folder of the local account that keeps the people written to who
	/// are not among the contacts, so the address fields can suggest them later.
	/// </summary>
	public const string RecipientsHistoryFolderName = "Recipient history";

	/// <summary>
	/// Remembers the recipients of a sent message: each address not yet known as a contact of any
	/// account is added, with the name it was written with, to the recipient history folder of
	/// the default local account (made when missing). Addresses are compared without regard to
	/// case; an address given several times is added once.
	/// </summary>
	public static void UpdateRecipientsHistory(IEnumerable<MailAddress> addresses, AccountManager accountManager)
	{
		if (addresses == null || accountManager == null)
			return;

		var newAddresses = new List<MailAddress>();
		var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		foreach (MailAddress address in addresses)
		{
			if (address == null || string.IsNullOrWhiteSpace(address.Address) || !seen.Add(address.Address))
				continue;
			if (accountManager.FindContactByEmail(address.Address).Any())
				continue;
			newAddresses.Add(address);
		}
		if (newAddresses.Count == 0)
			return;

		Folder folder = GetRecipientsHistoryFolder(accountManager);
		if (folder == null)
			return;

		foreach (MailAddress address in newAddresses)
		{
			var contact = new ContactComposer(ContactType.Internet);
			contact.Emails.Add(new ContactEmail(address));
			if (!string.IsNullOrWhiteSpace(address.Name))
			{
				if (ContactName.TryParse(address.Name, out ContactName name))
					contact.Name = name;
				contact.FileAs = address.Name.Trim();
			}
			else
			{
				contact.FileAs = address.Address;
			}
			folder.ContactItems.Add(new ContactItem(contact));
		}
	}

	/// <summary>The recipient history folder of the default local account, made when missing; null without a local account.</summary>
	public static Folder GetRecipientsHistoryFolder(AccountManager accountManager)
	{
		var account = accountManager?.DefaultLocalAccount;
		return account?.FolderCache?.GetOrCreateFolder(RecipientsHistoryFolderName, FolderType.Contact);
	}
}
