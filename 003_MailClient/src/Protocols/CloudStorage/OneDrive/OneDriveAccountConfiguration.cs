/*
 * Configures a OneDrive storage through its synchronized folder only. CreateProvider builds a
 * LocalFolderCloudStorageProvider, which copies uploads into that folder and answers link requests
 * with an error message.
 */
using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.OneDrive;

/// <summary>A OneDrive storage: its synchronized folder.</summary>
public class OneDriveAccountConfiguration : CloudStorageAccountConfiguration
{
	public OneDriveAccountConfiguration()
		: base("OneDrive")
	{
	}

	[JsonIgnore]
	public override string? PrivacyPolicyLink => "https://privacy.microsoft.com/privacystatement";

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		return new LocalFolderCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController);
	}
}
