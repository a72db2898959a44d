/*
 * Keeps the cloud storage configurations in a JSON-backed collection, along with a cache of
 * providers keyed by configuration UID. GetCloudStorageProviders creates missing providers on
 * demand, and the lookup methods and DefaultProvider all go through it. Removing a configuration
 * from the collection disposes its cached provider and drops it, and Dispose does the same for
 * every provider. The sync object guards the cache across these paths. FindDefaultConfigurations
 * probes the user's home folder for local sync folders, and FindAndStoreDefaultConfigurations adds
 * the ones not already stored.
 */
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Protocols.CloudStorage.GoogleDrive;
using MailClient.Protocols.CloudStorage.NextCloud;
using MailClient.Protocols.CloudStorage.OneDrive;
using MailClient.Protocols.CloudStorage.OwnCloud;

namespace MailClient.Protocols.CloudStorage.CloudStorageManager;

/// <summary>
/// Keeps the cloud storage configurations (in the store of the account configurations, table
/// CloudStorageProviders), the default one (in the settings) and a provider for each.
/// </summary>
public class CloudStorageManager : ICloudStorageManager, IDisposable
{
	/// <summary>The settings key of the switch that logs the cloud storages' traffic.</summary>
	public const string LogCloudStorageSettingsKey = "LogCloudStorage";

	private const string TableName = "CloudStorageProviders";
	private const string DefaultConfigurationSettingsKey = "DefaultCloudStorageConfigurationUID";

	private readonly AccountManager accountManager;
	private readonly MailClient.Settings.Settings settings;
	private readonly object sync = new object();
	/// <summary>
	/// Keyed by ConfigurationUID with ordinal comparison; it holds at most one provider per
	/// configuration.
	/// </summary>
	private readonly Dictionary<string, ICloudStorageProvider> providers = new Dictionary<string, ICloudStorageProvider>(StringComparer.Ordinal);

	public CloudStorageManager(AccountManager accountManager, MailClient.Settings.Settings settings)
	{
		this.accountManager = accountManager;
		this.settings = settings;
		CloudStorageProvidersConfigurations = new JsonConfigurationCollection<ICloudStorageAccountConfiguration>(accountManager.ConfigurationDataStore, accountManager.MasterPasswordManager, TableName, null);
		// Lets a removed configuration release its cached provider.
		CloudStorageProvidersConfigurations.CollectionChanged += Configurations_CollectionChanged;
	}

	public JsonConfigurationCollection<ICloudStorageAccountConfiguration> CloudStorageProvidersConfigurations { get; }

	public ICloudStorageAccountConfiguration? DefaultConfiguration
	{
		get
		{
			string uid = settings.GetDynamicKeyStringValue(DefaultConfigurationSettingsKey, string.Empty);
			var configurations = CloudStorageProvidersConfigurations.ToList();
			// An unknown or missing UID falls back to the only configuration when there is exactly
			// one. With no match and two configurations the result is null.
			return configurations.FirstOrDefault(c => c.ConfigurationUID == uid) ?? (configurations.Count == 1 ? configurations[0] : null);
		}
		// Clearing the default stores an empty string, which matches no configuration UID.
		set => settings.SetDynamicKeyStringValue(DefaultConfigurationSettingsKey, value?.ConfigurationUID ?? string.Empty);
	}

	public ICloudStorageProvider? DefaultProvider
	{
		get
		{
			var configuration = DefaultConfiguration;
			return configuration == null ? null : GetCloudStorageProviderForConfigurationUid(configuration.ConfigurationUID);
		}
	}

	public IEnumerable<ICloudStorageAccountConfiguration> FindDefaultConfigurations()
	{
		string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
		var found = new List<ICloudStorageAccountConfiguration>();
		void Add(ICloudStorageAccountConfiguration configuration, string path)
		{
			// Each found configuration gets a new UID, so two calls give different UIDs for the
			// same folder.
			configuration.ConfigurationUID = Guid.NewGuid().ToString();
			configuration.ProviderRootPath = path;
			found.Add(configuration);
		}
		// Looks for the home-folder "Google Drive" folder, or for "My Drive" inside each
		// Library/CloudStorage/GoogleDrive-* folder.
		foreach (string path in Candidates(home, "Google Drive", "GoogleDrive-", "My Drive"))
			Add(new GoogleDriveAccountConfiguration(), path);
		// With no inner folder, each Library/CloudStorage/OneDrive-* folder is itself a candidate.
		foreach (string path in Candidates(home, "OneDrive", "OneDrive-", null))
			Add(new OneDriveAccountConfiguration(), path);
		string nextcloud = Path.Combine(home, "Nextcloud");
		if (Directory.Exists(nextcloud))
			Add(new NextCloudAccountConfiguration { ServerHost = ReadSyncClientServer(home, "Nextcloud", "nextcloud.cfg") }, nextcloud);
		string owncloud = Path.Combine(home, "ownCloud");
		if (Directory.Exists(owncloud))
			Add(new OwnCloudAccountConfiguration { ServerHost = ReadSyncClientServer(home, "ownCloud", "owncloud.cfg") }, owncloud);
		return found;
	}

