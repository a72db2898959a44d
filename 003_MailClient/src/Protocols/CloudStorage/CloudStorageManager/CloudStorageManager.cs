namespace MailClient.Protocols.CloudStorage.CloudStorageManager;

public enum CloudStorageManager
{
	LogCloudStorageSettingsKey,
}
