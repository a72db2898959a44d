using MailClient.Accounts;
using MailClient.Accounts.Mail;

namespace MailClient.Licensing.Restrictions;

/// <summary>
/// Keeps accounts that serve only calendars, tasks, contacts or notes (no mail and no chat) from
/// going online.
/// </summary>
public class CalendarTasksContactsRestriction : Restriction
{
	private const AccountType Restricted = AccountType.Calendar | AccountType.Contacts | AccountType.Task | AccountType.Note;

	public void Register(AccountManager accountManager)
	{
		if (accountManager != null)
			accountManager.OnlineChanging += AccountManager_OnlineChanging;
	}

	public void Unregister(AccountManager accountManager)
	{
		if (accountManager != null)
			accountManager.OnlineChanging -= AccountManager_OnlineChanging;
	}

	private void AccountManager_OnlineChanging(object? sender, StateChangeEventArgs e)
	{
		if (!e.ToOnline || e.Account is MailAccount)
			return;
		AccountType type = e.Account.AccountType;
		if ((type & (AccountType.Mail | AccountType.Chat)) == 0 && (type & Restricted) != 0)
			e.AllowChange = false;
	}
}
