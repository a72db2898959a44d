using System.Net;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Storage.Data;

namespace MailClient.Protocols;

/// <summary>
/// Base of the sub-accounts: they belong to a binding account, keep their items in its folders and
/// sign in with their own credentials or those of the binding account.
/// </summary>
public abstract class BindableAccount : SynchronizableAccount, IBindableAccount
{
	protected BindableAccount(IBindableAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IBindingAccount? bindingAccount, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
		BindingAccount = bindingAccount;
		if (bindingAccount is SynchronizableAccount binding)
			FolderCache = binding.FolderCache;
	}

	public IBindingAccount? BindingAccount { get; }

	public IBindableAccountConfiguration BindableConfiguration => (IBindableAccountConfiguration)Configuration;

	/// <summary>The folders the account's items go to: those of the binding account.</summary>
	protected FolderCache? Folders => (BindingAccount as IAccountWithFolder)?.FolderCache ?? FolderCache;

	/// <summary>The credentials to sign in with, or null when the server is used without signing in.</summary>
	protected NetworkCredential? GetSignInCredentials()
	{
		var credentials = BindableConfiguration.AccountCredentialsModel switch
		{
			CredentialsModelTypes.Unauthenticated => null,
			CredentialsModelTypes.Identity => BindingAccount?.Configuration.Credentials ?? Configuration.Credentials,
			_ => Configuration.Credentials,
		};
		if (credentials == null || string.IsNullOrEmpty(credentials.Username))
			return null;
		return credentials.ToNetworkCredential();
	}
}
