/*
 * Configures a Dropbox storage that is reached only through its synchronized folder.
 * CreateProvider hands it to LocalFolderCloudStorageProvider, so uploads are copied into that
 * folder and link features report as unavailable.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.DropBox;

/// <summary>A Dropbox storage: its synchronized folder.</summary>
public class DropboxAccountConfiguration : CloudStorageAccountConfiguration
{
	public DropboxAccountConfiguration()
		: base("Dropbox")
	{
	}

	[JsonIgnore]
	public override string? PrivacyPolicyLink => "https://www.dropbox.com/privacy";

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		return new LocalFolderCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController);
	}
}
