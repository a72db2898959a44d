using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.LeitzCloud;

/// <summary>A Leitz Cloud storage: its server (ownCloud-compatible WebDAV and sharing) and synchronized folder.</summary>
public class LeitzCloudAccountConfiguration : CloudStorageAccountConfiguration
{
	private string serverHost = string.Empty;

	public LeitzCloudAccountConfiguration()
		: base("Leitz Cloud")
	{
	}

	/// <summary>The address of the server.</summary>
	public string ServerHost
	{
		get => serverHost;
		set => SetField(ref serverHost, value ?? string.Empty);
	}

	protected override string? ServerAddress => ServerHost;

	internal override CloudStorageProvider CreateProvider(DataStore localDataStore, DataStore roamingDataStore, IInteractionController interactionController)
	{
		return new LeitzCloudCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController, ServerHost);
	}
}
