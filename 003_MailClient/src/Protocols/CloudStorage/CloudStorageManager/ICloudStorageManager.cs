namespace MailClient.Protocols.CloudStorage.CloudStorageManager;

/// <summary>The cloud storages the user set up, the default one, and their providers.</summary>
public interface ICloudStorageManager
{
	JsonConfigurationCollection<ICloudStorageAccountConfiguration> CloudStorageProvidersConfigurations { get; }

	/// <summary>The storage that attachments go to unless another is chosen; null for none.</summary>
	ICloudStorageAccountConfiguration? DefaultConfiguration { get; set; }

	/// <summary>The provider of the default storage, or null.</summary>
	ICloudStorageProvider? DefaultProvider { get; }

	/// <summary>The storages found on this computer (by their synchronized folders), set up or not.</summary>
	IEnumerable<ICloudStorageAccountConfiguration> FindDefaultConfigurations();

	/// <summary>Sets up the storages found on this computer.</summary>
	void FindAndStoreDefaultConfigurations();

	IEnumerable<ICloudStorageProvider> GetCloudStorageProviders();

	ICloudStorageProvider? GetCloudStorageProviderForConfigurationUid(string configurationUid);

	/// <summary>The provider whose synchronized folder holds the file, or null.</summary>
	ICloudStorageProvider? GetCloudStorageProviderForFilePath(string filePath);
}
