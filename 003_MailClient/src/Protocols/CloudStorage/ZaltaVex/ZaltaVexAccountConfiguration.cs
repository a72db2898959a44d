using System.Text.Json.Serialization;
using MailClient.Accounts;
using MailClient.Storage.Data;

namespace MailClient.Protocols.CloudStorage.ZaltaVex;

/// <summary>A ZaltaVex FileSync storage: its server (ownCloud-compatible WebDAV and sharing) and synchronized folder.</summary>
public class ZaltaVexAccountConfiguration : CloudStorageAccountConfiguration
{
	private string serverHost = string.Empty;

	public ZaltaVexAccountConfiguration()
		: base("ZaltaVex FileSync")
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
		return new OwnCloudCloudStorageProvider(this, localDataStore, roamingDataStore, interactionController, ServerHost);
	}
}
