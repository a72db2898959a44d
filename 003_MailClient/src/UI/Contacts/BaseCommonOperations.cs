using MailClient.Contact;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Contacts;

/// <summary>
/// Operations on contacts that need no user interface.
/// </summary>
public static class BaseCommonOperations
{
	/// <summary>
	/// Whether the contact is a chat (instant messaging) contact: one kept in a chat folder.
	/// </summary>
	public static bool IsIMContact(ContactItem contact)
	{
		return contact.Folder != null && (contact.Folder.Type & FolderType.Chat) != 0;
	}

	/// <summary>
	/// Whether the contact has an e-mail address (a distribution list: whether a member has one).
	/// </summary>
	public static bool HasMailAddress(ContactItem contact)
	{
		return contact.Type == ContactType.DistributionList
			? contact.Members.Any(m => !string.IsNullOrEmpty(m.Email))
			: contact.Emails.Any(e => !string.IsNullOrEmpty(e.Email.Address));
	}

	/// <summary>
	/// The details of the contact in one line: its company, its first e-mail address and its
	/// first telephone number (those it has).
	/// </summary>
	public static string GetContactDetailString(ContactItem contact)
	{
		return string.Join(", ", new[]
		{
			contact.Organization,
			contact.PrimaryEmailAddress,
			contact.Telephones.Select(t => t.Telephone).FirstOrDefault(t => !string.IsNullOrWhiteSpace(t)),
		}.Where(p => !string.IsNullOrWhiteSpace(p)));
	}

	/// <summary>
	/// One contact made of the contacts (the first has priority): the values the earlier ones
	/// lack are taken from the later ones, the addresses, telephones, postal addresses, web pages,
	/// messengers and categories of all are joined (without repeats).
	/// </summary>
	public static ContactComposer CreateMergedContact(ContactItem target, IEnumerable<ContactItem> contacts)
	{
		List<ContactItem> all = new[] { target }.Concat(contacts).Distinct().ToList();
		var merged = new ContactComposer(target.Type);
		string First(Func<ContactItem, string?> value) => all.Select(value).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? string.Empty;

		merged.Name = all.Select(c => c.Name).FirstOrDefault(n => n != null && !string.IsNullOrWhiteSpace(n.ToString()));
		merged.FileAs = First(c => c.FileAs);
		merged.Organization = First(c => c.Organization);
		merged.Department = First(c => c.Department);
		merged.Title = First(c => c.Title);
		merged.Profession = First(c => c.Profession);
		merged.Office = First(c => c.Office);
		merged.Comment = string.Join(Environment.NewLine, all.Select(c => c.Comment).Where(c => !string.IsNullOrEmpty(c)).Distinct());
		merged.Gender = all.Select(c => c.Gender).FirstOrDefault(g => g != Gender.Unspecified);
		merged.Birthday = all.Select(c => c.Birthday).FirstOrDefault(d => d != DateTime.MinValue);
		merged.Anniversary = all.Select(c => c.Anniversary).FirstOrDefault(d => d != DateTime.MinValue);
		merged.Avatar = all.Select(c => c.Avatar).FirstOrDefault(a => a != null && a.Length > 0);
		merged.Emails = all.SelectMany(c => c.Emails).GroupBy(e => e.Email.Address, StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToList();
		merged.Telephones = all.SelectMany(c => c.Telephones).GroupBy(t => t.Telephone).Select(g => g.First()).ToList();
		merged.Addresses = new ContactAddressList();
		merged.Addresses.AddRange(all.SelectMany(c => c.Addresses).Distinct());
		merged.URIs = all.SelectMany(c => c.URIs).GroupBy(u => u.Url).Select(g => g.First()).ToList();
		merged.InstantMessengers = all.SelectMany(c => c.InstantMessengers).Distinct().ToList();
		merged.Categories = all.SelectMany(c => c.CategoryNames).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
		merged.Members = all.SelectMany(c => c.Members).GroupBy(m => m.Email ?? string.Empty, StringComparer.OrdinalIgnoreCase).Select(g => g.First()).ToList();
		return merged;
	}

	/// <summary>
	/// Whether any of the changed properties of a contact is more than synchronization
	/// bookkeeping, so that an open contact window must show the change.
	/// </summary>
	public static bool IsRelevantContactChange(IReadOnlyList<string> propertyNames)
	{
		return propertyNames.Any(p => p != "uniqueId"
			&& p != "versionId"
			&& p != "syncFlags"
			&& p != "syncFolder");
	}
}
