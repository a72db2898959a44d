using MailClient.Accounts;
using MailClient.Storage.Application;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CalDav;

/// <summary>A CalDAV/CardDAV account; the accounts of calendars delegated to the user are its sub-accounts.</summary>
public class CalDavAccount : ServiceAccount
{
	public CalDavAccount(CalDavAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, bindingAccount, interactionController, FolderType.Calendar | FolderType.Task | FolderType.Contact)
	{
	}

	public CalDavAccountConfiguration CalDavConfiguration => (CalDavAccountConfiguration)Configuration;

	/// <summary>The accounts of the calendars that other users delegated to this one.</summary>
	public AccountCollection Accounts { get; } = new AccountCollection();

	protected override Uri? ServiceUri => ToUri(CalDavConfiguration.Host);

	public override void Dispose()
	{
		base.Dispose();
		foreach (var account in Accounts.ToList())
			account.Dispose();
	}
}
