using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Collections;

namespace MailClient.Licensing.Restrictions;

/// <summary>
/// Limits how many accounts the user may have: no account may be added beyond AccountCount, and
/// accounts past the limit (in the order of the account list) are kept from going online.
/// </summary>
public class AccountCountRestriction : Restriction
{
	public AccountCountRestriction()
	{
	}

	public AccountCountRestriction(RestrictionSource source, int accountCount)
		: base(source)
	{
		AccountCount = accountCount;
	}

	public int AccountCount { get; set; }

	private AccountManager? accountManager;

	public void Register(AccountManager accountManager)
	{
		if (accountManager == null)
			return;
		this.accountManager = accountManager;
		accountManager.OnlineChanging += AccountManager_OnlineChanging;
	}

	public void Unregister(AccountManager accountManager)
	{
		if (accountManager == null)
			return;
		accountManager.OnlineChanging -= AccountManager_OnlineChanging;
		if (this.accountManager == accountManager)
			this.accountManager = null;
	}

	/// <summary>True while the accounts already there leave room for one more.</summary>
	public bool CanAddAccount(IAccountConfiguration configuration)
	{
		if (accountManager == null)
			return true;
		return CountedAccounts(accountManager).Count(a => a.Configuration != configuration) < AccountCount;
	}

	private static List<IAccount> CountedAccounts(AccountManager accountManager)
	{
		lock (accountManager.Accounts)
			return accountManager.Accounts.Where(a => a != accountManager.FallbackMailAccount).ToList();
	}

	private void AccountManager_OnlineChanging(object? sender, StateChangeEventArgs e)
	{
		if (!e.ToOnline || accountManager == null)
			return;
		List<IAccount> counted = CountedAccounts(accountManager);
		// A sub-account counts as the account that binds it.
		IAccount account = e.Account;
		if (!counted.Contains(account))
			account = counted.FirstOrDefault(a => a is IBindingAccount binding && binding.Accounts.Contains(e.Account)) ?? account;
		int index = counted.IndexOf(account);
		if (index >= AccountCount)
			e.AllowChange = false;
	}
}
