using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient;

/// <summary>Suggests e-mail addresses as the user types: from the accounts' contacts, the default contact folder first.</summary>
public class EmailSuggestionProvider
{
	private readonly AccountManager accountManager;
	private readonly Func<Folder?> getDefaultContactFolder;
	private readonly MailClient.Settings.Settings settings;

	public EmailSuggestionProvider(AccountManager accountManager, Func<Folder?> getDefaultContactFolder, MailClient.Settings.Settings settings)
	{
		this.accountManager = accountManager;
		this.getDefaultContactFolder = getDefaultContactFolder;
		this.settings = settings;
	}
}
