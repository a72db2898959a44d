using MailClient.Collections;

namespace MailClient.Accounts;

/// <summary>
/// A list of accounts that also tells when any of them is about to go, or went, online or offline.
/// </summary>
public class AccountCollection : BindableList<IAccount>
{
	public AccountCollection()
	{
	}

	public AccountCollection(IEnumerable<IAccount> accounts)
	{
		AddRange(accounts);
	}

	/// <summary>An account of the list is about to change its online state; handlers may refuse it.</summary>
	public event EventHandler<StateChangeEventArgs>? OnlineChanging;

	/// <summary>An account of the list changed its online state.</summary>
	public event EventHandler<StateChangeEventArgs>? OnlineChanged;

	protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs<IAccount> e)
	{
		if (e.OldItems != null)
		{
			foreach (var account in e.OldItems)
			{
				account.OnlineChanging -= Account_OnlineChanging;
				account.OnlineChanged -= Account_OnlineChanged;
			}
		}
		if (e.NewItems != null)
		{
			foreach (var account in e.NewItems)
			{
				account.OnlineChanging += Account_OnlineChanging;
				account.OnlineChanged += Account_OnlineChanged;
			}
		}
		base.OnCollectionChanged(e);
	}

	private void Account_OnlineChanging(object? sender, StateChangeEventArgs e)
	{
		OnlineChanging?.Invoke(this, e);
	}

	private void Account_OnlineChanged(object? sender, OnlineStatusEventArgs e)
	{
		if (sender is IAccount account)
			OnlineChanged?.Invoke(this, new StateChangeEventArgs(account, e.Online));
	}
}