	/// <summary>The synchronized folders of a service: in the home folder, or (macOS) below Library/CloudStorage.</summary>
	private static IEnumerable<string> Candidates(string home, string homeFolder, string cloudStoragePrefix, string? inner)
	{
		string direct = Path.Combine(home, homeFolder);
		if (Directory.Exists(direct))
			yield return direct;
		string cloudStorage = Path.Combine(home, "Library", "CloudStorage");
		// Without a Library/CloudStorage folder, only the home-folder candidate can be returned.
		if (!Directory.Exists(cloudStorage))
			yield break;
		foreach (string folder in Directory.GetDirectories(cloudStorage, cloudStoragePrefix + "*"))
		{
			string path = inner == null ? folder : Path.Combine(folder, inner);
			if (Directory.Exists(path))
				yield return path;
		}
	}

	/// <summary>The server that the desktop sync client of ownCloud or Nextcloud is set up for ("0\url=" in its configuration file).</summary>
	private static string ReadSyncClientServer(string home, string clientName, string fileName)
	{
		foreach (string file in new[] { Path.Combine(home, ".config", clientName, fileName), Path.Combine(home, "Library", "Preferences", clientName, fileName) })
		{
			if (!File.Exists(file))
				continue;
			foreach (string line in File.ReadAllLines(file))
			{
				int index = line.IndexOf("\\url=", StringComparison.Ordinal);
				if (index >= 0)
					return line.Substring(index + 5).Trim();
			}
		}
		return string.Empty;
	}

	public void FindAndStoreDefaultConfigurations()
	{
		var existing = CloudStorageProvidersConfigurations.ToList();
		foreach (var configuration in FindDefaultConfigurations())
		{
			// Compared with Equals rather than by UID, because found configurations carry fresh
			// UIDs; a folder already stored is not added again.
			if (!existing.Contains(configuration))
				CloudStorageProvidersConfigurations.Add(configuration);
		}
	}

	public IEnumerable<ICloudStorageProvider> GetCloudStorageProviders()
	{
		lock (sync)
		{
			foreach (var configuration in CloudStorageProvidersConfigurations.ToList())
			{
				// A provider is created only once per UID. If CreateAccount returns something that
				// is not a provider, nothing is cached and the next call tries again.
				if (!providers.ContainsKey(configuration.ConfigurationUID) && configuration.CreateAccount(accountManager.LocalDataStore, accountManager.ConfigurationDataStore, null, accountManager.InteractionController) is ICloudStorageProvider provider)
					providers[configuration.ConfigurationUID] = provider;
			}
			// Returns a copy, so callers can enumerate it outside the lock.
			return providers.Values.ToList();
		}
	}

	public ICloudStorageProvider? GetCloudStorageProviderForConfigurationUid(string configurationUid)
	{
		// Each lookup goes through GetCloudStorageProviders, so it can create missing providers.
		return GetCloudStorageProviders().FirstOrDefault(p => p.Configuration.ConfigurationUID == configurationUid);
	}

	public ICloudStorageProvider? GetCloudStorageProviderForFilePath(string filePath)
	{
		// Returns the first provider that claims the path, in the cache's own enumeration order.
		return GetCloudStorageProviders().FirstOrDefault(p => p.IsFileInCloudStorage(filePath));
	}

	private void Configurations_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs<ICloudStorageAccountConfiguration> e)
	{
		// Changes with no OldItems (additions) need nothing here; their providers are created on
		// the next GetCloudStorageProviders.
		if (e.OldItems == null)
			return;
		lock (sync)
		{
			foreach (var configuration in e.OldItems)
			{
				if (providers.TryGetValue(configuration.ConfigurationUID, out var provider))
				{
					// Removed from the cache before disposal, so later lookups cannot return the
					// disposed provider.
					providers.Remove(configuration.ConfigurationUID);
					(provider as IDisposable)?.Dispose();
				}
			}
		}
	}

	public void Dispose()
	{
		// Unsubscribes first, so the change handler no longer runs during teardown.
		CloudStorageProvidersConfigurations.CollectionChanged -= Configurations_CollectionChanged;
		lock (sync)
		{
			foreach (var provider in providers.Values)
				(provider as IDisposable)?.Dispose();
			// Empties the cache after disposing every provider in it.
			providers.Clear();
		}
	}
}
