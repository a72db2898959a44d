using MailClient.Collections;
using MailClient.Protocols;
using MailClient.Storage.Data;

namespace MailClient.Accounts;

/// <summary>
/// An account made of sub-accounts, one for each sub-configuration: going online or offline and
/// synchronizing reach all of them, and sub-accounts come and go with their configurations.
/// </summary>
public abstract class BindingAccount : SynchronizableAccount, IBindingAccount
{
	protected BindingAccount(BindingAccountConfiguration configuration, DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
		: base(configuration, localDataStore, roamingDataStore, interactionController)
	{
		foreach (var subConfiguration in configuration.AccountConfigurations)
			AddSubAccount(subConfiguration);
		configuration.AccountConfigurations.CollectionChanged += AccountConfigurations_CollectionChanged;
	}

	public AccountCollection Accounts { get; } = new AccountCollection();

	public BindingAccountConfiguration BindingConfiguration => (BindingAccountConfiguration)Configuration;

	protected override void Connect()
	{
		foreach (var account in Accounts.ToList())
		{
			if (account.Configuration.Enabled)
				account.GoOnline();
		}
	}

	protected override void Disconnect()
	{
		foreach (var account in Accounts.ToList())
			account.GoOffline(OfflineReason.OfflineAccount);
	}

	protected override void SendPending(WorkerStatus status, bool automatic)
	{
		foreach (var account in Accounts.OfType<SynchronizableAccount>().ToList())
			account.SynchronizeNow(true, false, automatic);
	}

	protected override void ReceiveNew(WorkerStatus status, bool automatic)
	{
		foreach (var account in Accounts.OfType<SynchronizableAccount>().ToList())
			account.SynchronizeNow(false, true, automatic);
	}

	private void AddSubAccount(IAccountConfiguration subConfiguration)
	{
		var account = subConfiguration.CreateAccount(LocalDataStore, RoamingDataStore, this, InteractionController);
		Accounts.Add(account);
		if (IsOnline && subConfiguration.Enabled)
			account.GoOnline();
	}

	private void AccountConfigurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IAccountConfiguration> e)
	{
		if (e.OldItems != null)
		{
			foreach (var old in e.OldItems)
			{
				var account = Accounts.FirstOrDefault(a => a.Configuration == old);
				if (account != null)
				{
					Accounts.Remove(account);
					account.Dispose();
				}
			}
		}
		if (e.NewItems != null)
		{
			foreach (var added in e.NewItems)
				AddSubAccount(added);
		}
	}

	public override void Dispose()
	{
		BindingConfiguration.AccountConfigurations.CollectionChanged -= AccountConfigurations_CollectionChanged;
		base.Dispose();
		foreach (var account in Accounts.ToList())
			account.Dispose();
	}
}
