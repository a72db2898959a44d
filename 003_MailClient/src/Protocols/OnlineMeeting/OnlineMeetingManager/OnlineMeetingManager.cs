/*
 * Loads the configurations of the online meeting services from the account manager's configuration
 * store and turns each into a provider lazily, caching the providers by configuration UID under a
 * single lock. GetOnlineMeetingProviders creates any missing ones on each call, and the lookup by
 * UID goes through it too. When configurations leave the collection, their cached providers are
 * dropped and disposed, and Dispose unhooks the event and disposes all that remain.
 */
using MailClient.Accounts;
using MailClient.Accounts.OnlineMeeting;
using MailClient.Collections;

namespace MailClient.Protocols.OnlineMeeting.OnlineMeetingManager;

/// <summary>
/// Keeps the configurations of the online meeting services (in the store of the account
/// configurations, table OnlineMeetingProviders) and the providers made from them; a provider goes
/// when its configuration is removed.
/// </summary>
public class OnlineMeetingManager : IOnlineMeetingManager, IDisposable
{
	/// <summary>The settings key of the switch that logs the online meeting services' traffic.</summary>
	public const string LogOnlineMeetingsSettingsKey = "LogOnlineMeetings";

	private const string TableName = "OnlineMeetingProviders";

	private readonly AccountManager accountManager;
	private readonly object sync = new object();
	private readonly Dictionary<string, IOnlineMeetingProvider> providers = new Dictionary<string, IOnlineMeetingProvider>(StringComparer.Ordinal);

	public OnlineMeetingManager(AccountManager accountManager)
	{
		this.accountManager = accountManager;
		OnlineMeetingProvidersConfigurations = new JsonConfigurationCollection<IOnlineMeetingAccountConfiguration>(accountManager.ConfigurationDataStore, accountManager.MasterPasswordManager, TableName, accountManager.ConfigurationSerializerContext);
		OnlineMeetingProvidersConfigurations.CollectionChanged += Configurations_CollectionChanged;
	}

	public JsonConfigurationCollection<IOnlineMeetingAccountConfiguration> OnlineMeetingProvidersConfigurations { get; }

	public IEnumerable<IOnlineMeetingProvider> GetOnlineMeetingProviders()
	{
		lock (sync)
		{
			// ToList takes a snapshot of the configurations; one whose account is not a provider
			// is never cached, so it is created and disposed again on every call.
			foreach (var configuration in OnlineMeetingProvidersConfigurations.ToList())
			{
				if (!providers.ContainsKey(configuration.ConfigurationUID) && CreateProvider(configuration) is { } provider)
					providers[configuration.ConfigurationUID] = provider;
			}
			// A copy is returned so callers can enumerate it outside the lock.
			return providers.Values.ToList();
		}
	}

	public IOnlineMeetingProvider? GetOnlineMeetingProviderForConfigurationUid(string configurationUid)
	{
		return GetOnlineMeetingProviders().FirstOrDefault(p => p.Configuration.ConfigurationUID == configurationUid);
	}

	private IOnlineMeetingProvider? CreateProvider(IOnlineMeetingAccountConfiguration configuration)
	{
		// No binding account is passed, and the configuration store also serves as the roaming
		// store.
		var account = configuration.CreateAccount(accountManager.LocalDataStore, accountManager.ConfigurationDataStore, null, accountManager.InteractionController);
		if (account is IOnlineMeetingProvider provider)
			return provider;
		account.Dispose();
		return null;
	}

	private void Configurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<IOnlineMeetingAccountConfiguration> e)
	{
		// Only configurations that left the collection matter here; new ones are picked up by the
		// next GetOnlineMeetingProviders call.
		if (e.OldItems == null)
			return;
		lock (sync)
		{
			foreach (var configuration in e.OldItems)
			{
				if (providers.TryGetValue(configuration.ConfigurationUID, out var provider))
				{
					providers.Remove(configuration.ConfigurationUID);
					(provider as IDisposable)?.Dispose();
				}
			}
		}
	}

	public void Dispose()
	{
		OnlineMeetingProvidersConfigurations.CollectionChanged -= Configurations_CollectionChanged;
		lock (sync)
		{
			foreach (var provider in providers.Values)
				(provider as IDisposable)?.Dispose();
			providers.Clear();
		}
	}
}
