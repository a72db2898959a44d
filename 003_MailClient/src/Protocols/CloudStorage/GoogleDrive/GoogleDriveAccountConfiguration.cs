/*
 * Configures a Google Drive storage through its synchronized folder alone. CreateProvider returns
 * a LocalFolderCloudStorageProvider, so files are copied into that folder and link requests come
 * back with an error message.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.GoogleDrive;

/// <summary>A Google Drive storage: its synchronized folder.</summary>
public class GoogleDriveAccountConfiguration : CloudStorageAccountConfiguration
{
	public GoogleDriveAccountConfiguration()
		: base("Google Drive")
	{
	}

	[JsonIgnore]
	public override string? PrivacyPolicyLink => "https://policies.google.com/privacy";

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		return new LocalFolderCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController);
	}
}
