using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.ThemeEditor.UI.Controls;

/// <summary>
/// The sample contacts of the theme editor's previews, kept in a contact folder of the editor's
/// own temporary database. The first contact is the user himself, the others are the people he
/// talks to; each one has a chat id, as the chat preview mentions them by it.
/// </summary>
public static class ContactsProvider
{
	private const string FolderName = "Contacts";

	/// <summary>
	/// Fills the sample contact folder once (the editor's database starts empty).
	/// </summary>
	public static void SetUpContacts()
	{
		Folder folder = GetContactFolder();
		if (folder.ContactItems.HasAny())
			return;
		folder.ContactItems.Add(CreateContact("John", "Doe", "john.doe@example.com", "Sales manager", "100001"));
		folder.ContactItems.Add(CreateContact("Janice", "Wheeler", "janice.wheeler@example.com", "Accountant", "100002"));
		folder.ContactItems.Add(CreateContact("Jim", "Faulkner", "jim.faulkner@example.com", "Developer", "100003"));
	}

	/// <summary>
	/// The folder of the sample contacts, in the local account.
	/// </summary>
	public static Folder GetContactFolder()
	{
		return MailClient.Program.AccountManager.FallbackMailAccount.FolderCache.GetOrCreateFolder(FolderName, FolderType.Contact, SpecialFolderType.Contacts);
	}

	private static ContactItem CreateContact(string firstName, string lastName, string email, string jobTitle, string uin)
	{
		string displayName = firstName + " " + lastName;
		var composer = new ContactComposer(ContactType.Normal)
		{
			Name = new ContactName(null, firstName, null, lastName, null, displayName, null, null, null),
			FirstName = firstName,
			LastName = lastName,
			FileAs = displayName,
			JobTitle = jobTitle,
			Organization = "Example Inc.",
		};
		composer.Emails.Add(new ContactEmail(new MailAddress(displayName, email)));
		composer.InstantMessengers.Add(new ContactIM(displayName, IMType.ICQ, uin, "icq:" + uin, uin, string.Empty, string.Empty, string.Empty,
			null, null, 0, IMContactType.Contact, ChatNotificationsType.Default));
		return new ContactItem(composer);
	}
}
